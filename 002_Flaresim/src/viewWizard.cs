/*
 * Runs a seven-tab setup wizard that collects the inputs for a flare case into an fswWizard object
 * and then asks it to build the case. On Load each tab's grids get their labels. From then on
 * UpdateData refreshes only the selected tab from the wizard, and UpdateStatus rewrites the
 * summary tree, the tab icons and the Previous/Next/Finish buttons. Grid handlers follow one
 * pattern: BeforeSelChange keeps the cursor off label cells, BeforeEdit loads the unit list for
 * column 1, and AfterEdit validates column 2 into the wizard and writes the cell back. The
 * _inupdate flag mutes the radio and combo handlers while code itself sets those controls. Help
 * text comes from named elements of an XML help file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
	{
		/// <summary>
		/// Most grids here use one layout: column 0 holds the row label, column 1 the unit symbol
		/// and column 2 the value. The composition, F-factor, stack-angle and options grids use
		/// column 1 for a fraction or a check box instead, and the receptor grid holds one receptor
		/// per column from column 2 on.
		/// </summary>
		public class viewWizard : Form
		{
			#region Variables

			/// <summary>
			/// True while InitialiseStart or UpdateData is setting controls from code. The
			/// unit-set, fluid, basis and tip radio handlers test it and skip writing back, so a
			/// refresh can't echo into the wizard. The solar check box does not test it and relies
			/// on its own comparison instead.
			/// </summary>
			bool _inupdate;
			/// <summary>
			/// The wizard model that every edit on every tab is written to and read back from. It
			/// is deleted when the form closes.
			/// </summary>
			fswWizard _wizObj;
			/// <summary>
			/// The parsed help file. It is only kept so that its root element can be read once in
			/// the constructor.
			/// </summary>
			XDocument _wizDoc;
			/// <summary>
			/// Root "WizardHelp" element of the help file. When it is null, every Update...Help
			/// method and Update_Start returns at once, and the help labels keep whatever text they
			/// had.
			/// </summary>
			XElement _wizEl;
			/// <summary>
			/// Highest tab reached, which UpdateStatus compares against to decide how many summary
			/// sections to fill. It starts at 0 on Load, so no section shows until the user leaves
			/// the Start tab.
			/// </summary>
			int _maxTab; 
			/// <summary>
			/// Message naming the imported base fluid. While FluidFileRead is true, UpdateFluidHelp
			/// shows this text in place of the normal fluid help. It is reset to empty in
			/// InitialiseFluid.
			/// </summary>
			string _importFluidMsg;

			#endregion

			#region Constructor / Destructor

			/// <summary>
			/// Loads the wizard help XML before the designer code runs, then points the help
			/// provider at the application help file.
			/// </summary>
			public viewWizard(fswWizard Obj)
			{
				_wizObj = Obj;
				// A preference value with no backslash is taken as a bare file name and placed in
				// the application's FSW folder. For example, a value of "wizard.xml" becomes
				// AppFolderPath + FSWAppFolder + "wizard.xml". Any value containing a backslash is
				// used exactly as given.
				string _fn = fswFlaresim.Preferences.WizardHelpFile;
				if (!_fn.Contains(@"\"))
				{
					_fn = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _fn;
				}
				
				// XDocument.Load throws when the file can't be opened or parsed, so a missing help
				// file stops construction of the form.
				_wizDoc = XDocument.Load(_fn);
				if (_wizDoc != null)
				{
					// Element returns null when the root is not named WizardHelp. Every help
					// lookup then returns early instead of failing.
					_wizEl = _wizDoc.Element("WizardHelp");
				}
												
				// The help provider is only created inside InitializeComponent, so its namespace
				// and the form's topic can only be set after this call.
				InitializeComponent();
				this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
				this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
				this.hlpFile.SetHelpKeyword(this, "2200");
			}

			/// <summary>
			/// Standard designer disposal: it releases the component container that owns the image
			/// list, and then the form itself.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}

			#endregion

			#region Events

			#region Form Events

			/// <summary>
			/// The order of these calls matters. Each Initialise... call writes the fixed labels,
			/// and InitialiseStart also forces tab 0 and fills the unit-set list. Only after that
			/// can UpdateData refresh the selected tab and UpdateStatus set the buttons. Because
			/// _maxTab is zeroed first, the summary starts empty.
			/// </summary>
			private void SetupWizard_Load(object sender, EventArgs e)
			{
				_maxTab = 0;
				InitialiseSummary();
				InitialiseStart();
				InitialiseFluid();
				InitialiseTip();
				InitialiseEnv();
				InitialiseStk();
				InitialiseRP();
				InitialiseOpt();
				UpdateData(); 
				UpdateStatus();
			}

			/// <summary>
			/// Every close, whether or not Finish was pressed, deletes the wizard object.
			/// </summary>
			private void viewWizard_FormClosing(object sender, FormClosingEventArgs e)
			{
				_wizObj.Delete();				
			}

			#endregion

			#region Start Tab Events

			/// <summary>
			/// Ignores changes made while the list is filled and reselections of the set already
			/// active. A real change switches the global active unit set, lets the wizard refresh
			/// its unit-dependent defaults, and redraws the current tab.
			/// </summary>
			private void sbUnitSets_SelectedIndexChanged(object sender, EventArgs e)
			{
				if ((!_inupdate) && (sbUnitSets.SelectedItem != (object)fswFlaresim.Preferences.ActiveUnitSet))
				{
					fswFlaresim.Preferences.ActiveUnitSet = (unitSet)(sbUnitSets.SelectedItem);
					_wizObj.UpdateDefaultsForUnits();
					UpdateData();
				}
			}

			#endregion

			#region Fluid Tab Events

			#region Fluid Cond Grid

			/// <summary>
			/// Cancels any selection that touches the label column or starts on the header row.
			/// This keeps the cursor on the unit and value cells. The same check appears on the
			/// other fixed-header grids below.
			/// </summary>
			private void flxFluidCond_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Column 1 shares one ComboList across all rows, so the list must be loaded for the
			/// row being edited each time. Rows without a unit cancel the edit and clear the list,
			/// which also stops a stale list from showing later.
			/// </summary>
			private void flxFluidCond_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							flxFluidCond.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
							break;
						case 2:
							flxFluidCond.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
							break;
						default:
							e.Cancel = true;
							flxFluidCond.Cols[1].ComboList = "";
							break;
					}
				}
			}

			/// <summary>
			/// A new value in column 2 is parsed in the unit currently shown in column 1 and stored
			/// in the wizard, and then the cell is rewritten from the stored quantity. A change of
			/// unit in column 1 stores nothing and only redraws column 2 in the new unit.
			/// </summary>
			private void flxFluidCond_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxFluidCond;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							_wizObj.FluidTemperature.ValidateUnitValue(flxFluidCond[1, 2].ToString(), flxFluidCond[1, 1].ToString(), false);
							grids.UpdateValue(flxFluidCond, 1, 2, _wizObj.FluidTemperature, flxFluidCond[1, 1].ToString(), "sigfig");
							break;
						case 2:
							_wizObj.FluidPressure.ValidateUnitValue(flxFluidCond[2, 2].ToString(), flxFluidCond[2, 1].ToString(), false);
							grids.UpdateValue(flxFluidCond, 2, 2, _wizObj.FluidPressure, flxFluidCond[2, 1].ToString(), "sigfig");
							break;
					}
				}
				else if (e.Col == 1)
				{
					switch (e.Row)
					{						
						case 1:
							grids.UpdateValue(flxFluidCond, 1, 2, _wizObj.FluidTemperature, flxFluidCond[1, 1].ToString(), "sigfig");
							break;
						case 2:
							grids.UpdateValue(flxFluidCond, 2, 2, _wizObj.FluidPressure, flxFluidCond[2, 1].ToString(), "sigfig");
							break;
					}
				}
			}

			#endregion

			#region Fluid Props Grid

			/// <summary>
			/// Same guard as the conditions grid: the label column and the header row can't be
			/// selected.
			/// </summary>
			private void flxFluidProp_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Mole weight (row 1) and Cp/Cv (row 3) have no unit, so they fall into the default
			/// branch and their unit cell can't be edited. Update_Fluid leaves those two unit cells
			/// blank.
			/// </summary>
			private void flxFluidProp_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 2:	//LHV
							flxFluidProp.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
							break;
						case 4:	//LEL
						case 5: //SAT
							flxFluidProp.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
							break;
						case 6:	//Pc
							flxFluidProp.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
							break;
						case 7:	//Tc
							flxFluidProp.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
							break;
						default:
							e.Cancel = true;
							flxFluidProp.Cols[1].ComboList = "";
							break;
					}
				}
			}

			/// <summary>
			/// Same write-and-redraw pattern as the conditions grid, covering all seven property
			/// rows. Only the two optional critical values, Pc and Tc, pass true as the last
			/// validation argument.
			/// </summary>
			private void flxFluidProp_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxFluidProp;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							_wizObj.MoleWeight.ValidateUnitValue(flxFluidProp[1, 2].ToString(), flxFluidProp[1, 1].ToString(), false);
							grids.UpdateValue(flxFluidProp, 1, 2, _wizObj.MoleWeight, flxFluidProp[1, 1].ToString(), "sigfig");
							break;
						case 2:
							_wizObj.LHV.ValidateUnitValue(flxFluidProp[2, 2].ToString(), flxFluidProp[2, 1].ToString(), false);
							grids.UpdateValue(flxFluidProp, 2, 2, _wizObj.LHV, flxFluidProp[2, 1].ToString(), "sigfig");
							break;
						case 3:
							_wizObj.CPCV.ValidateUnitValue(flxFluidProp[3, 2].ToString(), flxFluidProp[3, 1].ToString(), false);
							grids.UpdateValue(flxFluidProp, 3, 2, _wizObj.CPCV, flxFluidProp[3, 1].ToString(), "sigfig");
							break;
						case 4:
							_wizObj.LEL.ValidateUnitValue(flxFluidProp[4, 2].ToString(), flxFluidProp[4, 1].ToString(), false);
							grids.UpdateValue(flxFluidProp, 4, 2, _wizObj.LEL, flxFluidProp[4, 1].ToString(), "sigfig");
							break;
						case 5:
							_wizObj.Saturation.ValidateUnitValue(flxFluidProp[5, 2].ToString(), flxFluidProp[5, 1].ToString(), false);
							grids.UpdateValue(flxFluidProp, 5, 2, _wizObj.Saturation, flxFluidProp[5, 1].ToString(), "sigfig");
							break;
						case 6:
							_wizObj.CriticalPressure.ValidateUnitValue(flxFluidProp[6, 2].ToString(), flxFluidProp[6, 1].ToString(), true);
							grids.UpdateValue(flxFluidProp, 6, 2, _wizObj.CriticalPressure, flxFluidProp[6, 1].ToString(), "sigfig");
							break;
						case 7:
							_wizObj.CriticalTemperature.ValidateUnitValue(flxFluidProp[7, 2].ToString(), flxFluidProp[7, 1].ToString(), true);
							grids.UpdateValue(flxFluidProp, 7, 2, _wizObj.CriticalTemperature, flxFluidProp[7, 1].ToString(), "sigfig");
							break;
					}
				}
				else if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:							
							grids.UpdateValue(flxFluidProp, 1, 2, _wizObj.MoleWeight, flxFluidProp[1, 1].ToString(), "sigfig");
							break;
						case 2:						
							grids.UpdateValue(flxFluidProp, 2, 2, _wizObj.LHV, flxFluidProp[2, 1].ToString(), "sigfig");
							break;
						case 3:							
							grids.UpdateValue(flxFluidProp, 3, 2, _wizObj.CPCV, flxFluidProp[3, 1].ToString(), "sigfig");
							break;
						case 4:						
							grids.UpdateValue(flxFluidProp, 4, 2, _wizObj.LEL, flxFluidProp[4, 1].ToString(), "sigfig");
							break;
						case 5:
							grids.UpdateValue(flxFluidProp, 5, 2, _wizObj.Saturation, flxFluidProp[5, 1].ToString(), "sigfig");
							break;
						case 6:							
							grids.UpdateValue(flxFluidProp, 6, 2, _wizObj.CriticalPressure, flxFluidProp[6, 1].ToString(), "sigfig");
							break;
						case 7:
							grids.UpdateValue(flxFluidProp, 7, 2, _wizObj.CriticalTemperature, flxFluidProp[7, 1].ToString(), "sigfig");
							break;
					}
				}
			}

			#endregion

			#region Fluid Comp Grid

			/// <summary>
			/// Besides the label column and header, this blocks the Total row, which sits just
			/// after the last component. For example, with 12 components the total is row 13, so
			/// only rows 1 to 12 can be selected.
			/// </summary>
			private void flxFluidComp_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if ((e.NewRange.r1 == 0) || (e.NewRange.r1 == _wizObj.NumFluidComps + 1))
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Grid row r holds component r-1. Each edit stores that fraction without a unit, then
			/// recomputes the sum and rewrites the Total row, so the total follows every
			/// keystroke-level commit.
			/// </summary>
			private void flxFluidComp_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxFluidComp;
				if (e.Col == 1)
				{
					dimnumber _frac = _wizObj.GetCompFraction((e.Row - 1));
					_frac.ValidateUnitValue(flxFluidComp[e.Row, 1].ToString(), "", true);
					grids.UpdateValue(flxFluidComp, e.Row, 1, _frac, "", "sigfig");
					_wizObj.UpdateFluidCompSum();
					grids.UpdateValue(flxFluidComp, _wizObj.NumFluidComps + 1, 1, _wizObj.FluidCompSum, "", "sigfig");
				}
			}

			/// <summary>
			/// Normalising changes every fraction and the sum, so the whole fluid tab is redrawn
			/// rather than single cells.
			/// </summary>
			private void btnNormalise_Click(object sender, EventArgs e)
			{
				_wizObj.NormaliseComposition();
				Update_Fluid();
			}

			#endregion

			/// <summary>
			/// FluidFileRead is cleared before the import, so a failed import leaves it false and
			/// the normal help returns. On success the wizard switches to specified-properties mode
			/// and marks the file as read. The tab is then redrawn and the message is built from
			/// the first fluid of the case.
			/// </summary>
			private void btnImportFluid_Click(object sender, EventArgs e)
			{
				OpenFileDialog _dlgFile = new OpenFileDialog();
				_dlgFile.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
				_dlgFile.RestoreDirectory = true;
				_dlgFile.Title = "Select Flaresim Fluids File";
				_dlgFile.Filter = "Flaresim Fluids files (*.fsf)|*.fsf";
				_dlgFile.FileName = "";
				if (_dlgFile.ShowDialog(this) == DialogResult.OK)
				{
					_wizObj.FluidFileRead = false;
					if (_wizObj.ImportFluidFile(_dlgFile.FileName))
					{
						_wizObj.FluidUseComp = false;						
						_wizObj.FluidFileRead = true;
						Update_Fluid();						
						// The loop only takes the first fluid and then breaks. If the case has no
						// fluids, _importFluidMsg keeps its earlier value, which is empty after
						// InitialiseFluid.
						foreach (fswFluid _fluid in _wizObj.GetCase().Fluids)
						{
							_importFluidMsg = string.Format("Fluid file imported.\"{0}\" would be used as the base fluid for the case set up.", _fluid.Name);                            
                            slFluid.Text = _importFluidMsg;
							break;							
						}

                        //disable the manual input controls since work flow changes from manual to a file import
                        rbFluidComp.Enabled = false;
                        rbFluidProp.Enabled = false;
                        flxFluidCond.Enabled = false;
                        flxFluidProp.Enabled = false;
                        
                        UpdateStatus();
					}
				}
			}

			/// <summary>
			/// Each radio button in the pair handles both of its states, so one click runs both
			/// handlers and they agree on FluidUseComp.
			/// </summary>
			private void rbFluidProp_CheckedChanged(object sender, EventArgs e)
			{
				if (!_inupdate)
				{
					if (rbFluidProp.Checked)
					{ _wizObj.FluidUseComp = false; }
					else
					{ _wizObj.FluidUseComp = true; }
				}
			}

			/// <summary>
			/// On leaving composition mode, UpdatePropsFromComp is called while FluidUseComp is
			/// still true, and only then is the flag cleared. The properties step therefore runs
			/// before the switch.
			/// </summary>
			private void rbFluidComp_CheckedChanged(object sender, EventArgs e)
			{
				if (!_inupdate)
				{
					if (rbFluidComp.Checked)
					{ _wizObj.FluidUseComp = true; }
					else
					{
						_wizObj.UpdatePropsFromComp();
						_wizObj.FluidUseComp = false;
					}
				}
			}

			/// <summary>
			/// The mole and mass buttons set the same flag from opposite sides, so either handler
			/// firing leaves FluidCompMole consistent.
			/// </summary>
			private void rbMoleBasis_CheckedChanged(object sender, EventArgs e)
			{
				if (!_inupdate)
				{
					if (rbMoleBasis.Checked)
					{ _wizObj.FluidCompMole = true; }
					else
					{ _wizObj.FluidCompMole = false; }
				}
			}

			private void rbMassBasis_CheckedChanged(object sender, EventArgs e)
			{
				if (!_inupdate)
				{
					if (rbMassBasis.Checked)
					{ _wizObj.FluidCompMole = false; }
					else
					{ _wizObj.FluidCompMole = true; }
				}
			}

			private void FluidHelp(object sender, EventArgs e)
			{ UpdateFluidHelp(); }

			private void flx_AfterSelChange(object sender, RangeEventArgs e)
			{ UpdateFluidHelp(); }

			/// <summary>
			/// After an import the import message replaces all field help. Otherwise the help
			/// element is chosen by which control has focus and, for grids, which row is selected.
			/// The label receives the element's full markup, tags included. Every child named below
			/// must exist in the help file, because Element returns null for a missing one.
			/// </summary>
			private void UpdateFluidHelp()
			{
				if (_wizEl == null) { return; }
				XElement _fluid = _wizEl.Element("Fluid");
				if (_fluid == null) { return; }

                if (_wizObj.FluidFileRead)
                {
                    slFluid.Text = _importFluidMsg;
                }
                else
                {
                    if ((rbFluidComp.Focused) || (rbFluidProp.Focused))
				    { slFluid.Text = _fluid.Element("UseProperties").ToString(); }
				    else if (flxFluidCond.Focused)
				    {
					    if (flxFluidCond.Selection.r1 == 1)
					    { slFluid.Text = _fluid.Element("Temperature").ToString(); }
					    else if (flxFluidCond.Selection.r1 == 2)
					    { slFluid.Text = _fluid.Element("Pressure").ToString(); }
				    }
				    else if (flxFluidProp.Focused)
				    {
					    if (flxFluidProp.Selection.r1 == 1)
					    { slFluid.Text = _fluid.Element("MoleWeight").ToString(); }
					    else if (flxFluidProp.Selection.r1 == 2)
					    { slFluid.Text = _fluid.Element("LHV").ToString(); }
					    else if (flxFluidProp.Selection.r1 == 3)
					    { slFluid.Text = _fluid.Element("CPCV").ToString(); }
					    else if (flxFluidProp.Selection.r1 == 4)
					    { slFluid.Text = _fluid.Element("LEL").ToString(); }
					    else if (flxFluidProp.Selection.r1 == 5)
					    { slFluid.Text = _fluid.Element("Saturation").ToString(); }
					    else if (flxFluidProp.Selection.r1 == 6)
					    { slFluid.Text = _fluid.Element("CriticalPressure").ToString(); }
					    else if (flxFluidProp.Selection.r1 == 7)
					    { slFluid.Text = _fluid.Element("CriticalTemperature").ToString(); }
				    }
				    else if ((rbMoleBasis.Focused) || (rbMassBasis.Focused))
				    { slFluid.Text = _fluid.Element("CompositionBasis").ToString(); }
				    else if (flxFluidComp.Focused)
				    { slFluid.Text = _fluid.Element("Composition").ToString(); }
				    else
				    { slFluid.Text = _fluid.Element("UseProperties").ToString(); }
                }
			}

			#endregion

			#region Tip Tab Events

			#region TipSize Grid

			/// <summary>
			/// Same guard as the other header grids: the label column and the header row can't be
			/// selected.
			/// </summary>
			private void flxTipSize_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Mach number (row 3) has no unit, so it drops to the default branch and its unit cell
			/// is locked.
			/// </summary>
			private void flxTipSize_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							flxTipSize.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
							break;
						case 2:
							flxTipSize.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
							break;
						default:
							e.Cancel = true;
							flxTipSize.Cols[1].ComboList = "";
							break;
					}
				}
			}

			/// <summary>
			/// Same pattern as the fluid grids. The Mach number is stored and redrawn with an empty
			/// unit string, matching its blank unit cell.
			/// </summary>
			private void flxTipSize_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxTipSize;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							_wizObj.MassFlow.ValidateUnitValue(flxTipSize[1, 2].ToString(), flxTipSize[1, 1].ToString(), false);
							grids.UpdateValue(flxTipSize, 1, 2, _wizObj.MassFlow, flxTipSize[1, 1].ToString(), "sigfig");
							break;
						case 2:
							_wizObj.Diameter.ValidateUnitValue(flxTipSize[2, 2].ToString(), flxTipSize[2, 1].ToString(), true);
							grids.UpdateValue(flxTipSize, 2, 2, _wizObj.Diameter, flxTipSize[2, 1].ToString(), "sigfig");
							break;
						case 3:
							_wizObj.MachNumber.ValidateUnitValue(flxTipSize[3, 2].ToString(), flxTipSize[3, 1].ToString(), true);
							grids.UpdateValue(flxTipSize, 3, 2, _wizObj.MachNumber, "", "sigfig");
							break;
					}
				}
				else if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:							
							grids.UpdateValue(flxTipSize, 1, 2, _wizObj.MassFlow, flxTipSize[1, 1].ToString(), "sigfig");
							break;
						case 2:						
							grids.UpdateValue(flxTipSize, 2, 2, _wizObj.Diameter, flxTipSize[2, 1].ToString(), "sigfig");
							break;
						case 3:							
							grids.UpdateValue(flxTipSize, 3, 2, _wizObj.MachNumber, "", "sigfig");
							break;
					}
				}
			}

			#endregion

			#region FFactorGrid

			/// <summary>
			/// Same guard: the label column and the header row can't be selected.
			/// </summary>
			private void flxFFactor_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Column 1 holds a check box, so the cell value is a bool. Grid row r maps to F-factor
			/// index r-1; for example, row 9, "User/Vendor Specified", is index 8.
			/// </summary>
			private void flxFFactor_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxFFactor;
				if (e.Col == 1)
				{ _wizObj.SetFFactor(e.Row - 1, (bool)flxFFactor[e.Row, e.Col]); }

			}

			/// <summary>
			/// This one-row grid has no fixed rows (Rows.Fixed is 0), so row 0 is data and only the
			/// label column is blocked.
			/// </summary>
			private void flxUserFFac_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
			}

			/// <summary>
			/// The user F-factor lives in row 0, column 1, and has no unit. Tip help is refreshed
			/// after the edit.
			/// </summary>
			private void flxUserFFac_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxUserFFac;
				if (e.Col == 1)
				{
					_wizObj.UserFFactor.ValidateUnitValue(flxUserFFac[0, 1].ToString(), "", false);
					grids.UpdateValue(flxUserFFac, 0, 1, _wizObj.UserFFactor, "", "sigfig");
					UpdateTipHelp();
				}
			}

			#endregion

			/// <summary>
			/// After the tip type changes, the whole tab and the summary are redrawn, so the tip
			/// type and its status show the new choice.
			/// </summary>
			private void rbPipeTip_CheckedChanged(object sender, EventArgs e)
			{
				if (!_inupdate)
				{
					if (rbPipeTip.Checked)
					{ _wizObj.UsePipe = true; }
					else
					{ _wizObj.UsePipe = false; }
					
					Update_Tip();
					UpdateStatus();
				}
			}

			/// <summary>
			/// Mirror of the pipe handler: checking Sonic clears UsePipe, and unchecking it sets
			/// UsePipe.
			/// </summary>
			private void rbSonicTip_CheckedChanged(object sender, EventArgs e)
			{
				if (!_inupdate)
				{
					if (rbSonicTip.Checked)
					{ _wizObj.UsePipe = false; }
					else
					{ _wizObj.UsePipe = true; }

					Update_Tip();
					UpdateStatus();
				}
			}

			private void TipHelp(object sender, EventArgs e)
			{ UpdateTipHelp(); }

			private void flx_TipAfterSelChange(object sender, RangeEventArgs e)
			{ UpdateTipHelp(); }

			/// <summary>
			/// Sets two labels. slTip follows the focused control and the selected tip-size row.
			/// slFFactor describes the first F-factor method whose flag is set, checked in index
			/// order 0 to 8. If no flag is set, slFFactor keeps its previous text.
			/// </summary>
			private void UpdateTipHelp()
			{
				if (_wizEl == null) { return; }
				XElement _tip = _wizEl.Element("Tip");
				if (_tip == null) { return; }

				if ((rbPipeTip.Focused) || (rbSonicTip.Focused))
				{ slTip.Text = _tip.Element("UsePipe").ToString(); }
				else if (flxTipSize.Focused)
				{
					if (flxTipSize.Selection.r1 == 1)
					{ slTip.Text = _tip.Element("MassFlow").ToString(); }
					else if (flxTipSize.Selection.r1 == 2)
					{ slTip.Text = _tip.Element("Diameter").ToString(); }
					else if (flxTipSize.Selection.r1 == 3)
					{ slTip.Text = _tip.Element("MachNumber").ToString(); }
				}
				else if (flxFFactor.Focused)
				{ slTip.Text = _tip.Element("FFactor").ToString(); }
				else if (flxUserFFac.Focused)
				{ slTip.Text = _tip.Element("FFactor").ToString(); }
				else
				{ slTip.Text = _tip.Element("UsePipe").ToString(); }

				if (_wizObj.GetFFactor(0))
				{ slFFactor.Text = _tip.Element("FF_NaturalGas").ToString(); }
				else if (_wizObj.GetFFactor(1))
				{ slFFactor.Text = _tip.Element("FF_Tan").ToString(); }
				else if (_wizObj.GetFFactor(2))
				{ slFFactor.Text = _tip.Element("FF_Kent").ToString(); }
				else if (_wizObj.GetFFactor(3))
				{ slFFactor.Text = _tip.Element("FF_HighEfficiency").ToString(); }
				else if (_wizObj.GetFFactor(4))
				{ slFFactor.Text = _tip.Element("FF_Cook").ToString(); }
				else if (_wizObj.GetFFactor(5))
				{ slFFactor.Text = _tip.Element("FF_Generic").ToString(); }
				else if (_wizObj.GetFFactor(6))
				{ slFFactor.Text = _tip.Element("FF_ModChamberlain").ToString(); }
				else if (_wizObj.GetFFactor(7))
				{ slFFactor.Text = _tip.Element("FF_ModChamberlainH2").ToString(); }
				else if (_wizObj.GetFFactor(8))
				{ slFFactor.Text = _tip.Element("FF_UserSpecified").ToString(); }
				
			}
			#endregion

			#region Environment Tab Events

			/// <summary>
			/// Same guard as the other header grids.
			/// </summary>
			private void flxEnv_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Rows 5 and 6 (transmissivity) have no unit, so their unit cells are locked by the
			/// default branch. In column 2, only row 6 gets a drop-down of method choices, and
			/// every other row gets an empty list, so values are typed freely.
			/// </summary>
			private void flxEnv_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							flxEnv.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
							break;
						case 2:
							flxEnv.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
							break;
						case 3:
							flxEnv.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
							break;
						case 4:
							flxEnv.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
							break;
						case 7:
							flxEnv.Cols[1].ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText;
							break;
						default:
							e.Cancel = true;
							flxEnv.Cols[1].ComboList = "";
							break;
					}
				}
				else if (e.Col == 2)
				{
					if (e.Row == 6)
					{ flxEnv.Cols[2].ComboList = _wizObj.TransmissivityMethod.ChoiceText; }
					else
					{ flxEnv.Cols[2].ComboList = ""; }
				}
			}

			/// <summary>
			/// Row 6 is a choice and is checked as a string, not a number. The transmissivity
			/// specification in row 5 is unitless. All other rows use the unit shown in column 1.
			/// </summary>
			private void flxEnv_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxEnv;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							_wizObj.WindSpeed.ValidateUnitValue(flxEnv[1, 2].ToString(), flxEnv[1, 1].ToString(), false);
							grids.UpdateValue(flxEnv, 1, 2, _wizObj.WindSpeed, flxEnv[1, 1].ToString(), "sigfig");
							break;
						case 2:
							_wizObj.WindDirection.ValidateUnitValue(flxEnv[2, 2].ToString(), flxEnv[2, 1].ToString(), false);
							grids.UpdateValue(flxEnv, 2, 2, _wizObj.WindDirection, flxEnv[2, 1].ToString(), "sigfig");
							break;
						case 3:
							_wizObj.EnvTemperature.ValidateUnitValue(flxEnv[3, 2].ToString(), flxEnv[3, 1].ToString(), false);
							grids.UpdateValue(flxEnv, 3, 2, _wizObj.EnvTemperature, flxEnv[3, 1].ToString(), "sigfig");
							break;
						case 4:
							_wizObj.Humidity.ValidateUnitValue(flxEnv[4, 2].ToString(), flxEnv[4, 1].ToString(), false);
							grids.UpdateValue(flxEnv, 4, 2, _wizObj.Humidity, flxEnv[4, 1].ToString(), "sigfig");
							break;
						case 5:
							_wizObj.TransmissivitySpec.ValidateUnitValue(flxEnv[5, 2].ToString(), "", true);
							grids.UpdateValue(flxEnv, 5, 2, _wizObj.TransmissivitySpec, "", "sigfig");
							break;
						case 6:
							_wizObj.TransmissivityMethod.ValidateString(flxEnv[6, 2].ToString(), false);
							grids.UpdateString(flxEnv, 6, 2, _wizObj.TransmissivityMethod);
							break;
						case 7:
							_wizObj.SolarRadiation.ValidateUnitValue(flxEnv[7, 2].ToString(), flxEnv[7, 1].ToString(), false);
							grids.UpdateValue(flxEnv, 7, 2, _wizObj.SolarRadiation, flxEnv[7, 1].ToString(), "sigfig");
							break;
					}
				}
				else if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							grids.UpdateValue(flxEnv, 1, 2, _wizObj.WindSpeed, flxEnv[1, 1].ToString(), "sigfig");
							break;
						case 2:
							grids.UpdateValue(flxEnv, 2, 2, _wizObj.WindDirection, flxEnv[2, 1].ToString(), "sigfig");
							break;
						case 3:
							grids.UpdateValue(flxEnv, 3, 2, _wizObj.EnvTemperature, flxEnv[3, 1].ToString(), "sigfig");
							break;
						case 4:
							grids.UpdateValue(flxEnv, 4, 2, _wizObj.Humidity, flxEnv[4, 1].ToString(), "sigfig");
							break;
						case 5:
							grids.UpdateValue(flxEnv, 5, 2, _wizObj.TransmissivitySpec, "", "sigfig");
							break;
						case 6:
							flxEnv[6, 2] = _wizObj.TransmissivityMethod.Value;
							break;
						case 7:
							grids.UpdateValue(flxEnv, 7, 2, _wizObj.SolarRadiation, flxEnv[7, 1].ToString(), "sigfig");
							break;
					}
				}
			}

			/// <summary>
			/// The XOR means the model is written only when the box and the model disagree. When
			/// Update_Env sets the box from the model, for example true onto true, true XOR true is
			/// false and nothing is written back. This stands in for the _inupdate guard.
			/// </summary>
			private void chkIncludeSolar_CheckedChanged(object sender, EventArgs e)
			{
				if (chkIncludeSolar.Checked ^ _wizObj.IncludeSolarRadiation)
				{
					_wizObj.IncludeSolarRadiation = chkIncludeSolar.Checked;
				}
			}

			private void EnvHelp(object sender, EventArgs e)
			{ UpdateEnvHelp(); }

			private void flx_EnvAfterSelChange(object sender, RangeEventArgs e)
			{ UpdateEnvHelp(); }

			/// <summary>
			/// With the grid focused, help follows the selected row. The solar check box shows the
			/// solar radiation help, and anything else falls back to the wind speed help.
			/// </summary>
			private void UpdateEnvHelp()
			{
				if (_wizEl == null) { return; }
				XElement _env = _wizEl.Element("Environment");
				if (_env == null) { return; }

				if (flxEnv.Focused)
				{
					if (flxEnv.Selection.r1 == 1)
					{ slEnv.Text = _env.Element("WindSpeed").ToString(); }
					else if (flxEnv.Selection.r1 == 2)
					{ slEnv.Text = _env.Element("WindDirection").ToString(); }
					else if (flxEnv.Selection.r1 == 3)
					{ slEnv.Text = _env.Element("Temperature").ToString(); }
					else if (flxEnv.Selection.r1 == 4)
					{ slEnv.Text = _env.Element("Humidity").ToString(); }
					else if (flxEnv.Selection.r1 == 5)
					{ slEnv.Text = _env.Element("TransmissivitySpec").ToString(); }
					else if (flxEnv.Selection.r1 == 6)
					{ slEnv.Text = _env.Element("TransmissivityMethod").ToString(); }
					else if (flxEnv.Selection.r1 == 7)
					{ slEnv.Text = _env.Element("SolarRadiation").ToString(); }
				}
				else if (chkIncludeSolar.Focused)
				{
					slEnv.Text = _env.Element("SolarRadiation").ToString();
				}
				else
				{ slEnv.Text = _env.Element("WindSpeed").ToString(); }
			}

			#endregion

			#region Stack Tab Events

			/// <summary>
			/// Same guard for the stack-angle option grid.
			/// </summary>
			private void flxStackAngle_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
			}

			/// <summary>
			/// The ticked row, 1 to 5, becomes StackIndex directly. Row 5 is "User Defined", and
			/// choosing it moves the selection into the stack data grid at the angle-from-north
			/// value cell.
			/// </summary>
			private void flxStackAngle_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxStackAngle;
				if (e.Col == 1)
				{
					_wizObj.StackIndex = e.Row;
					if (e.Row == 5)
					{ flxStk.Select(2, 2); }
				}
			}

			/// <summary>
			/// Besides the usual guards, row 1 (angle from horizontal) can only be selected when
			/// StackIndex is 5 (user defined). For the preset angles it stays fixed.
			/// </summary>
			private void flxStk_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
				if ((_wizObj.StackIndex != 5) && (e.NewRange.r1 == 1))
				{
					e.Cancel = true;
				}
			}

			/// <summary>
			/// Row 1 is editable in both columns only for a user-defined angle. Rows 2 and 3 are
			/// always editable, and any other row is locked.
			/// </summary>
			private void flxStk_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							if (_wizObj.StackIndex != 5)
							{
								flxStk.Cols[1].ComboList = "";
								e.Cancel = true; 
							}
							else
							{ flxStk.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText; }
							break;
						case 2:
							flxStk.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
							break;
						case 3:
							flxStk.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
							break;
						default:
							e.Cancel = true;
							flxStk.Cols[1].ComboList = "";
							break;
					}
				}
				else if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							if (_wizObj.StackIndex != 5)
							{ e.Cancel = true; }
							break;
						case 2:
						case 3:
							break;
						default:
							e.Cancel = true;
							break;
					}
				}
			}

			/// <summary>
			/// An angle-from-horizontal edit redraws the whole stack tab, including the option
			/// ticks. The other two rows only rewrite their own value cell.
			/// </summary>
			private void flxStk_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxStk;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							if (_wizObj.StackIndex != 5)
							{ e.Cancel = true; }
							else
							{
								_wizObj.StackToVertical.ValidateUnitValue(flxStk[1, 2].ToString(), flxStk[1, 1].ToString(), false);
								grids.UpdateValue(flxStk, 1, 2, _wizObj.StackToVertical, flxStk[1, 1].ToString(), "sigfig");
							}
							Update_Stk();
							break;
						case 2:
							_wizObj.StackToNorth.ValidateUnitValue(flxStk[2, 2].ToString(), flxStk[2, 1].ToString(), false);
							grids.UpdateValue(flxStk, 2, 2, _wizObj.StackToNorth, flxStk[2, 1].ToString(), "sigfig");
							break;
						case 3:
							_wizObj.StackLength.ValidateUnitValue(flxStk[3, 2].ToString(), flxStk[3, 1].ToString(), true);
							grids.UpdateValue(flxStk, 3, 2, _wizObj.StackLength, flxStk[3, 1].ToString(), "sigfig");
							break;
					}
				}
				else if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							grids.UpdateValue(flxStk, 1, 2, _wizObj.StackToVertical, flxStk[1, 1].ToString(), "sigfig");
							break;
						case 2:							
							grids.UpdateValue(flxStk, 2, 2, _wizObj.StackToNorth, flxStk[2, 1].ToString(), "sigfig");
							break;
						case 3:							
							grids.UpdateValue(flxStk, 3, 2, _wizObj.StackLength, flxStk[3, 1].ToString(), "sigfig");
							break;
					}
				}
			}

			private void StkHelp(object sender, EventArgs e)
			{ UpdateStkHelp(); }

			private void flx_StkAfterSelChange(object sender, RangeEventArgs e)
			{ UpdateStkHelp(); }

			/// <summary>
			/// When the data grid is focused, help follows the selected row; otherwise it shows the
			/// angle-from-horizontal text.
			/// </summary>
			private void UpdateStkHelp()
			{
				if (_wizEl == null) { return; }
				XElement _stk = _wizEl.Element("Stack");
				if (_stk == null) { return; }

				if (flxStk.Focused)
				{
					if (flxStk.Selection.r1 == 1)
					{ slStk.Text = _stk.Element("StackToVertical").ToString(); }
					else if (flxStk.Selection.r1 == 2)
					{ slStk.Text = _stk.Element("StackToNorth").ToString(); }
					else if (flxStk.Selection.r1 == 3)
					{ slStk.Text = _stk.Element("StackLength").ToString(); }
				}
				else
				{ slStk.Text = _stk.Element("StackToVertical").ToString(); }
			}

			#endregion

			#region Receptors Tab Events

			/// <summary>
			/// This grid has no fixed rows, so row 0 (receptor names) is editable data. Only the
			/// label column is blocked.
			/// </summary>
			private void flxRP_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
			}

			/// <summary>
			/// Rows 1 to 3 are distances in length units and row 4 is a radiation limit. Row 0 (the
			/// name) has no unit cell to edit.
			/// </summary>
			private void flxRP_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
						case 2:
						case 3:
							flxRP.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
							break;
						case 4:
							flxRP.Cols[1].ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText;
							break;
						default:
							e.Cancel = true;
							flxRP.Cols[1].ComboList = "";
							break;
					}
				}
			}


			/// <summary>
			/// Column c edits RPList[c-2], so column 2 is the first receptor. A name is trimmed and
			/// rejected if any receptor already has it or if ValidateUserInput fails. Either way
			/// the cell is rewritten with the stored name, so rejected input is undone on screen. A
			/// unit change in column 1 redraws that row for every receptor.
			/// </summary>
			private void flxRP_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxRP;
				if (e.Col >= 2)
				{
					switch (e.Row)
					{
						case 0: // Name
							string _name = flxRP[0, e.Col].ToString().Trim();
							bool _namefound = false;
							foreach (fswWizard.RP _currEl in _wizObj.RPList)
							{
								if (_currEl.Name == _name)
								{ _namefound = true; }
							}
							if ((!_namefound) && (generics.ValidateUserInput(_name, @"@()", 150)))
							{
								_wizObj.RPList[e.Col - 2].Name = _name;
							}
							flxRP[0, e.Col] = _wizObj.RPList[e.Col - 2].Name;
							break;
						case 1: //Northing
							dimnumber _n = _wizObj.RPList[e.Col - 2].Northing;
							_n.ValidateUnitValue(flxRP[1, e.Col].ToString(), flxRP[1, 1].ToString(), false);
							grids.UpdateValue(flxRP, 1, e.Col, _n, flxRP[1, 1].ToString(), "sigfig");
							break;
						case 2: //Easting
							dimnumber _e = _wizObj.RPList[e.Col - 2].Easting;
							_e.ValidateUnitValue(flxRP[2, e.Col].ToString(), flxRP[2, 1].ToString(), false);
							grids.UpdateValue(flxRP, 2, e.Col, _e, flxRP[2, 1].ToString(), "sigfig");
							break;
						case 3: //Elevation
							dimnumber _l = _wizObj.RPList[e.Col - 2].Elevation;
							_l.ValidateUnitValue(flxRP[3, e.Col].ToString(), flxRP[3, 1].ToString(), false);
							grids.UpdateValue(flxRP, 3, e.Col, _l, flxRP[3, 1].ToString(), "sigfig");
							break;
						case 4: //Radiation
							dimnumber _r = _wizObj.RPList[e.Col - 2].RadLimit;
							_r.ValidateUnitValue(flxRP[4, e.Col].ToString(), flxRP[4, 1].ToString(), true);
							grids.UpdateValue(flxRP, 4, e.Col, _r, flxRP[4, 1].ToString(), "sigfig");
							break;
					}
				}
				else if (e.Col == 1)
				{					
					for (int i = 0; i < _wizObj.RPList.Count; i++)
					{
						fswWizard.RP _ri = _wizObj.RPList[i];
						switch (e.Row)
						{
							case 1: //Northing
								grids.UpdateValue(flxRP, 1, (i + 2), _ri.Northing, flxRP[1, 1].ToString(), "sigfig");
								break;
							case 2: //Easting
								grids.UpdateValue(flxRP, 2, (i + 2), _ri.Easting, flxRP[2, 1].ToString(), "sigfig");
								break;
							case 3: //Elevation
								grids.UpdateValue(flxRP, 3, (i + 2), _ri.Elevation, flxRP[3, 1].ToString(), "sigfig");
								break;
							case 4: //Radiation
								grids.UpdateValue(flxRP, 4, (i + 2), _ri.RadLimit, flxRP[4, 1].ToString(), "sigfig");
								break;
						}
					}
				}
			}

			/// <summary>
			/// Adds a receptor to the wizard's list.
			/// </summary>
			private void btnAdd_Click(object sender, EventArgs e)
			{ _wizObj.AddRP(true); }

			/// <summary>
			/// The receptor index is the selected column minus 2. A selection in the unit column
			/// gives -1, which is passed on to DeleteRP as is.
			/// </summary>
			private void btnDelete_Click(object sender, EventArgs e)
			{ _wizObj.DeleteRP(flxRP.Selection.c1 - 2); }

			private void RPHelp(object sender, EventArgs e)
			{ UpdateRPHelp(); }

			private void flx_RPAfterSelChange(object sender, RangeEventArgs e)
			{ UpdateRPHelp(); }

			/// <summary>
			/// With the grid focused, help follows the selected row (the name row has no entry);
			/// otherwise it shows the general receptor help.
			/// </summary>
			private void UpdateRPHelp()
			{
				if (_wizEl == null) { return; }
				XElement _rp = _wizEl.Element("Receptors");
				if (_rp == null) { return; }

				if (flxRP.Focused)
				{
					if (flxRP.Selection.r1 == 1)
					{ slRP.Text = _rp.Element("Northing").ToString(); }
					else if (flxRP.Selection.r1 == 2)
					{ slRP.Text = _rp.Element("Easting").ToString(); }
					else if (flxRP.Selection.r1 == 3)
					{ slRP.Text = _rp.Element("Elevation").ToString(); }
					else if (flxRP.Selection.r1 == 4)
					{ slRP.Text = _rp.Element("RadLimit").ToString(); }
				}
				else
				{ slRP.Text = _rp.Element("RPoints").ToString(); }
			}

			#endregion

			#region Options Tab Events
			
			/// <summary>
			/// Besides the usual guards, the flame-element cells of rows 1, 2, 6 and 7 can't be
			/// selected, so only rows 3 to 5 and row 8 accept a count.
			/// </summary>
			private void flxOpt_BeforeSelChange(object sender, RangeEventArgs e)
			{
				CellRange _rng = e.NewRange;
				if (_rng.ContainsCol(0))
				{ e.Cancel = true; }
				if (e.NewRange.r1 == 0)
				{ e.Cancel = true; }
				if (e.NewRange.c1 == 2)
				{
					switch (e.NewRange.r1)
					{
						case 1:
						case 2:
						case 6:
						case 7:
							e.Cancel = true;
							break;
					}
				}
			}

			/// <summary>
			/// Repeats the row lock at edit time, so those four flame-element counts can't be typed
			/// even when reached another way.
			/// </summary>
			private void flxOpt_BeforeEdit(object sender, RowColEventArgs e)
			{
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
						case 2:
						case 6:
						case 7:
							e.Cancel = true;
							break;
					}
				}
			}

			/// <summary>
			/// A tick in column 1 selects calculation method row-1. In column 2, the locked rows
			/// only redraw their stored count, while Point, Diffuse and Mixed validate the entry
			/// first. Row 8 matches no case, so an edit there is not stored.
			/// </summary>
			private void flxOpt_AfterEdit(object sender, RowColEventArgs e)
			{
				fswFlaresim.LastFocus = flxOpt;
				if (e.Col == 1)
				{
					_wizObj.SetCalcMethod(e.Row - 1, (bool)flxOpt[e.Row, 1]);
				}
				else if (e.Col == 2)
				{
					intnumber _flEl = _wizObj.GetFlameElement(e.Row - 1);
					switch (e.Row)
					{
						case 1:
						case 2:
						case 6:
						case 7:
							grids.UpdateInt(flxOpt, e.Row, 2, _flEl);
							break;
						case 3: //point
						case 4: //diffuse
						case 5: //mixed
							_flEl.ValidateInt(flxOpt[e.Row, 2].ToString(), false);
							grids.UpdateInt(flxOpt, e.Row, 2, _flEl);
							break;
					}
				}
			}

			private void OptHelp(object sender, EventArgs e)
			{ UpdateOptHelp(); }

			private void flx_OptAfterSelChange(object sender, RangeEventArgs e)
			{ UpdateOptHelp(); }

			/// <summary>
			/// Unlike the other help updaters, this ignores focus. slOpt always shows the general
			/// method help, and slCalcMethod follows the selected row, falling back to the Flaresim
			/// API text for any other row.
			/// </summary>
			private void UpdateOptHelp()
			{
				if (_wizEl == null) { return; }
				XElement _opt = _wizEl.Element("Options");
				if (_opt == null) { return; }

				slOpt.Text = _opt.Element("Method").ToString();
				if (flxOpt.Selection.r1 == 1)
				{ slCalcMethod.Text = _opt.Element("StrictAPI").ToString(); }
				else if (flxOpt.Selection.r1 == 2)
				{ slCalcMethod.Text = _opt.Element("FlaresimAPI").ToString(); }
				else if (flxOpt.Selection.r1 == 3)
				{ slCalcMethod.Text = _opt.Element("Point").ToString(); }
				else if (flxOpt.Selection.r1 == 4)
				{ slCalcMethod.Text = _opt.Element("Diffuse").ToString(); }
				else if (flxOpt.Selection.r1 == 5)
				{ slCalcMethod.Text = _opt.Element("Mixed").ToString(); }
				else if (flxOpt.Selection.r1 == 6)
				{ slCalcMethod.Text = _opt.Element("Brzustowski").ToString(); }
				else if (flxOpt.Selection.r1 == 7)
				{ slCalcMethod.Text = _opt.Element("Chamberlain").ToString(); }
				else if (flxOpt.Selection.r1 == 8)
				{ slCalcMethod.Text = _opt.Element("ChamberlainH2").ToString(); }
				else
				{ slCalcMethod.Text = _opt.Element("FlaresimAPI").ToString(); }				
			}

			#endregion

			#endregion

			#region Methods
        			
			#region Sub-Update Methods

			/// <summary>
			/// Builds a fixed 18-row tree: row 0 is the header, the section nodes are rows 1, 4, 7,
			/// 11, 14 and 16, and each section's level-1 detail rows follow it. UpdateStatus writes
			/// to these exact row numbers, so the two must change together. Setting 18 rows here
			/// overrides the designer's count.
			/// </summary>
			private void InitialiseSummary()
			{
				flxSummary.Rows.Count = 18;
				flxSummary.Rows[0].Style = grids.HeaderStyle;
				flxSummary.Tree.Style = TreeStyleFlags.Symbols | TreeStyleFlags.Lines;
                flxSummary.AllowMerging = AllowMergingEnum.Custom;
                
				flxSummary.Rows[1].IsNode = true;
				flxSummary.Rows[1].Node.Level = 0;
				flxSummary[1, 0] = "Fluid";
				flxSummary.Rows[2].IsNode = true;
				flxSummary.Rows[2].Node.Level = 1;
				flxSummary[2, 0] = "Conditions";
				flxSummary.Rows[3].IsNode = true;
				flxSummary.Rows[3].Node.Level = 1;
				flxSummary[3, 0] = "Properties";
				flxSummary.Rows[4].IsNode = true;
				flxSummary.Rows[4].Node.Level = 0;
				flxSummary[4, 0] = "Tip";
				flxSummary.Rows[5].IsNode = true;
				flxSummary.Rows[5].Node.Level = 1;
				flxSummary[5, 0] = "Type/Diameter";
				flxSummary.Rows[6].IsNode = true;
				flxSummary.Rows[6].Node.Level = 1;
				flxSummary[6, 0] = "Mass Flow";                
				flxSummary.Rows[7].IsNode = true;
				flxSummary.Rows[7].Node.Level = 0;
				flxSummary[7, 0] = "Environment";
				flxSummary.Rows[8].IsNode = true;
				flxSummary.Rows[8].Node.Level = 1;
				flxSummary[8, 0] = "Wind Speed/Direction";
				flxSummary.Rows[9].IsNode = true;
				flxSummary.Rows[9].Node.Level = 1;
				flxSummary[9, 0] = "Temperature/Humidity";
				flxSummary.Rows[10].IsNode = true;
				flxSummary.Rows[10].Node.Level = 1;
				flxSummary[10, 0] = "Transmissivity";                
				flxSummary.Rows[11].IsNode = true;
				flxSummary.Rows[11].Node.Level = 0;
				flxSummary[11, 0] = "Stack";
				flxSummary.Rows[12].IsNode = true;
				flxSummary.Rows[12].Node.Level = 1;
				flxSummary[12, 0] = "Stack Orientation";
				flxSummary.Rows[13].IsNode = true;
				flxSummary.Rows[13].Node.Level = 1;
				flxSummary[13, 0] = "Stack Length";                
				flxSummary.Rows[14].IsNode = true;
				flxSummary.Rows[14].Node.Level = 0;
				flxSummary[14, 0] = "Receptors";
				flxSummary.Rows[15].IsNode = true;
				flxSummary.Rows[15].Node.Level = 1;
				flxSummary[15, 0] = "Nbr of Receptors";                
				flxSummary.Rows[16].IsNode = true;
				flxSummary.Rows[16].Node.Level = 0;
				flxSummary[16, 0] = "Calculations";                
				flxSummary.Rows[17].IsNode = true;
				flxSummary.Rows[17].Node.Level = 1;
				flxSummary[17, 0] = "Method/Flame Elements";
								
				flxSummary.Cols[0].Width = 160;
				flxSummary.Cols[1].Width = 60;
				flxSummary.Cols[2].Width = 130;
				grids.UpdateSize(flxSummary, false);
			}

			/// <summary>
			/// The guard is set because assigning SelectedItem raises SelectedIndexChanged, which
			/// would otherwise write the active set straight back and reset the wizard's defaults.
			/// </summary>
			private void InitialiseStart()
			{
				_inupdate = true;
				tcWizard.SelectedIndex = 0;

				sbUnitSets.Items.Clear();
				foreach (unitSet _currSet in fswFlaresim.Preferences.UnitSetList)
				{ sbUnitSets.Items.Add(_currSet); }
				// ValueMember is set to "Name" for the unit-set objects added above.
				sbUnitSets.ValueMember = "Name";
				sbUnitSets.SelectedItem = fswFlaresim.Preferences.ActiveUnitSet;
				
				_inupdate = false;
			}

			/// <summary>
			/// The Start tab has no data grid, so refreshing it only means loading its help text.
			/// </summary>
			private void Update_Start()
			{
				if (_wizEl == null) { return; }
				XElement _start = _wizEl.Element("Start");
				if (_start == null) { return; }
				slStart.Text = _start.Element("UnitSelect").ToString();
			}

			/// <summary>
			/// Each grid's header row is merged across its columns into one title cell, and the
			/// label column is filled. The composition labels come from the wizard's component
			/// names and are followed by a Total row.
			/// </summary>
			private void InitialiseFluid()
			{
				CellRange _spr;
                #region Condition Grid

                grids.UpdateSize(flxFluidCond, false);
				flxFluidCond.Rows[0].AllowMerging = true;
				_spr = flxFluidCond.GetCellRange(0, 0, 0, 2);
				_spr.Data = "Fluid Conditions";
				flxFluidCond.Rows[0].Style = grids.HeaderStyle;				
                flxFluidCond[1, 0] = "Temperature";
				flxFluidCond[2, 0] = "Pressure";
				flxFluidCond.Select(1, 2);
				#endregion

                #region Fluid Properties Grid
                grids.UpdateSize(flxFluidProp, false);
				flxFluidProp.Rows[0].AllowMerging = true;
				_spr = flxFluidProp.GetCellRange(0, 0, 0, 2);
				_spr.Data = "Fluid Properties";
				flxFluidProp.Rows[0].Style = grids.HeaderStyle;
				flxFluidProp[1, 0] = "Mole Weight";
				flxFluidProp[2, 0] = "LHV";
				flxFluidProp[3, 0] = "Cp/Cv";
				flxFluidProp[4, 0] = "LEL";
                flxFluidProp[5, 0] = "Saturation";
                flxFluidProp[6, 0] = "Pc (optional)";
				flxFluidProp[7, 0] = "Tc (optional)";
				flxFluidProp.Select(1, 2);
				#endregion

                #region Composition Grid

				grids.UpdateSize(flxFluidComp, false);				
				flxFluidComp.Rows[0].AllowMerging = true;
				_spr = flxFluidComp.GetCellRange(0, 0, 0, 1);
				_spr.Data = "Fluid Composition";
				flxFluidComp.Rows[0].Style = grids.HeaderStyle;
				// Component i is labelled in row i+1, leaving row 0 for the header. The Total row
				// is therefore NumFluidComps+1, the row that flxFluidComp_BeforeSelChange blocks.
				for (int i = 0; i < _wizObj.NumFluidComps; i++)
				{ flxFluidComp[i + 1, 0] = _wizObj.GetCompName(i); }
				flxFluidComp[(_wizObj.NumFluidComps + 1), 0] = "Total";
				flxFluidComp.Select(1, 1);

				#endregion

				_importFluidMsg = "";
			}

			/// <summary>
			/// The composition grid and the properties grid share one position on the tab, so
			/// exactly one of them is shown, chosen by FluidUseComp. When called from Normalise or
			/// Import, _inupdate is false, so setting the radio buttons here also runs their
			/// handlers.
			/// </summary>
			private void Update_Fluid()
			{
				UpdateFluidHelp();

				if (_wizObj.FluidUseComp)
				{					
					rbFluidComp.Checked = true;
					flxFluidComp.Visible = true;
					grpCompBasis.Visible = true;
					btnNormalise.Visible = true;
					rbFluidProp.Checked = false;
					flxFluidProp.Visible = false;
				}
				else
				{					
					rbFluidComp.Checked = false;
					flxFluidComp.Visible = false;
					grpCompBasis.Visible = false;
					btnNormalise.Visible = false;
					rbFluidProp.Checked = true;
					flxFluidProp.Visible = true;
				}

				// Unit cells are reset to the current interface units before the values are drawn,
				// because the values are formatted in whatever unit column 1 shows.
				flxFluidCond[1, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
				flxFluidCond[2, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
				grids.UpdateValue(flxFluidCond, 1, 2, _wizObj.FluidTemperature, flxFluidCond[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxFluidCond, 2, 2, _wizObj.FluidPressure, flxFluidCond[2, 1].ToString(), "sigfig");

				if (_wizObj.FluidUseComp)
				{
					if (_wizObj.FluidCompMole)
					{
						rbMoleBasis.Checked = true;
						rbMassBasis.Checked = false;
					}
					else
					{
						rbMoleBasis.Checked = false;
						rbMassBasis.Checked = true;
					}

					for (int i = 0; i < _wizObj.NumFluidComps; i++)
					{ grids.UpdateValue(flxFluidComp, i + 1, 1, _wizObj.GetCompFraction(i), "", "sigfig"); }
					grids.UpdateValue(flxFluidComp, _wizObj.NumFluidComps + 1, 1, _wizObj.FluidCompSum, "", "sigfig");
				}
				else
				{
					// Mole weight and Cp/Cv get blank unit cells, which matches their locked unit
					// editors and the empty-unit formatting.
					flxFluidProp[1, 1] = "";
					flxFluidProp[2, 1] = fswFlaresim.UnitMgr.MassEnergy.InterfaceUnit.Symbol;
					flxFluidProp[3, 1] = "";
					flxFluidProp[4, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
					flxFluidProp[5, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
					flxFluidProp[6, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
					flxFluidProp[7, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
					grids.UpdateValue(flxFluidProp, 1, 2, _wizObj.MoleWeight, flxFluidProp[1, 1].ToString(), "sigfig");
					grids.UpdateValue(flxFluidProp, 2, 2, _wizObj.LHV, flxFluidProp[2, 1].ToString(), "sigfig");
					grids.UpdateValue(flxFluidProp, 3, 2, _wizObj.CPCV, flxFluidProp[3, 1].ToString(), "sigfig");
					grids.UpdateValue(flxFluidProp, 4, 2, _wizObj.LEL, flxFluidProp[4, 1].ToString(), "sigfig");
					grids.UpdateValue(flxFluidProp, 5, 2, _wizObj.Saturation, flxFluidProp[5, 1].ToString(), "sigfig");
					grids.UpdateValue(flxFluidProp, 6, 2, _wizObj.CriticalPressure, flxFluidProp[6, 1].ToString(), "sigfig");
					grids.UpdateValue(flxFluidProp, 7, 2, _wizObj.CriticalTemperature, flxFluidProp[7, 1].ToString(), "sigfig");
				}
			}

			/// <summary>
			/// The F-factor grid keeps a single header cell. Its rows 1 to 9 name the methods in
			/// the same order as the F-factor indices 0 to 8 used elsewhere.
			/// </summary>
			private void InitialiseTip()
			{
				CellRange _spr;
                #region Tip Sizing Grid

                grids.UpdateSize(flxTipSize, false);
				flxTipSize.Rows[0].AllowMerging = true;
				_spr = flxTipSize.GetCellRange(0, 0, 0, 2);
				_spr.Data = "Tip Sizing";
				flxTipSize.Rows[0].Style = grids.HeaderStyle;
				flxTipSize[1, 0] = "Fluid Mass Flow Rate";
				flxTipSize[2, 0] = "Tip Diameter";
				flxTipSize[3, 0] = "Mach Number";
				flxTipSize.Select(1, 2);
				#endregion

				#region FFactor Grid

				grids.UpdateSize(flxFFactor, false);
				flxFFactor.Rows[0].AllowMerging = true;
				flxFFactor.Rows[0].Style = grids.HeaderStyle;
				flxFFactor[0, 0] = "F Factor Method";
				flxFFactor[1, 0] = "Natural Gas";
				flxFFactor[2, 0] = "Tan";
				flxFFactor[3, 0] = "Kent";
				flxFFactor[4, 0] = "High Efficiency";
				flxFFactor[5, 0] = "Cook";
				flxFFactor[6, 0] = "Generic Pipe";
				flxFFactor[7, 0] = "Modified Chamberlain";
				flxFFactor[8, 0] = "Modified Chamberlain-H2";
				flxFFactor[9, 0] = "User/Vendor Specified";
				flxFFactor.Select(1, 1);

				grids.UpdateSize(flxUserFFac, false);				
				flxUserFFac[0, 0] = "User FFactor Value";

				#endregion               
			}

			/// <summary>
			/// Check boxes are filled from the wizard's F-factor flags. The one-cell user-value
			/// grid is shown only when the last flag (MaxFFactor-1, the user/vendor row) is set.
			/// </summary>
			private void Update_Tip()
			{
				UpdateTipHelp();

				if (_wizObj.UsePipe)
				{
					rbPipeTip.Checked = true;
					rbSonicTip.Checked = false;
				}
				else
				{
					rbPipeTip.Checked = false;
					rbSonicTip.Checked = true;
				}

				flxTipSize[1, 1] = fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
				flxTipSize[2, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
				flxTipSize[3, 1] = "";
				grids.UpdateValue(flxTipSize, 1, 2, _wizObj.MassFlow, flxTipSize[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxTipSize, 2, 2, _wizObj.Diameter, flxTipSize[2, 1].ToString(), "sigfig");
				grids.UpdateValue(flxTipSize, 3, 2, _wizObj.MachNumber, "", "sigfig");

				// Row i+1 shows flag i, the same offset that flxFFactor_AfterEdit undoes with
				// e.Row - 1.
				for (int i = 0; i < _wizObj.MaxFFactor; i++)
				{ flxFFactor[i + 1, 1] = _wizObj.GetFFactor(i); }
				if (_wizObj.GetFFactor(_wizObj.MaxFFactor - 1))
				{
					flxUserFFac.Visible = true;
					grids.UpdateValue(flxUserFFac, 0, 1, _wizObj.UserFFactor, "", "sigfig");
				}
				else
				{ flxUserFFac.Visible = false; }
			}

			/// <summary>
			/// Labels the seven environment rows, whose order the BeforeEdit, AfterEdit and help
			/// handlers all depend on.
			/// </summary>
			private void InitialiseEnv()
			{
				CellRange _spr;
				grids.UpdateSize(flxEnv, false);
				flxEnv.Rows[0].AllowMerging = true;
				_spr = flxEnv.GetCellRange(0, 0, 0, 2);
				_spr.Data = "Environment Data";
				flxEnv.Rows[0].Style = grids.HeaderStyle;
				flxEnv[1, 0] = "Wind Speed";
				flxEnv[2, 0] = "Wind Direction";
				flxEnv[3, 0] = "Temperature";
				flxEnv[4, 0] = "Humidity";
				flxEnv[5, 0] = "Transmissivity Spec.";
				flxEnv[6, 0] = "Transmissivity Method";
				flxEnv[7, 0] = "Solar Radiation";
				flxEnv.Select(1, 2);
			}

			/// <summary>
			/// Transmissivity rows 5 and 6 get blank unit cells. Setting chkIncludeSolar from the
			/// model is harmless because its handler only writes when the two differ.
			/// </summary>
			private void Update_Env()
			{
				flxEnv[1, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
				flxEnv[2, 1] = fswFlaresim.UnitMgr.PlaneAngle.InterfaceUnit.Symbol;
				flxEnv[3, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
				flxEnv[4, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
				flxEnv[5, 1] = "";
				flxEnv[6, 1] = "";
				flxEnv[7, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
								
				grids.UpdateValue(flxEnv, 1, 2, _wizObj.WindSpeed, flxEnv[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxEnv, 2, 2, _wizObj.WindDirection, flxEnv[2, 1].ToString(), "sigfig");
				grids.UpdateValue(flxEnv, 3, 2, _wizObj.EnvTemperature, flxEnv[3, 1].ToString(), "sigfig");
				grids.UpdateValue(flxEnv, 4, 2, _wizObj.Humidity, flxEnv[4, 1].ToString(), "sigfig");
				grids.UpdateValue(flxEnv, 5, 2, _wizObj.TransmissivitySpec, "", "sigfig");
				grids.UpdateString(flxEnv, 6, 2, _wizObj.TransmissivityMethod);
				grids.UpdateValue(flxEnv, 7, 2, _wizObj.SolarRadiation, flxEnv[7, 1].ToString(), "sigfig");
				
				chkIncludeSolar.Checked = _wizObj.IncludeSolarRadiation;

				lblWindDirection.Text = _wizObj.WindDirectionText;
				UpdateEnvHelp();
			}
			/// <summary>
			/// The stack-angle rows 1 to 5 match the StackIndex values. Row 5 is the user-defined
			/// case that unlocks the angle-from-horizontal row. The data grid starts on row 2
			/// because row 1 may be locked.
			/// </summary>
			private void InitialiseStk()
			{
				CellRange _spr;
				grids.UpdateSize(flxStackAngle, false);
				flxStackAngle.Rows[0].AllowMerging = true;
				_spr = flxStackAngle.GetCellRange(0, 0, 0, 1);
				_spr.Data = "Stack Angle";
				flxStackAngle.Rows[0].Style = grids.HeaderStyle;
				flxStackAngle[1, 0] = "Vertical";
				flxStackAngle[2, 0] = "60° from Horizontal";
				flxStackAngle[3, 0] = "45° from Horizontal";
				flxStackAngle[4, 0] = "Horizontal";
				flxStackAngle[5, 0] = "User Defined";
				flxStackAngle.Select(1, 1);
                
				grids.UpdateSize(flxStk, false);
				flxStk.Rows[0].AllowMerging = true;
				_spr = flxStk.GetCellRange(0, 0, 0, 2);
				_spr.Data = "Stack Data";
				flxStk.Rows[0].Style = grids.HeaderStyle;
				flxStk[1, 0] = "Angle from Horizontal";
				flxStk[2, 0] = "Angle from North";
				flxStk[3, 0] = "Length";
				flxStk.Select(2, 2);
			}        
			/// <summary>
			/// Exactly one angle row is ticked: the one equal to StackIndex. An index outside 1 to
			/// 5 leaves every row unticked.
			/// </summary>
			private void Update_Stk()
			{
				int _i = _wizObj.StackIndex;

				for (int i = 1; i < 6; i++)
				{
					if (i == _i)
					{ flxStackAngle[i, 1] = true; }
					else
					{ flxStackAngle[i, 1] = false; }
				}

				flxStk[1, 1] = fswFlaresim.UnitMgr.PlaneAngle.InterfaceUnit.Symbol;
				flxStk[2, 1] = fswFlaresim.UnitMgr.PlaneAngle.InterfaceUnit.Symbol;
				flxStk[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

				grids.UpdateValue(flxStk, 1, 2, _wizObj.StackToVertical, flxStk[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxStk, 2, 2, _wizObj.StackToNorth, flxStk[2, 1].ToString(), "sigfig");
				grids.UpdateValue(flxStk, 3, 2, _wizObj.StackLength, flxStk[3, 1].ToString(), "sigfig");

				UpdateStkHelp();
			}

			/// <summary>
			/// The receptor grid keeps its fixed row count, and its label column, row 0 included,
			/// gets the header style.
			/// </summary>
			private void InitialiseRP()
			{
				CellRange _spr;
				grids.UpdateRowSize(flxRP);
				grids.UpdateColSize(flxRP);
				flxRP[1, 0] = "Northing";
				flxRP[2, 0] = "Easting";
				flxRP[3, 0] = "Elevation";
				flxRP[4, 0] = "Radiation Limit";
				_spr = flxRP.GetCellRange(0, 0, 4, 0);
				_spr.Style = grids.HeaderStyle;
				flxRP.Select(1, 2);
			}

			/// <summary>
			/// The column count is the number of receptors plus the label and unit columns. For
			/// example, 3 receptors give 5 columns, with the receptors in columns 2 to 4. Added
			/// columns get a scaled width of 90 and are made editable.
			/// </summary>
			private void Update_RP()
			{
				int _numCols = _wizObj.RPList.Count + 2;
				flxRP.Cols.Count = _numCols;
				for (int i = 2; i < _numCols; i++)
				{
					flxRP.Cols[i].Width = (int)(90 * grids.ColSizeRatio);
					flxRP.Cols[i].AllowEditing = true;
				}
				flxRP[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
				flxRP[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
				flxRP[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
				flxRP[4, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
				

				// Receptor i fills column i+2, the same offset that flxRP_AfterEdit undoes with
				// e.Col - 2.
				for (int i = 0; i < _numCols - 2; i++)
				{
					fswWizard.RP _rp = _wizObj.RPList[i];					
					flxRP[0, i + 2] = _rp.Name;
					grids.UpdateValue(flxRP, 1, i + 2, _rp.Northing, flxRP[1, 1].ToString(), "sigfig");
					grids.UpdateValue(flxRP, 2, i + 2, _rp.Easting, flxRP[2, 1].ToString(), "sigfig");
					grids.UpdateValue(flxRP, 3, i + 2, _rp.Elevation, flxRP[3, 1].ToString(), "sigfig");
					grids.UpdateValue(flxRP, 4, i + 2, _rp.RadLimit, flxRP[4, 1].ToString(), "sigfig");
				}
				UpdateRPHelp();
			}

			/// <summary>
			/// Labels rows 1 to 8 with the calculation methods. Their row order is the index order
			/// used by SetCalcMethod, GetCalcMethod and GetFlameElement.
			/// </summary>
			private void InitialiseOpt()
			{
				CellRange _spr;
                #region Opt Grid

                grids.UpdateSize(flxOpt, false);
				flxOpt.Rows[0].AllowMerging = true;
				_spr = flxOpt.GetCellRange(0, 0, 0, 2);
				flxOpt.Rows[0].Style = grids.HeaderStyle;
				flxOpt[1, 0] = "Strict API";
				flxOpt[2, 0] = "Flaresim API";
				flxOpt[3, 0] = "Point";
				flxOpt[4, 0] = "Diffuse";
				flxOpt[5, 0] = "Mixed";
				flxOpt[6, 0] = "Brzustowski";
				flxOpt[7, 0] = "Chamberlain";
				flxOpt[8, 0] = "Modified Chamberlain-H2";
				flxOpt.Select(2, 1);
				#endregion
			}

			/// <summary>
			/// Row i+1 shows method i's tick and its flame-element count, for every method up to
			/// MaxCalcMethod.
			/// </summary>
			private void Update_Opt()
			{
				for (int i = 0; i < _wizObj.MaxCalcMethod; i++)
				{
					flxOpt[i + 1, 1] = _wizObj.GetCalcMethod(i);
					grids.UpdateInt(flxOpt, i + 1, 2, _wizObj.GetFlameElement(i));
				}
				UpdateOptHelp();				
			}

			#endregion

			/// <summary>
			/// Only the tab on screen is refreshed, and the others are redrawn when they are
			/// selected. The guard around the switch mutes handlers that the refresh would trigger.
			/// Indices 0 to 6 follow the order in which the pages are added in InitializeComponent.
			/// </summary>
			public void UpdateData()
			{
				_inupdate = true;
				switch (tcWizard.SelectedIndex)
				{
					case 0:
						Update_Start();
						break;
					case 1:
						Update_Fluid();
						break;
					case 2:
						Update_Tip();
						break;
					case 3:
						Update_Env();						
						break;
					case 4:
						Update_Stk();
						break;
					case 5:
						Update_RP();
						break;
					case 6:
						Update_Opt();
						break;
				}
				_inupdate = false;
			}

			/// <summary>
			/// Each summary section is filled only once _maxTab has reached its tab. For example,
			/// the fluid section needs 1 and the receptors need 5. A section's status cell spans
			/// columns 1 and 2 and is styled Complete only when the status text is exactly "OK".
			/// The detail rows below it show the current values in interface units.
			/// </summary>
			public void UpdateStatus()
			{
				if (_maxTab >= 1)
				{
					string _status = _wizObj.FluidStatus;
					CellRange _spr = flxSummary.GetCellRange(1, 1, 1, 2);
					flxSummary[1, 1] = _status;
					if (_status == "OK")
					{ _spr.Style = grids.StatusStyle("Complete"); }
					else
					{ _spr.Style = grids.StatusStyle("InComplete"); }
					
					// The fluid detail row reads as temperature / pressure, each shown with its
					// interface unit symbol.
					string _sumstring = generics.ExtendedFormatDbl(_wizObj.FluidTemperature.InterfaceValue, "sigfig");
					_sumstring += " " + _wizObj.FluidTemperature.InterfaceUnitSymbol + " / ";
					_sumstring += generics.ExtendedFormatDbl(_wizObj.FluidPressure.InterfaceValue, "sigfig");
					_sumstring += " " + _wizObj.FluidPressure.InterfaceUnitSymbol;
					flxSummary[2, 1] = _sumstring;
					if (_wizObj.FluidUseComp)
					{ flxSummary[3, 1] = "From Composition"; }
					else
					{ flxSummary[3, 1] = "Specified"; }
					_spr = flxSummary.GetCellRange(2, 1, 3, 1);
					_spr.Style = grids.TableHeaderStyle;
				}

				if (_maxTab >= 2)
				{
					string _status = _wizObj.TipStatus;
					CellRange _spr = flxSummary.GetCellRange(4, 1, 4, 2);
					flxSummary[4, 1] = _status;
					if (_status == "OK")
					{ _spr.Style = grids.StatusStyle("Complete"); }
					else
					{ _spr.Style = grids.StatusStyle("InComplete"); }
					
					// The first tip detail row reads as tip type / diameter with unit; the second
					// shows the mass flow.
					string _sumstring = _wizObj.TipType + " / ";
					_sumstring += generics.ExtendedFormatDbl(_wizObj.Diameter.InterfaceValue, "sigfig");
					_sumstring += " " + _wizObj.Diameter.InterfaceUnitSymbol;
					flxSummary[5, 1] = _sumstring;
					_sumstring = generics.ExtendedFormatDbl(_wizObj.MassFlow.InterfaceValue, "sigfig");
					_sumstring += " " + _wizObj.MassFlow.InterfaceUnitSymbol;
					flxSummary[6, 1] = _sumstring;
					_spr = flxSummary.GetCellRange(5, 1, 6, 1);
					_spr.Style = grids.TableHeaderStyle;
				}

				if (_maxTab >= 3)
				{
					string _status = _wizObj.EnvStatus;
					CellRange _spr = flxSummary.GetCellRange(7, 1, 7, 2);
					flxSummary[7, 1] = _status;
					if (_status == "OK")
					{ _spr.Style = grids.StatusStyle("Complete"); }
					else
					{ _spr.Style = grids.StatusStyle("InComplete"); }
					
					string _sumstring = generics.ExtendedFormatDbl(_wizObj.WindSpeed.InterfaceValue, "sigfig") + " " + _wizObj.WindSpeed.InterfaceUnitSymbol;
					_sumstring += " from " + generics.ExtendedFormatDbl(_wizObj.WindDirection.InterfaceValue, "sigfig");
					flxSummary[8, 1] = _sumstring;
					_sumstring = generics.ExtendedFormatDbl(_wizObj.EnvTemperature.InterfaceValue, "sigfig");
					_sumstring += " " + _wizObj.EnvTemperature.InterfaceUnitSymbol + " / ";
					_sumstring += generics.ExtendedFormatDbl(_wizObj.Humidity.InterfaceValue, "sigfig") + " " + _wizObj.Humidity.InterfaceUnitSymbol;
					flxSummary[9, 1] = _sumstring;
					// The transmissivity value is appended only when the method is
					// "UserSpecified".
					_sumstring = _wizObj.TransmissivityMethod.Value;
					if (_wizObj.TransmissivityMethod.Value == "UserSpecified")
					{ _sumstring += " / " + generics.ExtendedFormatDbl(_wizObj.TransmissivitySpec.InterfaceValue, "sigfig"); }
					flxSummary[10, 1] = _sumstring;
					_spr = flxSummary.GetCellRange(8, 1, 10, 1);
					_spr.Style = grids.TableHeaderStyle;
				}

				if (_maxTab >= 4)
				{
					string _status = _wizObj.StackStatus;
					CellRange _spr = flxSummary.GetCellRange(11, 1, 11, 2);
					flxSummary[11, 1] = _status;
					if (_status == "OK")
					{ _spr.Style = grids.StatusStyle("Complete"); }
					else
					{ _spr.Style = grids.StatusStyle("InComplete"); }

					// The raw Value is compared with 0 and PI/2, so the stored angle is in
					// radians. For example, a stored 1.5708 rounds to PI/2 and shows "Vertical".
					// Any other angle is shown in interface units.
					double _vt = _wizObj.StackToVertical.Value;
					string _sumstring;
					if (generics.IsZero(_vt))
					{ _sumstring = "Horizontal"; }
					else if (generics.IsZero(_vt - System.Math.PI / 2))
					{ _sumstring = "Vertical"; }
					else
					{ _sumstring = generics.ExtendedFormatDbl(_wizObj.StackToVertical.InterfaceValue, "sigfig") + " " + _wizObj.StackToVertical.InterfaceUnitSymbol; }
					
					// The stack is reported as pointing into the wind only when its bearing from
					// north equals the wind direction.
					if (generics.IsZero(_wizObj.WindDirection.Value - _wizObj.StackToNorth.Value))
					{ _sumstring += " / INTO Wind"; }
					else
					{ _sumstring += " / ANGLE to Wind"; }
					flxSummary[12, 1] = _sumstring;

					// A length that is unknown or zero is shown as a prompt to run the sizing
					// calculation instead of as a number.
					_vt = _wizObj.StackLength.InterfaceValue;
					if ((generics.IsUnknown(_vt)) || (generics.IsZero(_vt)))
					{ _sumstring = "Do Sizing Calculation"; }
					else
					{ _sumstring = generics.ExtendedFormatDbl(_vt, "sigfig") + " " + _wizObj.StackLength.InterfaceUnitSymbol; }
					flxSummary[13, 1] = _sumstring;
					
					_spr = flxSummary.GetCellRange(12, 1, 13, 1);
					_spr.Style = grids.TableHeaderStyle;
				}

				if (_maxTab >= 5)
				{
					string _status = _wizObj.RPStatus;
					CellRange _spr = flxSummary.GetCellRange(14, 1, 14, 2);
					flxSummary[14, 1] = _status;
					if (_status == "OK")
					{ _spr.Style = grids.StatusStyle("Complete"); }
					else
					{ _spr.Style = grids.StatusStyle("InComplete"); }
					
					// The plural "s" is added only for more than one receptor, so 0 and 1 both
					// read "Point". For example, 0 receptors shows "0 Point".
					string _sumstring = _wizObj.RPList.Count.ToString() + " Point";
					if (_wizObj.RPList.Count > 1)
					{ _sumstring += "s"; }
					flxSummary[15, 1] = _sumstring;
					_spr = flxSummary.GetCellRange(15, 1, 15, 1);
					_spr.Style = grids.TableHeaderStyle;
				}

				if (_maxTab >= 6)
				{
					string _status = _wizObj.OptionStatus;
					CellRange _spr = flxSummary.GetCellRange(16, 1, 16, 2);
					flxSummary[16, 1] = _status;
					if (_status == "OK")
					{ _spr.Style = grids.StatusStyle("Complete"); }
					else
					{ _spr.Style = grids.StatusStyle("InComplete"); }
					
					string _sumstring = _wizObj.CalcMethodName;
					_sumstring += " / " + _wizObj.NumFlameElements.ToString();
					flxSummary[17, 1] = _sumstring;
					_spr = flxSummary.GetCellRange(17, 1, 17, 1);
					_spr.Style = grids.TableHeaderStyle;
				}

				//check buttons
				if (tcWizard.SelectedIndex == 0)
				{ btnPrev.Enabled = false; }
				else
				{ btnPrev.Enabled = true; }

				// TabOk is indexed by tab, so Next is enabled when the current tab's inputs pass,
				// and Finish is enabled only when every tab passes.
				if (_wizObj.TabOk[tcWizard.SelectedIndex])
				{ btnNext.Enabled = true; }
				else
				{ btnNext.Enabled = false; }

				if (_wizObj.AllTabsOk)
				{ btnFinish.Enabled = true; }
				else
				{ btnFinish.Enabled = false; }


				// Icons are set for tabs 1 to 6 only; the Start tab has none. Image 1 is the tick
				// and image 0 the cross in ilTabImages.
				for (int i = 1; i <= 6; i++)
				{
					if (_wizObj.TabOk[i])
					{ tcWizard.TabPages[i].ImageIndex = 1; }
					else
					{ tcWizard.TabPages[i].ImageIndex = 0; }
				}
			}

			/// <summary>
			/// _maxTab only moves up for tabs 1 and 2. Reaching any tab after Tip sets it to 10, so
			/// every summary section, including tabs not yet visited, is filled from then on. The
			/// newly selected tab is then refreshed, followed by the summary.
			/// </summary>
			private void tcWizard_SelectedIndexChanged(object sender, EventArgs e)
			{
				if (tcWizard.SelectedIndex > 2)
				{ _maxTab = 10; }
				else if (tcWizard.SelectedIndex > _maxTab)
				{ _maxTab = tcWizard.SelectedIndex; }
				UpdateData();
				UpdateStatus();
			}

			/// <summary>
			/// Changing SelectedIndex raises tcWizard_SelectedIndexChanged, which does all the
			/// refreshing. The Previous button works the same way.
			/// </summary>
			private void btnNext_Click(object sender, EventArgs e)
			{ tcWizard.SelectedIndex = tcWizard.SelectedIndex + 1; }

			private void btnPrev_Click(object sender, EventArgs e)
			{ tcWizard.SelectedIndex = tcWizard.SelectedIndex - 1; }

			/// <summary>
			/// Asks the wizard to build the case; the form itself is not closed here.
			/// </summary>
			private void btnFinish_Click(object sender, EventArgs e)
			{ _wizObj.BuildCase(); }

		#endregion

			#region Windows Form Designer generated code

			private System.ComponentModel.IContainer components;
			private System.Windows.Forms.GroupBox summary;
			private C1.Win.C1FlexGrid.C1FlexGrid flxSummary;
			private System.Windows.Forms.TabControl tcWizard;
			private System.Windows.Forms.TabPage tcpStart;
			private System.Windows.Forms.TabPage tcpFluid;
			private System.Windows.Forms.TabPage tcpTip;
			private System.Windows.Forms.TabPage tcpStack;
			private System.Windows.Forms.TabPage tcpReceptors;
			private System.Windows.Forms.TabPage tcpOptions;
			private System.Windows.Forms.TextBox summarytext;
			private System.Windows.Forms.ComboBox sbUnitSets;
			private System.Windows.Forms.Label label1;
			private System.Windows.Forms.GroupBox grpFluidProperties;
			private C1.Win.C1FlexGrid.C1FlexGrid flxFluidComp;
			private C1.Win.C1FlexGrid.C1FlexGrid flxFluidCond;
			private System.Windows.Forms.RadioButton rbFluidComp;
			private System.Windows.Forms.RadioButton rbFluidProp;
			private System.Windows.Forms.GroupBox grpTipType;
			private System.Windows.Forms.RadioButton rbSonicTip;
			private System.Windows.Forms.RadioButton rbPipeTip;
			private C1.Win.C1FlexGrid.C1FlexGrid flxTipSize;
			private C1.Win.C1FlexGrid.C1FlexGrid flxEnv;
			private System.Windows.Forms.GroupBox grpCompBasis;
			private System.Windows.Forms.RadioButton rbMassBasis;
			private System.Windows.Forms.RadioButton rbMoleBasis;
			private C1.Win.C1FlexGrid.C1FlexGrid flxFluidProp;
			private System.Windows.Forms.Button btnNormalise;
			private System.Windows.Forms.Button btnImportFluid;
			private System.Windows.Forms.ImageList ilTabImages;
			private System.Windows.Forms.Button btnFinish;
			private System.Windows.Forms.Button btnNext;
			private System.Windows.Forms.Button btnPrev;
			private C1.Win.C1SuperTooltip.C1SuperLabel slFluid;
			private C1.Win.C1SuperTooltip.C1SuperLabel slStart;
			private System.Windows.Forms.GroupBox grpFFactor;
			private C1.Win.C1FlexGrid.C1FlexGrid flxFFactor;
			private C1.Win.C1SuperTooltip.C1SuperLabel slTip;
			private C1.Win.C1SuperTooltip.C1SuperLabel slFFactor;
			private C1.Win.C1FlexGrid.C1FlexGrid flxUserFFac;
			private C1.Win.C1SuperTooltip.C1SuperLabel slEnv;
			private System.Windows.Forms.Label lblWindDirection;
			private System.Windows.Forms.TabPage tcpEnvironment;
			private C1.Win.C1FlexGrid.C1FlexGrid flxStackAngle;
			private C1.Win.C1FlexGrid.C1FlexGrid flxStk;
			private C1.Win.C1SuperTooltip.C1SuperLabel slStk;
			private C1.Win.C1SuperTooltip.C1SuperLabel slRP;
			private C1.Win.C1FlexGrid.C1FlexGrid flxRP;
			private C1.Win.C1FlexGrid.C1FlexGrid flxOpt;
			private System.Windows.Forms.Button btnDelete;
			private System.Windows.Forms.Button btnAdd;
			private System.Windows.Forms.PictureBox pbRadiationLimits;
			private C1.Win.C1SuperTooltip.C1SuperLabel slCalcMethod;
			private C1.Win.C1SuperTooltip.C1SuperLabel slOpt;
			private C1.Win.C1SuperTooltip.C1SuperLabel c1SuperLabel2;
			private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
			private System.Windows.Forms.CheckBox chkIncludeSolar;
			/// <summary>
			/// Gives the form and each tab page a help topic id, so F1 opens the matching help
			/// topic.
			/// </summary>
			private System.Windows.Forms.HelpProvider hlpFile;

			/// <summary>
			/// Designer-generated layout that creates every control, sets its properties and wires
			/// every handler above. The tab pages are added as Start, Fluid, Tip, Environment,
			/// Stack, Receptors and Options, which fixes the indices 0 to 6 that UpdateData,
			/// UpdateStatus and TabOk rely on.
			/// </summary>
			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewWizard));
				this.summary = new System.Windows.Forms.GroupBox();
				this.btnFinish = new System.Windows.Forms.Button();
				this.btnNext = new System.Windows.Forms.Button();
				this.btnPrev = new System.Windows.Forms.Button();
				this.flxSummary = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.tcWizard = new System.Windows.Forms.TabControl();
				this.tcpStart = new System.Windows.Forms.TabPage();
				this.slStart = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.label1 = new System.Windows.Forms.Label();
				this.sbUnitSets = new System.Windows.Forms.ComboBox();
				this.summarytext = new System.Windows.Forms.TextBox();
				this.tcpFluid = new System.Windows.Forms.TabPage();
				this.slFluid = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.btnNormalise = new System.Windows.Forms.Button();
				this.btnImportFluid = new System.Windows.Forms.Button();
				this.flxFluidProp = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.grpCompBasis = new System.Windows.Forms.GroupBox();
				this.rbMassBasis = new System.Windows.Forms.RadioButton();
				this.rbMoleBasis = new System.Windows.Forms.RadioButton();
				this.grpFluidProperties = new System.Windows.Forms.GroupBox();
				this.rbFluidComp = new System.Windows.Forms.RadioButton();
				this.rbFluidProp = new System.Windows.Forms.RadioButton();
				this.flxFluidComp = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.flxFluidCond = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.tcpTip = new System.Windows.Forms.TabPage();
				this.grpFFactor = new System.Windows.Forms.GroupBox();
				this.flxUserFFac = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.slFFactor = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.flxFFactor = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.slTip = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.grpTipType = new System.Windows.Forms.GroupBox();
				this.rbSonicTip = new System.Windows.Forms.RadioButton();
				this.rbPipeTip = new System.Windows.Forms.RadioButton();
				this.flxTipSize = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.tcpEnvironment = new System.Windows.Forms.TabPage();
				this.chkIncludeSolar = new System.Windows.Forms.CheckBox();
				this.lblWindDirection = new System.Windows.Forms.Label();
				this.slEnv = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.flxEnv = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.tcpStack = new System.Windows.Forms.TabPage();
				this.slStk = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.flxStk = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.flxStackAngle = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.tcpReceptors = new System.Windows.Forms.TabPage();
				this.pbRadiationLimits = new System.Windows.Forms.PictureBox();
				this.btnDelete = new System.Windows.Forms.Button();
				this.btnAdd = new System.Windows.Forms.Button();
				this.flxRP = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.slRP = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.tcpOptions = new System.Windows.Forms.TabPage();
				this.slCalcMethod = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.slOpt = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.flxOpt = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.ilTabImages = new System.Windows.Forms.ImageList(this.components);
				this.c1SuperLabel2 = new C1.Win.C1SuperTooltip.C1SuperLabel();
				this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
				this.hlpFile = new System.Windows.Forms.HelpProvider();
				this.summary.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxSummary)).BeginInit();
				this.tcWizard.SuspendLayout();
				this.tcpStart.SuspendLayout();
				this.tcpFluid.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxFluidProp)).BeginInit();
				this.grpCompBasis.SuspendLayout();
				this.grpFluidProperties.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxFluidComp)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flxFluidCond)).BeginInit();
				this.tcpTip.SuspendLayout();
				this.grpFFactor.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxUserFFac)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flxFFactor)).BeginInit();
				this.grpTipType.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxTipSize)).BeginInit();
				this.tcpEnvironment.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxEnv)).BeginInit();
				this.tcpStack.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxStk)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flxStackAngle)).BeginInit();
				this.tcpReceptors.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.pbRadiationLimits)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flxRP)).BeginInit();
				this.tcpOptions.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxOpt)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
				this.SuspendLayout();
				// 
				// summary
				// 
				this.summary.Controls.Add(this.btnFinish);
				this.summary.Controls.Add(this.btnNext);
				this.summary.Controls.Add(this.btnPrev);
				this.summary.Controls.Add(this.flxSummary);
				this.summary.Location = new System.Drawing.Point(4, 8);
				this.summary.Name = "summary";
				this.summary.Size = new System.Drawing.Size(369, 398);
				this.summary.TabIndex = 0;
				this.summary.TabStop = false;
				this.summary.Text = "Input Summary";
				// 
				// btnFinish
				// 
				this.btnFinish.Location = new System.Drawing.Point(252, 340);
				this.btnFinish.Name = "btnFinish";
				this.btnFinish.Size = new System.Drawing.Size(106, 26);
				this.btnFinish.TabIndex = 3;
				this.btnFinish.Text = "Finish";
				this.btnFinish.UseVisualStyleBackColor = true;
				this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
				// 
				// btnNext
				// 
				this.btnNext.Location = new System.Drawing.Point(131, 340);
				this.btnNext.Name = "btnNext";
				this.btnNext.Size = new System.Drawing.Size(106, 26);
				this.btnNext.TabIndex = 2;
				this.btnNext.Text = "Next";
				this.btnNext.UseVisualStyleBackColor = true;
				this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
				// 
				// btnPrev
				// 
				this.btnPrev.Location = new System.Drawing.Point(10, 340);
				this.btnPrev.Name = "btnPrev";
				this.btnPrev.Size = new System.Drawing.Size(106, 26);
				this.btnPrev.TabIndex = 1;
				this.btnPrev.Text = "Previous";
				this.btnPrev.UseVisualStyleBackColor = true;
				this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
				// 
				// flxSummary
				// 
				this.flxSummary.AllowEditing = false;
				this.flxSummary.AllowFreezing = C1.Win.C1FlexGrid.AllowFreezingEnum.Columns;
				this.flxSummary.ColumnInfo = resources.GetString("flxSummary.ColumnInfo");
				this.flxSummary.Location = new System.Drawing.Point(7, 22);
				this.flxSummary.Name = "flxSummary";
				this.flxSummary.Rows.Count = 14;
				this.flxSummary.Rows.DefaultSize = 17;
				this.flxSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				this.flxSummary.Size = new System.Drawing.Size(354, 310);
				this.flxSummary.StyleInfo = resources.GetString("flxSummary.StyleInfo");
				this.flxSummary.TabIndex = 0;
				this.flxSummary.Tree.Column = 0;
				this.flxSummary.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
				// 
				// tcWizard
				// 
				this.tcWizard.Controls.Add(this.tcpStart);
				this.tcWizard.Controls.Add(this.tcpFluid);
				this.tcWizard.Controls.Add(this.tcpTip);
				this.tcWizard.Controls.Add(this.tcpEnvironment);
				this.tcWizard.Controls.Add(this.tcpStack);
				this.tcWizard.Controls.Add(this.tcpReceptors);
				this.tcWizard.Controls.Add(this.tcpOptions);
				this.tcWizard.ImageList = this.ilTabImages;
				this.tcWizard.Location = new System.Drawing.Point(379, 9);
				this.tcWizard.Name = "tcWizard";
				this.tcWizard.SelectedIndex = 0;
				this.tcWizard.Size = new System.Drawing.Size(513, 514);
				this.tcWizard.TabIndex = 1;
				this.tcWizard.SelectedIndexChanged += new System.EventHandler(this.tcWizard_SelectedIndexChanged);
				// 
				// tcpStart
				// 
				this.tcpStart.Controls.Add(this.slStart);
				this.tcpStart.Controls.Add(this.label1);
				this.tcpStart.Controls.Add(this.sbUnitSets);
				this.tcpStart.Controls.Add(this.summarytext);
				this.hlpFile.SetHelpKeyword(this.tcpStart, "2207");
				this.hlpFile.SetHelpNavigator(this.tcpStart, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpStart.Location = new System.Drawing.Point(4, 23);
				this.tcpStart.Name = "tcpStart";
				this.tcpStart.Padding = new System.Windows.Forms.Padding(3);
				this.hlpFile.SetShowHelp(this.tcpStart, true);
				this.tcpStart.Size = new System.Drawing.Size(505, 487);
				this.tcpStart.TabIndex = 0;
				this.tcpStart.Text = "Start";
				this.tcpStart.UseVisualStyleBackColor = true;
				// 
				// slStart
				// 
				this.slStart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slStart.Location = new System.Drawing.Point(6, 340);
				this.slStart.Name = "slStart";
				this.slStart.Size = new System.Drawing.Size(492, 140);
				this.slStart.TabIndex = 25;
				this.slStart.Text = "c1SuperLabel1";
				this.slStart.UseMnemonic = true;
				// 
				// label1
				// 
				this.label1.AutoSize = true;
				this.label1.Location = new System.Drawing.Point(133, 291);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(75, 13);
				this.label1.TabIndex = 3;
				this.label1.Text = "Unit set to use";
				// 
				// sbUnitSets
				// 
				this.sbUnitSets.FormattingEnabled = true;
				this.sbUnitSets.Location = new System.Drawing.Point(215, 288);
				this.sbUnitSets.Name = "sbUnitSets";
				this.sbUnitSets.Size = new System.Drawing.Size(150, 21);
				this.sbUnitSets.TabIndex = 2;
				this.sbUnitSets.SelectedIndexChanged += new System.EventHandler(this.sbUnitSets_SelectedIndexChanged);
				// 
				// summarytext
				// 
				this.summarytext.BackColor = System.Drawing.Color.NavajoWhite;
				this.summarytext.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.summarytext.Location = new System.Drawing.Point(6, 6);
				this.summarytext.Multiline = true;
				this.summarytext.Name = "summarytext";
				this.summarytext.ReadOnly = true;
				this.summarytext.Size = new System.Drawing.Size(493, 265);
				this.summarytext.TabIndex = 0;
				this.summarytext.Text = resources.GetString("summarytext.Text");
				this.summarytext.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				// 
				// tcpFluid
				// 
				this.tcpFluid.Controls.Add(this.slFluid);
				this.tcpFluid.Controls.Add(this.btnNormalise);
				this.tcpFluid.Controls.Add(this.btnImportFluid);
				this.tcpFluid.Controls.Add(this.flxFluidProp);
				this.tcpFluid.Controls.Add(this.grpCompBasis);
				this.tcpFluid.Controls.Add(this.grpFluidProperties);
				this.tcpFluid.Controls.Add(this.flxFluidComp);
				this.tcpFluid.Controls.Add(this.flxFluidCond);
				this.hlpFile.SetHelpKeyword(this.tcpFluid, "2201");
				this.hlpFile.SetHelpNavigator(this.tcpFluid, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpFluid.Location = new System.Drawing.Point(4, 23);
				this.tcpFluid.Name = "tcpFluid";
				this.tcpFluid.Padding = new System.Windows.Forms.Padding(3);
				this.hlpFile.SetShowHelp(this.tcpFluid, true);
				this.tcpFluid.Size = new System.Drawing.Size(505, 487);
				this.tcpFluid.TabIndex = 1;
				this.tcpFluid.Text = "Fluid";
				this.tcpFluid.UseVisualStyleBackColor = true;
				// 
				// slFluid
				// 
				this.slFluid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slFluid.Location = new System.Drawing.Point(6, 340);
				this.slFluid.Name = "slFluid";
				this.slFluid.Size = new System.Drawing.Size(492, 140);
				this.slFluid.TabIndex = 24;
				this.slFluid.Text = "c1SuperLabel1";
				this.slFluid.UseMnemonic = true;
				// 
				// btnNormalise
				// 
				this.btnNormalise.Location = new System.Drawing.Point(6, 258);
				this.btnNormalise.Name = "btnNormalise";
				this.btnNormalise.Size = new System.Drawing.Size(133, 27);
				this.btnNormalise.TabIndex = 23;
				this.btnNormalise.Text = "Normalise Composition";
				this.btnNormalise.UseVisualStyleBackColor = true;
				this.btnNormalise.Click += new System.EventHandler(this.btnNormalise_Click);
				// 
				// flxFluidProp
				// 
				this.flxFluidProp.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxFluidProp.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxFluidProp.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxFluidProp.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxFluidProp.ColumnInfo = resources.GetString("flxFluidProp.ColumnInfo");
				this.flxFluidProp.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxFluidProp.Location = new System.Drawing.Point(146, 83);
				this.flxFluidProp.Name = "flxFluidProp";
				this.flxFluidProp.Rows.Count = 8;
				this.flxFluidProp.Rows.DefaultSize = 17;
				this.flxFluidProp.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxFluidProp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxFluidProp.Size = new System.Drawing.Size(352, 139);
				this.flxFluidProp.TabIndex = 22;
				this.flxFluidProp.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFluidProp_BeforeSelChange);
				this.flxFluidProp.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_AfterSelChange);
				this.flxFluidProp.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluidProp_BeforeEdit);
				this.flxFluidProp.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluidProp_AfterEdit);
				this.flxFluidProp.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// grpCompBasis
				// 
				this.grpCompBasis.Controls.Add(this.rbMassBasis);
				this.grpCompBasis.Controls.Add(this.rbMoleBasis);
				this.grpCompBasis.Location = new System.Drawing.Point(6, 164);
				this.grpCompBasis.Name = "grpCompBasis";
				this.grpCompBasis.Size = new System.Drawing.Size(134, 71);
				this.grpCompBasis.TabIndex = 21;
				this.grpCompBasis.TabStop = false;
				this.grpCompBasis.Text = "Composition Basis";
				this.grpCompBasis.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// rbMassBasis
				// 
				this.rbMassBasis.AutoSize = true;
				this.rbMassBasis.Location = new System.Drawing.Point(12, 41);
				this.rbMassBasis.Name = "rbMassBasis";
				this.rbMassBasis.Size = new System.Drawing.Size(50, 17);
				this.rbMassBasis.TabIndex = 1;
				this.rbMassBasis.TabStop = true;
				this.rbMassBasis.Text = "Mass";
				this.rbMassBasis.UseVisualStyleBackColor = true;
				this.rbMassBasis.CheckedChanged += new System.EventHandler(this.rbMassBasis_CheckedChanged);
				this.rbMassBasis.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// rbMoleBasis
				// 
				this.rbMoleBasis.AutoSize = true;
				this.rbMoleBasis.Location = new System.Drawing.Point(12, 18);
				this.rbMoleBasis.Name = "rbMoleBasis";
				this.rbMoleBasis.Size = new System.Drawing.Size(48, 17);
				this.rbMoleBasis.TabIndex = 0;
				this.rbMoleBasis.TabStop = true;
				this.rbMoleBasis.Text = "Mole";
				this.rbMoleBasis.UseVisualStyleBackColor = true;
				this.rbMoleBasis.CheckedChanged += new System.EventHandler(this.rbMoleBasis_CheckedChanged);
				this.rbMoleBasis.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// grpFluidProperties
				// 
				this.grpFluidProperties.Controls.Add(this.rbFluidComp);
				this.grpFluidProperties.Controls.Add(this.rbFluidProp);
				this.grpFluidProperties.Location = new System.Drawing.Point(6, 77);
				this.grpFluidProperties.Name = "grpFluidProperties";
				this.grpFluidProperties.Size = new System.Drawing.Size(134, 71);
				this.grpFluidProperties.TabIndex = 20;
				this.grpFluidProperties.TabStop = false;
				this.grpFluidProperties.Text = "Properties";
				// 
				// rbFluidComp
				// 
				this.rbFluidComp.AutoSize = true;
				this.rbFluidComp.Location = new System.Drawing.Point(12, 41);
				this.rbFluidComp.Name = "rbFluidComp";
				this.rbFluidComp.Size = new System.Drawing.Size(108, 17);
				this.rbFluidComp.TabIndex = 1;
				this.rbFluidComp.TabStop = true;
				this.rbFluidComp.Text = "From Composition";
				this.rbFluidComp.UseVisualStyleBackColor = true;
				this.rbFluidComp.CheckedChanged += new System.EventHandler(this.rbFluidComp_CheckedChanged);
				this.rbFluidComp.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// rbFluidProp
				// 
				this.rbFluidProp.AutoSize = true;
				this.rbFluidProp.Location = new System.Drawing.Point(12, 18);
				this.rbFluidProp.Name = "rbFluidProp";
				this.rbFluidProp.Size = new System.Drawing.Size(119, 17);
				this.rbFluidProp.TabIndex = 0;
				this.rbFluidProp.TabStop = true;
				this.rbFluidProp.Text = "Specified Properties";
				this.rbFluidProp.UseVisualStyleBackColor = true;
				this.rbFluidProp.CheckedChanged += new System.EventHandler(this.rbFluidProp_CheckedChanged);
				this.rbFluidProp.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// btnImportFluid
				// 
				this.btnImportFluid.Location = new System.Drawing.Point(6, 28);
				this.btnImportFluid.Name = "btnImportFluid";
				this.btnImportFluid.Size = new System.Drawing.Size(133, 27);
				this.btnImportFluid.TabIndex = 23;
				this.btnImportFluid.Text = "Import Fluid";
				this.btnImportFluid.UseVisualStyleBackColor = true;
				this.btnImportFluid.Click += new System.EventHandler(this.btnImportFluid_Click);
				// 
				// flxFluidComp
				// 
				this.flxFluidComp.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxFluidComp.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxFluidComp.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxFluidComp.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxFluidComp.ColumnInfo = resources.GetString("flxFluidComp.ColumnInfo");
				this.flxFluidComp.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxFluidComp.Location = new System.Drawing.Point(146, 83);
				this.flxFluidComp.Name = "flxFluidComp";
				this.flxFluidComp.Rows.Count = 14;
				this.flxFluidComp.Rows.DefaultSize = 17;
				this.flxFluidComp.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxFluidComp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxFluidComp.Size = new System.Drawing.Size(242, 240);
				this.flxFluidComp.TabIndex = 19;
				this.flxFluidComp.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFluidComp_BeforeSelChange);
				this.flxFluidComp.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluidComp_AfterEdit);
				this.flxFluidComp.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// flxFluidCond
				// 
				this.flxFluidCond.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxFluidCond.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxFluidCond.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxFluidCond.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxFluidCond.ColumnInfo = resources.GetString("flxFluidCond.ColumnInfo");
				this.flxFluidCond.Location = new System.Drawing.Point(146, 11);
				this.flxFluidCond.Name = "flxFluidCond";
				this.flxFluidCond.Rows.Count = 3;
				this.flxFluidCond.Rows.DefaultSize = 17;
				this.flxFluidCond.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxFluidCond.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxFluidCond.Size = new System.Drawing.Size(352, 53);
				this.flxFluidCond.StyleInfo = resources.GetString("flxFluidCond.StyleInfo");
				this.flxFluidCond.TabIndex = 18;
				this.flxFluidCond.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFluidCond_BeforeSelChange);
				this.flxFluidCond.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_AfterSelChange);
				this.flxFluidCond.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluidCond_BeforeEdit);
				this.flxFluidCond.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluidCond_AfterEdit);
				this.flxFluidCond.Enter += new System.EventHandler(this.FluidHelp);
				// 
				// tcpTip
				// 
				this.tcpTip.Controls.Add(this.grpFFactor);
				this.tcpTip.Controls.Add(this.slTip);
				this.tcpTip.Controls.Add(this.grpTipType);
				this.tcpTip.Controls.Add(this.flxTipSize);
				this.hlpFile.SetHelpKeyword(this.tcpTip, "2202");
				this.hlpFile.SetHelpNavigator(this.tcpTip, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpTip.Location = new System.Drawing.Point(4, 23);
				this.tcpTip.Name = "tcpTip";
				this.hlpFile.SetShowHelp(this.tcpTip, true);
				this.tcpTip.Size = new System.Drawing.Size(505, 487);
				this.tcpTip.TabIndex = 2;
				this.tcpTip.Text = "Tip";
				this.tcpTip.UseVisualStyleBackColor = true;
				// 
				// grpFFactor
				// 
				this.grpFFactor.Controls.Add(this.flxUserFFac);
				this.grpFFactor.Controls.Add(this.slFFactor);
				this.grpFFactor.Controls.Add(this.flxFFactor);
				this.grpFFactor.Location = new System.Drawing.Point(7, 92);
				this.grpFFactor.Name = "grpFFactor";
				this.grpFFactor.Size = new System.Drawing.Size(490, 242);
				this.grpFFactor.TabIndex = 26;
				this.grpFFactor.TabStop = false;
				this.grpFFactor.Text = "F Factor Method";
				this.grpFFactor.Enter += new System.EventHandler(this.TipHelp);
				// 
				// flxUserFFac
				// 
				this.flxUserFFac.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxUserFFac.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxUserFFac.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxUserFFac.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxUserFFac.ColumnInfo = resources.GetString("flxUserFFac.ColumnInfo");
				this.flxUserFFac.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxUserFFac.Location = new System.Drawing.Point(6, 181);
				this.flxUserFFac.Name = "flxUserFFac";
				this.flxUserFFac.Rows.Count = 1;
				this.flxUserFFac.Rows.DefaultSize = 17;
				this.flxUserFFac.Rows.Fixed = 0;
				this.flxUserFFac.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxUserFFac.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxUserFFac.Size = new System.Drawing.Size(192, 19);
				this.flxUserFFac.TabIndex = 24;
				this.flxUserFFac.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxUserFFac_BeforeSelChange);
				this.flxUserFFac.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_TipAfterSelChange);
				this.flxUserFFac.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxUserFFac_AfterEdit);
				this.flxUserFFac.Enter += new System.EventHandler(this.TipHelp);
				// 
				// slFFactor
				// 
				this.slFFactor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slFFactor.Location = new System.Drawing.Point(212, 20);
				this.slFFactor.Name = "slFFactor";
				this.slFFactor.Size = new System.Drawing.Size(266, 216);
				this.slFFactor.TabIndex = 23;
				this.slFFactor.Text = "c1SuperLabel2";
				this.slFFactor.UseMnemonic = true;
				// 
				// flxFFactor
				// 
				this.flxFFactor.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxFFactor.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxFFactor.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxFFactor.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxFFactor.ColumnInfo = resources.GetString("flxFFactor.ColumnInfo");
				this.flxFFactor.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxFFactor.Location = new System.Drawing.Point(6, 19);
				this.flxFFactor.Name = "flxFFactor";
				this.flxFFactor.Rows.Count = 10;
				this.flxFFactor.Rows.DefaultSize = 17;
				this.flxFFactor.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxFFactor.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxFFactor.Size = new System.Drawing.Size(192, 155);
				this.flxFFactor.TabIndex = 22;
				this.flxFFactor.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFFactor_BeforeSelChange);
				this.flxFFactor.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_TipAfterSelChange);
				this.flxFFactor.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFFactor_AfterEdit);
				this.flxFFactor.Enter += new System.EventHandler(this.TipHelp);
				// 
				// slTip
				// 
				this.slTip.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slTip.Location = new System.Drawing.Point(6, 340);
				this.slTip.Name = "slTip";
				this.slTip.Size = new System.Drawing.Size(492, 140);
				this.slTip.TabIndex = 25;
				this.slTip.Text = "c1SuperLabel1";
				this.slTip.UseMnemonic = true;
				// 
				// grpTipType
				// 
				this.grpTipType.Controls.Add(this.rbSonicTip);
				this.grpTipType.Controls.Add(this.rbPipeTip);
				this.grpTipType.Location = new System.Drawing.Point(6, 6);
				this.grpTipType.Name = "grpTipType";
				this.grpTipType.Size = new System.Drawing.Size(134, 71);
				this.grpTipType.TabIndex = 22;
				this.grpTipType.TabStop = false;
				this.grpTipType.Text = "Tip Type";
				this.grpTipType.Enter += new System.EventHandler(this.TipHelp);
				// 
				// rbSonicTip
				// 
				this.rbSonicTip.AutoSize = true;
				this.rbSonicTip.Location = new System.Drawing.Point(12, 41);
				this.rbSonicTip.Name = "rbSonicTip";
				this.rbSonicTip.Size = new System.Drawing.Size(70, 17);
				this.rbSonicTip.TabIndex = 1;
				this.rbSonicTip.TabStop = true;
				this.rbSonicTip.Text = "Sonic Tip";
				this.rbSonicTip.UseVisualStyleBackColor = true;
				this.rbSonicTip.CheckedChanged += new System.EventHandler(this.rbSonicTip_CheckedChanged);
				this.rbSonicTip.Enter += new System.EventHandler(this.TipHelp);
				// 
				// rbPipeTip
				// 
				this.rbPipeTip.AutoSize = true;
				this.rbPipeTip.Location = new System.Drawing.Point(12, 18);
				this.rbPipeTip.Name = "rbPipeTip";
				this.rbPipeTip.Size = new System.Drawing.Size(64, 17);
				this.rbPipeTip.TabIndex = 0;
				this.rbPipeTip.TabStop = true;
				this.rbPipeTip.Text = "Pipe Tip";
				this.rbPipeTip.UseVisualStyleBackColor = true;
				this.rbPipeTip.CheckedChanged += new System.EventHandler(this.rbPipeTip_CheckedChanged);
				this.rbPipeTip.Enter += new System.EventHandler(this.TipHelp);
				// 
				// flxTipSize
				// 
				this.flxTipSize.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxTipSize.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxTipSize.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxTipSize.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxTipSize.ColumnInfo = resources.GetString("flxTipSize.ColumnInfo");
				this.flxTipSize.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxTipSize.Location = new System.Drawing.Point(146, 11);
				this.flxTipSize.Name = "flxTipSize";
				this.flxTipSize.Rows.Count = 4;
				this.flxTipSize.Rows.DefaultSize = 17;
				this.flxTipSize.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxTipSize.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxTipSize.Size = new System.Drawing.Size(352, 70);
				this.flxTipSize.TabIndex = 21;
				this.flxTipSize.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxTipSize_BeforeSelChange);
				this.flxTipSize.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_TipAfterSelChange);
				this.flxTipSize.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTipSize_BeforeEdit);
				this.flxTipSize.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTipSize_AfterEdit);
				// 
				// tcpEnvironment
				// 
				this.tcpEnvironment.Controls.Add(this.chkIncludeSolar);
				this.tcpEnvironment.Controls.Add(this.lblWindDirection);
				this.tcpEnvironment.Controls.Add(this.slEnv);
				this.tcpEnvironment.Controls.Add(this.flxEnv);
				this.tcpEnvironment.ForeColor = System.Drawing.SystemColors.ControlText;
				this.hlpFile.SetHelpKeyword(this.tcpEnvironment, "2203");
				this.hlpFile.SetHelpNavigator(this.tcpEnvironment, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpEnvironment.Location = new System.Drawing.Point(4, 23);
				this.tcpEnvironment.Name = "tcpEnvironment";
				this.hlpFile.SetShowHelp(this.tcpEnvironment, true);
				this.tcpEnvironment.Size = new System.Drawing.Size(505, 487);
				this.tcpEnvironment.TabIndex = 3;
				this.tcpEnvironment.Text = "Environment";
				this.tcpEnvironment.UseVisualStyleBackColor = true;
				// 
				// chkIncludeSolar
				// 
				this.chkIncludeSolar.AutoSize = true;
				this.chkIncludeSolar.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.chkIncludeSolar.Checked = true;
				this.chkIncludeSolar.CheckState = System.Windows.Forms.CheckState.Checked;
				this.chkIncludeSolar.Location = new System.Drawing.Point(6, 161);
				this.chkIncludeSolar.Name = "chkIncludeSolar";
				this.chkIncludeSolar.Size = new System.Drawing.Size(136, 17);
				this.chkIncludeSolar.TabIndex = 28;
				this.chkIncludeSolar.Text = "Include Solar Radiation";
				this.chkIncludeSolar.UseVisualStyleBackColor = true;
				this.chkIncludeSolar.CheckedChanged += new System.EventHandler(this.chkIncludeSolar_CheckedChanged);
				// 
				// lblWindDirection
				// 
				this.lblWindDirection.AutoSize = true;
				this.lblWindDirection.Location = new System.Drawing.Point(7, 188);
				this.lblWindDirection.Name = "lblWindDirection";
				this.lblWindDirection.Size = new System.Drawing.Size(179, 13);
				this.lblWindDirection.TabIndex = 27;
				this.lblWindDirection.Text = "Selected wind direction is from North";
				// 
				// slEnv
				// 
				this.slEnv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slEnv.Location = new System.Drawing.Point(6, 213);
				this.slEnv.Name = "slEnv";
				this.slEnv.Size = new System.Drawing.Size(492, 267);
				this.slEnv.TabIndex = 26;
				this.slEnv.Text = "c1SuperLabel1";
				this.slEnv.UseMnemonic = true;
				// 
				// flxEnv
				// 
				this.flxEnv.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxEnv.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxEnv.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxEnv.ColumnInfo = resources.GetString("flxEnv.ColumnInfo");
				this.flxEnv.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxEnv.Location = new System.Drawing.Point(6, 11);
				this.flxEnv.Name = "flxEnv";
				this.flxEnv.Rows.Count = 8;
				this.flxEnv.Rows.DefaultSize = 17;
				this.flxEnv.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxEnv.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxEnv.Size = new System.Drawing.Size(352, 138);
				this.flxEnv.TabIndex = 21;
				this.flxEnv.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxEnv_BeforeSelChange);
				this.flxEnv.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_EnvAfterSelChange);
				this.flxEnv.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnv_BeforeEdit);
				this.flxEnv.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnv_AfterEdit);
				this.flxEnv.Enter += new System.EventHandler(this.EnvHelp);
				// 
				// tcpStack
				// 
				this.tcpStack.Controls.Add(this.slStk);
				this.tcpStack.Controls.Add(this.flxStk);
				this.tcpStack.Controls.Add(this.flxStackAngle);
				this.hlpFile.SetHelpKeyword(this.tcpStack, "2204");
				this.hlpFile.SetHelpNavigator(this.tcpStack, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpStack.Location = new System.Drawing.Point(4, 23);
				this.tcpStack.Name = "tcpStack";
				this.hlpFile.SetShowHelp(this.tcpStack, true);
				this.tcpStack.Size = new System.Drawing.Size(505, 487);
				this.tcpStack.TabIndex = 4;
				this.tcpStack.Text = "Stack";
				this.tcpStack.UseVisualStyleBackColor = true;
				// 
				// slStk
				// 
				this.slStk.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slStk.Location = new System.Drawing.Point(6, 340);
				this.slStk.Name = "slStk";
				this.slStk.Size = new System.Drawing.Size(492, 140);
				this.slStk.TabIndex = 27;
				this.slStk.Text = "c1SuperLabel1";
				this.slStk.UseMnemonic = true;
				// 
				// flxStk
				// 
				this.flxStk.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxStk.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
				this.flxStk.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxStk.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxStk.ColumnInfo = resources.GetString("flxStk.ColumnInfo");
				this.flxStk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxStk.Location = new System.Drawing.Point(6, 126);
				this.flxStk.Name = "flxStk";
				this.flxStk.Rows.Count = 4;
				this.flxStk.Rows.DefaultSize = 17;
				this.flxStk.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxStk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxStk.Size = new System.Drawing.Size(352, 70);
				this.flxStk.TabIndex = 24;
				this.flxStk.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxStk_BeforeSelChange);
				this.flxStk.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_StkAfterSelChange);
				this.flxStk.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxStk_BeforeEdit);
				this.flxStk.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxStk_AfterEdit);
				// 
				// flxStackAngle
				// 
				this.flxStackAngle.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxStackAngle.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxStackAngle.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxStackAngle.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxStackAngle.ColumnInfo = resources.GetString("flxStackAngle.ColumnInfo");
				this.flxStackAngle.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxStackAngle.Location = new System.Drawing.Point(6, 11);
				this.flxStackAngle.Name = "flxStackAngle";
				this.flxStackAngle.Rows.Count = 6;
				this.flxStackAngle.Rows.DefaultSize = 17;
				this.flxStackAngle.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxStackAngle.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxStackAngle.Size = new System.Drawing.Size(192, 104);
				this.flxStackAngle.TabIndex = 23;
				this.flxStackAngle.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxStackAngle_BeforeSelChange);
				this.flxStackAngle.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_StkAfterSelChange);
				this.flxStackAngle.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxStackAngle_AfterEdit);
				// 
				// tcpReceptors
				// 
				this.tcpReceptors.Controls.Add(this.pbRadiationLimits);
				this.tcpReceptors.Controls.Add(this.btnDelete);
				this.tcpReceptors.Controls.Add(this.btnAdd);
				this.tcpReceptors.Controls.Add(this.flxRP);
				this.tcpReceptors.Controls.Add(this.slRP);
				this.hlpFile.SetHelpKeyword(this.tcpReceptors, "2205");
				this.hlpFile.SetHelpNavigator(this.tcpReceptors, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpReceptors.Location = new System.Drawing.Point(4, 23);
				this.tcpReceptors.Name = "tcpReceptors";
				this.hlpFile.SetShowHelp(this.tcpReceptors, true);
				this.tcpReceptors.Size = new System.Drawing.Size(505, 487);
				this.tcpReceptors.TabIndex = 5;
				this.tcpReceptors.Text = "Receptors";
				this.tcpReceptors.UseVisualStyleBackColor = true;
				// 
				// pbRadiationLimits
				// 
				this.pbRadiationLimits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.pbRadiationLimits.Enabled = false;
				this.pbRadiationLimits.Image = ((System.Drawing.Image)(resources.GetObject("pbRadiationLimits.Image")));
				this.pbRadiationLimits.Location = new System.Drawing.Point(6, 118);
				this.pbRadiationLimits.Name = "pbRadiationLimits";
				this.pbRadiationLimits.Size = new System.Drawing.Size(492, 245);
				this.pbRadiationLimits.TabIndex = 32;
				this.pbRadiationLimits.TabStop = false;
				// 
				// btnDelete
				// 
				this.btnDelete.Location = new System.Drawing.Point(416, 41);
				this.btnDelete.Name = "btnDelete";
				this.btnDelete.Size = new System.Drawing.Size(80, 24);
				this.btnDelete.TabIndex = 31;
				this.btnDelete.Text = "Delete";
				this.btnDelete.UseVisualStyleBackColor = true;
				this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
				// 
				// btnAdd
				// 
				this.btnAdd.Location = new System.Drawing.Point(414, 9);
				this.btnAdd.Name = "btnAdd";
				this.btnAdd.Size = new System.Drawing.Size(83, 24);
				this.btnAdd.TabIndex = 30;
				this.btnAdd.Text = "Add";
				this.btnAdd.UseVisualStyleBackColor = true;
				this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
				// 
				// flxRP
				// 
				this.flxRP.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxRP.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
				this.flxRP.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxRP.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxRP.ColumnInfo = resources.GetString("flxRP.ColumnInfo");
				this.flxRP.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxRP.Location = new System.Drawing.Point(6, 6);
				this.flxRP.Name = "flxRP";
				this.flxRP.Rows.Count = 5;
				this.flxRP.Rows.DefaultSize = 17;
				this.flxRP.Rows.Fixed = 0;
				this.flxRP.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxRP.Size = new System.Drawing.Size(401, 106);
				this.flxRP.TabIndex = 29;
				this.flxRP.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxRP_BeforeSelChange);
				this.flxRP.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_RPAfterSelChange);
				this.flxRP.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxRP_BeforeEdit);
				this.flxRP.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxRP_AfterEdit);
				this.flxRP.Enter += new System.EventHandler(this.RPHelp);
				// 
				// slRP
				// 
				this.slRP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slRP.Location = new System.Drawing.Point(6, 369);
				this.slRP.Name = "slRP";
				this.slRP.Size = new System.Drawing.Size(492, 111);
				this.slRP.TabIndex = 28;
				this.slRP.Text = "c1SuperLabel1";
				this.slRP.UseMnemonic = true;
				// 
				// tcpOptions
				// 
				this.tcpOptions.Controls.Add(this.slCalcMethod);
				this.tcpOptions.Controls.Add(this.slOpt);
				this.tcpOptions.Controls.Add(this.flxOpt);
				this.hlpFile.SetHelpKeyword(this.tcpOptions, "2207");
				this.hlpFile.SetHelpNavigator(this.tcpOptions, System.Windows.Forms.HelpNavigator.TopicId);
				this.tcpOptions.Location = new System.Drawing.Point(4, 23);
				this.tcpOptions.Name = "tcpOptions";
				this.hlpFile.SetShowHelp(this.tcpOptions, true);
				this.tcpOptions.Size = new System.Drawing.Size(505, 487);
				this.tcpOptions.TabIndex = 6;
				this.tcpOptions.Text = "Calculations";
				this.tcpOptions.UseVisualStyleBackColor = true;
				// 
				// slCalcMethod
				// 
				this.slCalcMethod.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slCalcMethod.Location = new System.Drawing.Point(6, 171);
				this.slCalcMethod.Name = "slCalcMethod";
				this.slCalcMethod.Size = new System.Drawing.Size(492, 140);
				this.slCalcMethod.TabIndex = 29;
				this.slCalcMethod.Text = "c1SuperLabel3";
				this.slCalcMethod.UseMnemonic = true;
				// 
				// slOpt
				// 
				this.slOpt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.slOpt.Location = new System.Drawing.Point(6, 320);
				this.slOpt.Name = "slOpt";
				this.slOpt.Size = new System.Drawing.Size(492, 140);
				this.slOpt.TabIndex = 28;
				this.slOpt.Text = "c1SuperLabel1";
				this.slOpt.UseMnemonic = true;
				// 
				// flxOpt
				// 
				this.flxOpt.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.flxOpt.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.flxOpt.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
				this.flxOpt.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.flxOpt.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.flxOpt.ColumnInfo = resources.GetString("flxOpt.ColumnInfo");
				this.flxOpt.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.flxOpt.Location = new System.Drawing.Point(6, 6);
				this.flxOpt.Name = "flxOpt";
				this.flxOpt.Rows.Count = 9;
				this.flxOpt.Rows.DefaultSize = 17;
				this.flxOpt.ScrollBars = System.Windows.Forms.ScrollBars.None;
				this.flxOpt.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.flxOpt.Size = new System.Drawing.Size(277, 138);
				this.flxOpt.TabIndex = 24;
				this.flxOpt.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOpt_BeforeSelChange);
				this.flxOpt.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flx_OptAfterSelChange);
				this.flxOpt.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOpt_BeforeEdit);
				this.flxOpt.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOpt_AfterEdit);
				this.flxOpt.Enter += new System.EventHandler(this.OptHelp);
				// 
				// ilTabImages
				// 
				this.ilTabImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTabImages.ImageStream")));
				this.ilTabImages.TransparentColor = System.Drawing.Color.Magenta;
				this.ilTabImages.Images.SetKeyName(0, "cross.bmp");
				this.ilTabImages.Images.SetKeyName(1, "tick.bmp");
				// 
				// c1SuperLabel2
				// 
				this.c1SuperLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.c1SuperLabel2.Location = new System.Drawing.Point(6, 340);
				this.c1SuperLabel2.Name = "c1SuperLabel2";
				this.c1SuperLabel2.Size = new System.Drawing.Size(492, 140);
				this.c1SuperLabel2.TabIndex = 28;
				this.c1SuperLabel2.Text = "c1SuperLabel1";
				this.c1SuperLabel2.UseMnemonic = true;
				// 
				// c1FlexGrid1
				// 
				this.c1FlexGrid1.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				this.c1FlexGrid1.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
				this.c1FlexGrid1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				this.c1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
				this.c1FlexGrid1.ColumnInfo = resources.GetString("c1FlexGrid1.ColumnInfo");
				this.c1FlexGrid1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
				this.c1FlexGrid1.Location = new System.Drawing.Point(6, 6);
				this.c1FlexGrid1.Name = "c1FlexGrid1";
				this.c1FlexGrid1.Rows.Count = 8;
				this.c1FlexGrid1.Rows.DefaultSize = 17;
				this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
				this.c1FlexGrid1.Size = new System.Drawing.Size(277, 138);
				this.c1FlexGrid1.TabIndex = 24;
				// 
				// viewWizard
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.ClientSize = new System.Drawing.Size(897, 528);
				this.Controls.Add(this.tcWizard);
				this.Controls.Add(this.summary);
				this.hlpFile.SetHelpKeyword(this, "2200");
				this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
				this.Icon = globals.AppIcon;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.MinimumSize = new System.Drawing.Size(913, 563);
				this.Name = "viewWizard";
				this.hlpFile.SetShowHelp(this, true);
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Setup Wizard";
				this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewWizard_FormClosing);
				this.Load += new System.EventHandler(this.SetupWizard_Load);
				this.summary.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flxSummary)).EndInit();
				this.tcWizard.ResumeLayout(false);
				this.tcpStart.ResumeLayout(false);
				this.tcpStart.PerformLayout();
				this.tcpFluid.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flxFluidProp)).EndInit();
				this.grpCompBasis.ResumeLayout(false);
				this.grpCompBasis.PerformLayout();
				this.grpFluidProperties.ResumeLayout(false);
				this.grpFluidProperties.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxFluidComp)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flxFluidCond)).EndInit();
				this.tcpTip.ResumeLayout(false);
				this.grpFFactor.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flxUserFFac)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flxFFactor)).EndInit();
				this.grpTipType.ResumeLayout(false);
				this.grpTipType.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxTipSize)).EndInit();
				this.tcpEnvironment.ResumeLayout(false);
				this.tcpEnvironment.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.flxEnv)).EndInit();
				this.tcpStack.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flxStk)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flxStackAngle)).EndInit();
				this.tcpReceptors.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.pbRadiationLimits)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flxRP)).EndInit();
				this.tcpOptions.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flxOpt)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
				this.ResumeLayout(false);
			}

			#endregion
    }

	}
