/*
 * Implements a component manager window that lists a component collection and shows the selected
 * component in three grids: scalar properties, atom counts and eight ideal-enthalpy values.
 * Picking an item in the list sets _activeComp, and UpdateData refreshes only the grid on the
 * visible tab. Edits follow a fixed sequence. Add New or Edit calls StartEdit, which sets _inedit
 * and locks the list; Accept or Cancel then calls EndEdit. Value cells accept typing only while
 * _inedit is true. Accept sends the edited component to the collection through AddUserComp or
 * UpdateUserComp, and Cancel reloads or drops it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using C1.Win.C1FlexGrid;
using Flaresim.FlaresimThermo;

namespace Flaresim
{
	/// <summary>
	/// Edits are written straight into _activeComp's property objects as each cell is committed.
	/// For an existing component that object is a copy made by btnEdit_Click, so Cancel can discard
	/// the changes by reselecting the list item.
	/// </summary>
	public class viewComponents : Form
	{
		/// <summary>
		/// Source of the list items and of lookups such as GetComponent and GetCombustionAtomList.
		/// Also the target of AddUserComp, UpdateUserComp, RemoveUserComp and ViewClose.
		/// </summary>
		private fswComponents  _clist;

		/// <summary>
		/// True between StartEdit and EndEdit. While true, value cells can be edited and the
		/// refresh methods leave the fixed-input colouring off.
		/// </summary>
		private bool _inedit;
		/// <summary>
		/// True from Add New until Accept or Cancel. It makes lstComponents_SelectedIndexChanged
		/// ignore selection changes, so _activeComp stays on the unsaved component.
		/// </summary>
		private bool _newcomp; 
		/// <summary>
		/// Component shown in the grids and changed by the AfterEdit handlers. During an edit of an
		/// existing component it is a copy, not the list item.
		/// </summary>
		private fswComponent _activeComp;
		private System.ComponentModel.IContainer components;
		private GroupBox grpProperties;
		private GroupBox grpComponents;
		private Button btnAddNew;
		private ListBox lstComponents;
		private Button btnRemove;
		private Button btnEdit;
		private Button btnCancel;
		private Button btnAccept;
		private Button btnClose;
		private TextBox tbEditMode;
		private TabControl tcCompData;
		private TabPage tcpProperties;
		public C1FlexGrid flxComponent;
		private TabPage tcpStructure;
		private TabPage tcpEnthalpies;
		public C1FlexGrid flxStructure;
		public C1FlexGrid flxEnthalpies;
		private PictureBox pbxEnthEqn;
		private HelpProvider hlpFile;

		public viewComponents(fswComponents CompList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The collection is stored after InitializeComponent, but it is first read in
			// Components_Load, when the form is shown.
			_clist = CompList;

			// Context help works by topic id. UpdateData later replaces the form's keyword with
			// one for the visible tab.
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1230");
			
		}

		#region Form events

		/// <summary>
		/// Builds the fixed row layout that every other handler indexes by number. In the
		/// properties grid, row 0 is a header, rows 1-5 hold properties, row 6 is a header, rows
		/// 7-8 hold critical values, row 9 is a header and rows 10-11 hold extra data. Column 0
		/// holds labels, column 1 units and column 2 values.
		/// </summary>
		private void Components_Load(object sender, System.EventArgs e)
		{	
			//set up "component" tab
			grids.UpdateSize(flxComponent, false);
			flxComponent.Styles.Normal.WordWrap = true;
			flxComponent.Rows[0].AllowMerging = true;
			// Row 0 is allowed to merge, and writing one caption into columns 0-2 lets it span the
			// grid as a section header. The same is done for rows 6 and 9.
			CellRange range = flxComponent.GetCellRange(0,0,0,2);
			range.Data = "Properties";
			flxComponent.Rows[0].Style = grids.HeaderStyle;
			flxComponent[1,0] = "Mole Weight";
			flxComponent[2,0] = "MassEnergy *";
			flxComponent[3,0] = "Cp / Cv";
			flxComponent[4,0] = "LEL";
			flxComponent[5,0] = "Saturation";
			flxComponent.Rows[6].AllowMerging = true;
			range = flxComponent.GetCellRange(6,0,6,2);
			range.Data = "Critical Properties";
			flxComponent.Rows[6].Style = grids.HeaderStyle;
			flxComponent[7,0] = "Critical Pressure";
			flxComponent[8,0] = "Critial Temperature";
			// Places the cursor on the first value cell, so no label or header cell starts
			// selected.
			flxComponent.Select(1, 2);
			flxComponent.Styles.Focus.BackColor = grids.FocusStyle.BackColor;
			flxComponent.Rows[9].AllowMerging = true;
			range = flxComponent.GetCellRange(9,0,9,2);
			range.Data = "Additional Data";
			flxComponent.Rows[9].Style = grids.HeaderStyle;
			flxComponent[10,0] = "REFPROP Data File";
			flxComponent[11,0] = "Smokeless Steam Ratio";

			
			//set up "structure" tab
			grids.UpdateSize(flxStructure, false);
			flxStructure.Rows[0].Style = grids.HeaderStyle;
			// One row per combustion atom plus header row 0. For example, eight atoms give nine
			// rows.
			flxStructure.Rows.Count = _clist.GetCombustionAtomList().Count() + 1;
			flxStructure.Select(1, 1);

			//set up "enthalpies" tab
			grids.UpdateSize(flxEnthalpies, false);
			flxEnthalpies.Rows[0].AllowMerging = true;
			range = flxEnthalpies.GetCellRange(0,0,0,2);
			range.Data = "Ideal Enthalpy Data";
			flxEnthalpies.Rows[0].Style = grids.HeaderStyle;
			flxEnthalpies[1,0] = "Minimum Temperature";
			flxEnthalpies[2,0] = "Maximum Temperature";
			flxEnthalpies[3,0] = "Enthalpy Coefficient A";
			flxEnthalpies[4,0] = "Enthalpy Coefficient B";
			flxEnthalpies[5,0] = "Enthalpy Coefficient C";
			flxEnthalpies[6,0] = "Enthalpy Coefficient D";
			flxEnthalpies[7,0] = "Enthalpy Coefficient E";
			flxEnthalpies[8,0] = "Enthalpy Coefficient F";
			flxEnthalpies.Select(1, 2);


			//finish the development of this screen style
			btnAccept.Visible = false;
			btnCancel.Visible = false;
			tbEditMode.Visible = false;

			_newcomp = false;
			_inedit = false;

			// Filling the list selects its first item, which runs the selection handler and loads
			// the first component into the grids.
			UpdateComplist();
		}

		private void flxComponent_BeforeSelChange(object sender, RangeEventArgs e)
		{
			CellRange c = e.NewRange;

			// Selection is kept off the label column and off the three header rows (0, 6 and 9)
			// laid out in Components_Load.
			if (c.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 6  || e.NewRange.r1 == 9)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Column 1 is the unit column. Each row gets the unit choices for its quantity just before
		/// the editor opens. Rows with no unit choice, such as 1 (mole weight), 3, 10 and 11,
		/// cancel the edit and clear the list.
		/// </summary>
		private void flxComponent_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{

			if (e.Col == 1)
			{
				switch (e.Row)
				{
					case 2:
						flxComponent.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
						break;
					case 4:
					case 5:
						flxComponent.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
						break;
					case 7:
						flxComponent.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
						break;
					case 8:
						flxComponent.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;
					default:
						e.Cancel = true;
						flxComponent.Cols[1].ComboList = "";
						break;
				}
			}
		}

		private void flxComponent_StartEdit(object sender, RowColEventArgs e)
		{
			// Only value column 2 is blocked outside edit mode. The unit column stays editable,
			// because changing a unit only changes how the value is displayed.
			if (e.Col == 2 && !_inedit)
			{
				e.Cancel = true;
			}
		}

		private void flxComponent_AfterEdit(object sender, RowColEventArgs e)
		{
			fswFlaresim.LastFocus = flxComponent;

			// The new text is parsed in the unit shown in column 1 and stored on the component.
			// The value is then written back into the cell in that unit. The third argument to
			// ValidateUnitValue is true only for rows 7, 8 and 11.
			if (e.Col == 2)
			{
				switch (e.Row)
				{
					case 1:
						_activeComp.MoleWt.ValidateUnitValue(flxComponent[1, 2].ToString(), "", false);
						grids.UpdateValue(flxComponent, 1, 2, _activeComp.MoleWt, "", "sigfig");
						break;
					case 2:
						_activeComp.LHV.ValidateUnitValue(flxComponent[2, 2].ToString(), flxComponent[2, 1].ToString(), false);
						grids.UpdateValue(flxComponent, 2, 2, _activeComp.LHV, flxComponent[2, 1].ToString(), "sigfig");
						break;
					case 3:
						_activeComp.CpCv.ValidateUnitValue(flxComponent[3, 2].ToString(), " ", false);
						grids.UpdateValue(flxComponent, 3, 2, _activeComp.CpCv, "", "sigfig");
						break;
					case 4:
						_activeComp.LEL.ValidateUnitValue(flxComponent[4, 2].ToString(), flxComponent[4, 1].ToString(), false);
						grids.UpdateValue(flxComponent, 4, 2, _activeComp.LEL, flxComponent[4, 1].ToString(), "sigfig");
						break;
					case 5:
						_activeComp.Saturation.ValidateUnitValue(flxComponent[5, 2].ToString(), flxComponent[5, 1].ToString(), false);
						grids.UpdateValue(flxComponent, 5, 2, _activeComp.Saturation, flxComponent[5, 1].ToString(), "sigfig");
						break;
					case 7:
						_activeComp.PC.ValidateUnitValue(flxComponent[7, 2].ToString(), flxComponent[7, 1].ToString(), true);
						grids.UpdateValue(flxComponent, 7, 2, _activeComp.PC, flxComponent[7, 1].ToString(), "sigfig");
						break;
					case 8:
						_activeComp.TC.ValidateUnitValue(flxComponent[8, 2].ToString(), flxComponent[8, 1].ToString(), true);
						grids.UpdateValue(flxComponent, 8, 2, _activeComp.TC, flxComponent[8, 1].ToString(), "sigfig");
						break;
					case 10:
						_activeComp.RefPropFile.ValidateString(flxComponent[10, 2].ToString(), true);
						grids.UpdateString(flxComponent, 10, 2, _activeComp.RefPropFile);
						break;
					case 11:
						_activeComp.SteamRatio.ValidateUnitValue(flxComponent[11, 2].ToString(), flxComponent[11, 1].ToString(), true);
						grids.UpdateValue(flxComponent, 11, 2, _activeComp.SteamRatio, flxComponent[11, 1].ToString(), "sigfig");
						break;
				}
				
			}
			else if (e.Col == 1)
			{
				switch (e.Row)
				{
					case 1:
						flxComponent[1, 2] = _activeComp.MoleWt.GetValueWithFormat ("", "sigfig");
						break;
					case 2:
						flxComponent[2, 2] = _activeComp.LHV.GetValueWithFormat (flxComponent[2, 1].ToString(), "sigfig");
						break;
					case 3:
						flxComponent[3, 2] = _activeComp.CpCv.GetValueWithFormat ("".ToString(), "sigfig");
						break;
					case 4:
						flxComponent[4, 2] = _activeComp.LEL.GetValueWithFormat (flxComponent[4, 1].ToString(), "sigfig");
						break;
					case 5:
						flxComponent[5, 2] = _activeComp.Saturation.GetValueWithFormat (flxComponent[5, 1].ToString(), "sigfig");
						break;
					case 7:
						flxComponent[7, 2] = _activeComp.PC.GetValueWithFormat (flxComponent[7, 1].ToString(), "sigfig");
						break;
					case 8:
						flxComponent[8, 2] = _activeComp.TC.GetValueWithFormat (flxComponent[8, 1].ToString(), "sigfig");
						break;
					case 10:
						flxComponent[10, 1] = "";
						break;
					case 11:
						flxComponent[11, 1] = "";
						break;
                }
				
			}
		}


		private void flxStructure_BeforeSelChange(object sender, RangeEventArgs e)
		{
			CellRange c = e.NewRange;

			if (c.ContainsCol(0))
			{
				e.Cancel = true;
			}
			// Only header row 0 and the atom-name column are blocked here, because this grid has
			// no section headers further down.
			if (e.NewRange.r1 == 0)
			{
				e.Cancel = true;
			}
		}

		private void flxStructure_StartEdit(object sender, RowColEventArgs e)
		{
			if (e.Col == 1 && !_inedit)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// A count of 0 removes the atom from the component; any other count adds it or updates it.
		/// Text that is not an integer is discarded and the stored count is redisplayed.
		/// </summary>
		private void flxStructure_AfterEdit(object sender, RowColEventArgs e)
		{
			fswFlaresim.LastFocus = flxStructure;
			
			if (e.Col == 1)
			{
				int number;
				// An empty cell gives an empty string, which fails TryParse. Any text that is not
				// an integer takes the same path.
				if (!int.TryParse(Convert.ToString(flxStructure[e.Row, 1]), out number))
				{
					UpdateData();
					return;
				}
				if (number == 0)
				{
					_activeComp.RemoveAtom(flxStructure[e.Row, 0].ToString());
				}
				else
				{
					fswComponent.Atom atom = _activeComp.GetAtom(flxStructure[e.Row, 0].ToString());
					// An atom with no entry on the component yet is created with AddAtom before
					// its count is set.
					if (atom == null)
					{
						atom = _activeComp.AddAtom(flxStructure[e.Row, 0].ToString());
						atom.Number = number;
					}
					else
					{
						atom.Number = number;
					}
				}
				// Redraws the grid from the component, so the cell shows the count that is now
				// stored.
				UpdateData();
			}
		}

		private void flxEnthalpies_BeforeSelChange(object sender, RangeEventArgs e)
		{
			CellRange c = e.NewRange;

			if (c.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0)
			{
				e.Cancel = true;
			}
		}

		private void flxEnthalpies_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Rows 1-2 are the temperature range and rows 3-8 are the six coefficients, so their
			// unit lists are temperature and mass energy respectively.
			if (e.Col == 1)
			{
				switch (e.Row)
				{
					case 1:
					case 2:
						flxEnthalpies.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
						flxEnthalpies.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
						break;
					default:
						e.Cancel = true;
						flxEnthalpies.Cols[1].ComboList = "";
						break;
				}
			}
			
		}

		private void flxEnthalpies_StartEdit(object sender, RowColEventArgs e)
		{
			if (e.Col == 2 && !_inedit)
			{
				e.Cancel = true;
			}
		}

		private void flxEnthalpies_AfterEdit(object sender, RowColEventArgs e)
		{
			fswFlaresim.LastFocus = flxEnthalpies;
			
			if (e.Col == 2)
			{
				// Row r maps to GetEnthalpy(r - 1). For example, row 3 (coefficient A) is index 2.
				// The value is checked in the row's unit and then redisplayed.
				switch (e.Row)
				{
					case 1:
						_activeComp.GetEnthalpy(0).ValidateUnitValue(flxEnthalpies[1, 2].ToString(), flxEnthalpies[1, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 1, 2, _activeComp.GetEnthalpy(0), flxEnthalpies[1, 1].ToString(), "sigfig");
						break;
					case 2:
						_activeComp.GetEnthalpy(1).ValidateUnitValue(flxEnthalpies[2, 2].ToString(), flxEnthalpies[2, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 2, 2, _activeComp.GetEnthalpy(1), flxEnthalpies[2, 1].ToString(), "sigfig");
						break;
					case 3:
						_activeComp.GetEnthalpy(2).ValidateUnitValue(flxEnthalpies[3, 2].ToString(), flxEnthalpies[3, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 3, 2, _activeComp.GetEnthalpy(2), flxEnthalpies[3, 1].ToString(), "sigfig");
						break;
					case 4:
						_activeComp.GetEnthalpy(3).ValidateUnitValue(flxEnthalpies[4, 2].ToString(), flxEnthalpies[4, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 4, 2, _activeComp.GetEnthalpy(3), flxEnthalpies[4, 1].ToString(), "sigfig");
						break;
					case 5:
						_activeComp.GetEnthalpy(4).ValidateUnitValue(flxEnthalpies[5, 2].ToString(), flxEnthalpies[5, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 5, 2, _activeComp.GetEnthalpy(4), flxEnthalpies[5, 1].ToString(), "sigfig");
						break;
					case 6:
						_activeComp.GetEnthalpy(5).ValidateUnitValue(flxEnthalpies[6, 2].ToString(), flxEnthalpies[6, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 6, 2, _activeComp.GetEnthalpy(5), flxEnthalpies[6, 1].ToString(), "sigfig");
						break;
					case 7:
						_activeComp.GetEnthalpy(6).ValidateUnitValue(flxEnthalpies[7, 2].ToString(), flxEnthalpies[7, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 7, 2, _activeComp.GetEnthalpy(6), flxEnthalpies[7, 1].ToString(), "sigfig");
						break;
					case 8:
						_activeComp.GetEnthalpy(7).ValidateUnitValue(flxEnthalpies[8, 2].ToString(), flxEnthalpies[8, 1].ToString(), false);
						grids.UpdateValue(flxEnthalpies, 8, 2, _activeComp.GetEnthalpy(7), flxEnthalpies[8, 1].ToString(), "sigfig");
						break;
				}
				
			}
			else if (e.Col == 1)
			{
				// After a unit change, the stored enthalpy value is rewritten in the newly chosen
				// unit. The stored number itself is not changed.
				switch (e.Row)
				{
					case 1:
						grids.UpdateValue(flxEnthalpies, 1, 2, _activeComp.GetEnthalpy(0), flxEnthalpies[1, 1].ToString(), "sigfig");
						break;
					case 2:
						grids.UpdateValue(flxEnthalpies, 2, 2, _activeComp.GetEnthalpy(1), flxEnthalpies[2, 1].ToString(), "sigfig");
						break;
					case 3:
						grids.UpdateValue(flxEnthalpies, 3, 2, _activeComp.GetEnthalpy(2), flxEnthalpies[3, 1].ToString(), "sigfig");
						break;
					case 4:
						grids.UpdateValue(flxEnthalpies, 4, 2, _activeComp.GetEnthalpy(3), flxEnthalpies[4, 1].ToString(), "sigfig");
						break;
					case 5:
						grids.UpdateValue(flxEnthalpies, 5, 2, _activeComp.GetEnthalpy(4), flxEnthalpies[5, 1].ToString(), "sigfig");
						break;
					case 6:
						grids.UpdateValue(flxEnthalpies, 6, 2, _activeComp.GetEnthalpy(5), flxEnthalpies[6, 1].ToString(), "sigfig");
						break;
					case 7:
						grids.UpdateValue(flxEnthalpies, 7, 2, _activeComp.GetEnthalpy(6), flxEnthalpies[7, 1].ToString(), "sigfig");
						break;
					case 8:
						grids.UpdateValue(flxEnthalpies, 8, 2, _activeComp.GetEnthalpy(7), flxEnthalpies[8, 1].ToString(), "sigfig");
						break;
				}
				
			}
		}

		private void lstComponents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// While a new component is pending, selection changes are ignored so _activeComp keeps
			// pointing at it.
			if (!_newcomp && lstComponents.SelectedItem != null)
			{
				_activeComp = (fswComponent)lstComponents.SelectedItem;
				// Only user-added components that do not start with the "vmg_" prefix may be
				// edited or removed. Built-in and "vmg_" entries are view-only.
				if (!_activeComp.UserAdded || _activeComp.Name.StartsWith("vmg_"))
				{
					btnEdit.Enabled = false;
					btnRemove.Enabled = false;
				}
				else
				{
					btnEdit.Enabled = true;
					btnRemove.Enabled = true;
				}
				UpdateData();
			}
		}

		private void viewComponents_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A pending edit is cancelled before the collection is told the view is closing, so no
			// half-edited component remains.
			if (_inedit)
			{
				btnCancel_Click(sender, null);
			}
			_clist.ViewClose();
		}

		#endregion

		#region Button event handlers

		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			// The dialog is disposed on both branches, but only after its Answer has been read.
			viewQuestion diAskName = new viewQuestion("New Component Name" , "Enter the name of the new component");
			if (diAskName.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				String key = diAskName.Answer;
				diAskName.Dispose();

				// If the name fails the check with "()" and 150, the method returns without adding
				// anything.
				if (!generics.ValidateUserInput(key, "()", 150))
				{
					return;
				}
				
				if (key.StartsWith("vmg_"))
				{
					MessageBox.Show("User defined component name should not start with \"vmg_\".", "Invalid Component Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Keys must be unique within the collection. The new component is given the
				// entered text as both key and name.
				if (_clist.GetComponent(key) == null)
				{
					_activeComp = new fswComponent(_clist, key, key, true, false);

					_newcomp = true;
					// The component is added only to the list box. It reaches the collection in
					// btnAccept_Click through AddUserComp.
					int index = lstComponents.Items.Add(_activeComp);
					if (index >= 0)
					{
						lstComponents.SelectedIndex = index;
					}
					StartEdit();
					UpdateData();
				}
				else
				{
					MessageBox.Show("A component with this key name already exists", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				diAskName.Dispose();
			}
		}

		/// <summary>
		/// Cancels any pending edit first, so the FormClosing handler then finds _inedit false and
		/// does not cancel again.
		/// </summary>
		private void btnClose_Clist(object sender, System.EventArgs e)
		{
			if (_inedit)
			{
				btnCancel_Click(sender, null);
			}

			this.Close();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Works on a copy of the selected component. Edits change only the copy until Accept
			// passes it to UpdateUserComp, and Cancel drops it by reselecting the list item.
			fswComponent temp = new fswComponent(_clist, _activeComp.Key, _activeComp.Name, true, false);
			temp.Copy(_activeComp);
			_activeComp = temp;

			StartEdit();
			UpdateData();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			int index = lstComponents.SelectedIndex;

			_clist.RemoveUserComp(_activeComp);
			lstComponents.Items.Remove(_activeComp);

			// Selects the item above the removed one. Removing item 0 gives index -1, which leaves
			// the list with no selection.
			lstComponents.SelectedIndex = index - 1;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// EndEdit runs first so _inedit is false before any grid refresh.
			EndEdit();
			if (_newcomp)
			{
				int index = lstComponents.SelectedIndex;

				// _newcomp is cleared before the selection changes. Otherwise the selection
				// handler would ignore the change and _activeComp would keep the discarded
				// component.
				_newcomp = false;
				lstComponents.Items.Remove(_activeComp);
				lstComponents.SelectedIndex = index - 1;
			}
			else
			{
				// Reloads the list item into _activeComp, throwing away the copy made by
				// btnEdit_Click. The e argument is unused here, so the null passed on close does
				// no harm.
				lstComponents_SelectedIndexChanged(sender, e);
			}
		}

		private void btnAccept_Click(object sender, System.EventArgs e)
		{		
			// If the component is incomplete, the form stays in edit mode so the user can finish
			// the data.
			if (!_activeComp.IsReady())
			{
				MessageBox.Show("Component data is incomplete", "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// EndEdit enables Edit and Remove for any component. The selection handler's
			// user-added check applies again on the next selection.
			EndEdit();
			if (_newcomp)
			{
				_clist.AddUserComp(_activeComp);
				_newcomp = false;
			}
			else
			{
				_clist.UpdateUserComp(_activeComp);
			}

			// Refreshing with _inedit now false puts the fixed-input colouring back on the visible
			// grid.
			UpdateData();
		}
		#endregion

		#region General methods

		/// <summary>
		/// Rebuilds the list from the collection, which also reselects the first component.
		/// </summary>
		public void UpdateReferences()
		{
			UpdateComplist();
		}

		public void UpdateData()
		{
			// Only the visible tab's grid is refreshed. Switching tabs calls this method again, so
			// hidden grids are filled when they are shown.
			string section = tcCompData.TabPages[tcCompData.SelectedIndex].Name;
			if (section == "tcpProperties")
			{
				hlpFile.SetHelpKeyword(this, "1231");
				UpdateData_Component();
			}
			else if (section == "tcpStructure")
			{
				hlpFile.SetHelpKeyword(this, "1232");
				UpdateData_Combustion();
			}
			else if (section == "tcpEnthalpies")
			{
				hlpFile.SetHelpKeyword(this, "1233");
				UpdateData_Enthalpy();
			}
		}

		/// <summary>
		/// Selecting index 0 at the end needs at least one item in the list. It fires the selection
		/// handler, which loads that component.
		/// </summary>
		private void UpdateComplist()
		{
			lstComponents.Items.Clear();
			lstComponents.DisplayMember = "Name";

			foreach (fswComponent comps in _clist)
			{
				lstComponents.Items.Add(comps);
			}
			lstComponents.SelectedIndex = 0;
		}

		private void UpdateData_Component()
		{
			// Unit symbols go into column 1 first, because each value below is formatted in the
			// unit read back from that cell. Rows 1 and 3 get a blank placeholder since they have
			// no unit.
			unitmanagermain um = fswFlaresim.UnitMgr;

			flxComponent[1, 1] = " ";
			flxComponent[2, 1] = um.MassEnergy.InterfaceUnit.Symbol;
			flxComponent[3, 1] = " ";
			flxComponent[4, 1] = um.Percent.InterfaceUnit.Symbol;
			flxComponent[5, 1] = um.Percent.InterfaceUnit.Symbol;
			flxComponent[7, 1] = um.Pressure.InterfaceUnit.Symbol;
			flxComponent[8, 1] = um.Temperature.InterfaceUnit.Symbol;
			flxComponent[10, 1] = "";
			flxComponent[11, 1] = "";

			grids.UpdateValue(flxComponent, 1, 2, _activeComp.MoleWt, "", "sigfig");
			grids.UpdateValue(flxComponent, 2, 2, _activeComp.LHV, flxComponent[2, 1].ToString(), "sigfig");
			grids.UpdateValue(flxComponent, 3, 2, _activeComp.CpCv, "", "sigfig");
			grids.UpdateValue(flxComponent, 4, 2, _activeComp.LEL, flxComponent[4, 1].ToString(), "sigfig");
			grids.UpdateValue(flxComponent, 5, 2, _activeComp.Saturation, flxComponent[5, 1].ToString(), "sigfig");
			grids.UpdateValue(flxComponent, 7, 2, _activeComp.PC, flxComponent[7, 1].ToString(), "sigfig");
			grids.UpdateValue(flxComponent, 8, 2, _activeComp.TC, flxComponent[8, 1].ToString(), "sigfig");
			grids.UpdateString(flxComponent, 10, 2, _activeComp.RefPropFile);
			grids.UpdateValue(flxComponent, 11, 2, _activeComp.SteamRatio, flxComponent[11, 1].ToString(), "sigfig");

			// The fixed-input colour marks value cells as read-only outside edit mode. In edit
			// mode the colours are left as the value updates set them.
			if (!_inedit)
			{
				grids.SetStatusColour(flxComponent, 1, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 2, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 3, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 4, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 5, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 7, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 8, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 10, 2, globals.StatusEnum.dnsFixInput);
				grids.SetStatusColour(flxComponent, 11, 2, globals.StatusEnum.dnsFixInput);
			}
		}

		private void UpdateData_Combustion()
		{
			int i = 0;

			// Components with the "vmg_" marker get their atom list from thermoVMG, using the name
			// with its first four characters removed. Those rows are always shown as specified,
			// even in edit mode.
			if (_activeComp.Name.Contains("vmg_"))
			{
				string s = _activeComp.Name;
				s = s.Substring(4, s.Length - 4);

				List<string> vmgAtomName = new List<string>();
				List<int> vmgAtomCount = new List<int>();
				thermoVMG.GetComponentAtomList(s, vmgAtomName, vmgAtomCount);

				// Fills rows 1 to BottomRow. Rows beyond the returned list are blanked. For
				// example, 3 atoms and BottomRow 8 fill rows 1-3 and clear rows 4-8.
				for (int x = flxStructure.BottomRow, j=1; j <= x; j++)
				{
					if (j <= vmgAtomName.Count)
					{
						flxStructure[j, 0] = vmgAtomName[j - 1];
						flxStructure[j, 1] = generics.ExtendedFormatInt(vmgAtomCount[j - 1]);
					}
					else
					{
						flxStructure[j, 0] = "";
						flxStructure[j, 1] = "";
					}
					grids.SetStatusColour(flxStructure, j, 1, globals.StatusEnum.dnsSpecified);
				}
			}
			else
			{
				foreach (fswComponents.CombustionAtom atom in _clist.GetCombustionAtomList())
				{
					// Atoms whose names start with "X" are skipped. The others fill consecutive
					// rows starting at 1, with 0 shown for atoms the component does not contain.
					if (!atom.Name.StartsWith("X"))
					{
						i++;
						fswComponent.Atom comp = _activeComp.GetAtom(atom.Name);
						flxStructure[i, 0] = atom.Name;
						if (comp == null)
						{
							flxStructure[i, 1] = generics.ExtendedFormatInt(0);
						}
						else
						{
							flxStructure[i, 1] = generics.ExtendedFormatInt((int)comp.Number);
						}
						grids.SetStatusColour(flxStructure, i, 1, globals.StatusEnum.dnsSpecified);
					}
				}
			}

			if (!_inedit)
			{
				// Colours one row per atom in the full list, which is the same count used to size
				// the grid in Components_Load.
				for (int r = 1; r <= _clist.GetCombustionAtomList().Count(); r++)
				{
					grids.SetStatusColour(flxStructure, r, 1, globals.StatusEnum.dnsFixInput);
				}
			}
		}

		private void UpdateData_Enthalpy()
		{
			unitmanagermain um = fswFlaresim.UnitMgr;

			// Rows 1-2 take the temperature unit and rows 3-8 the mass-energy unit. The value in
			// row r comes from GetEnthalpy(r - 1).
			flxEnthalpies[1, 1] = um.Temperature.InterfaceUnit.Symbol;
			flxEnthalpies[2, 1] = um.Temperature.InterfaceUnit.Symbol;
			flxEnthalpies[3, 1] = um.MassEnergy.InterfaceUnit.Symbol;
			flxEnthalpies[4, 1] = um.MassEnergy.InterfaceUnit.Symbol;
			flxEnthalpies[5, 1] = um.MassEnergy.InterfaceUnit.Symbol;
			flxEnthalpies[6, 1] = um.MassEnergy.InterfaceUnit.Symbol;
			flxEnthalpies[7, 1] = um.MassEnergy.InterfaceUnit.Symbol;
			flxEnthalpies[8, 1] = um.MassEnergy.InterfaceUnit.Symbol;

			grids.UpdateValue(flxEnthalpies, 1, 2, _activeComp.GetEnthalpy(0), flxEnthalpies[1, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 2, 2, _activeComp.GetEnthalpy(1), flxEnthalpies[2, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 3, 2, _activeComp.GetEnthalpy(2), flxEnthalpies[3, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 4, 2, _activeComp.GetEnthalpy(3), flxEnthalpies[4, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 5, 2, _activeComp.GetEnthalpy(4), flxEnthalpies[5, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 6, 2, _activeComp.GetEnthalpy(5), flxEnthalpies[6, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 7, 2, _activeComp.GetEnthalpy(6), flxEnthalpies[7, 1].ToString(), "sigfig");
			grids.UpdateValue(flxEnthalpies, 8, 2, _activeComp.GetEnthalpy(7), flxEnthalpies[8, 1].ToString(), "sigfig");

			if (!_inedit)
			{
				for (int r = 1; r <= 8; r++)
				{
					grids.SetStatusColour(flxEnthalpies, r, 2, globals.StatusEnum.dnsFixInput);
				}
			}
		}

		/// <summary>
		/// Enters edit mode. Accept sits where Close was, and the list and its buttons are locked
		/// so _activeComp cannot change until Accept or Cancel.
		/// </summary>
		private void StartEdit()
		{
			_inedit = true;

			btnAccept.Visible = true;
			btnCancel.Visible = true;

			btnClose.Visible = false;
			tbEditMode.Visible = true;
			lstComponents.Enabled = false;

			btnEdit.Enabled = false;
			btnAddNew.Enabled = false;
			btnRemove.Enabled = false;

			// Moves the cursor to the first value cell of the properties grid, ready for typing.
			flxComponent.Select(1, 2);
		}

		/// <summary>
		/// Reverses StartEdit. It does not refresh the grids, so callers follow it with UpdateData
		/// or a reselection.
		/// </summary>
		private void EndEdit()
		{
			_inedit = false;

			btnAccept.Visible = false;
			btnCancel.Visible = false;

			btnClose.Visible = true;
			tbEditMode.Visible = false;
			lstComponents.Enabled = true;

			btnEdit.Enabled = true;
			btnAddNew.Enabled = true;
			btnRemove.Enabled = true;
		}

		/// <summary>
		/// Changing tabs refreshes the newly shown grid and sets its help keyword.
		/// </summary>
		private void tcCompData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateData();
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components from the container are disposed only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form then releases its own window resources.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewComponents));
			this.grpProperties = new System.Windows.Forms.GroupBox();
			this.tcCompData = new System.Windows.Forms.TabControl();
			this.tcpProperties = new System.Windows.Forms.TabPage();
			this.flxComponent = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcpStructure = new System.Windows.Forms.TabPage();
			this.flxStructure = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcpEnthalpies = new System.Windows.Forms.TabPage();
			this.pbxEnthEqn = new System.Windows.Forms.PictureBox();
			this.flxEnthalpies = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.grpComponents = new System.Windows.Forms.GroupBox();
			this.lstComponents = new System.Windows.Forms.ListBox();
			this.btnAddNew = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAccept = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.tbEditMode = new System.Windows.Forms.TextBox();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			this.grpProperties.SuspendLayout();
			this.tcCompData.SuspendLayout();
			this.tcpProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxComponent)).BeginInit();
			this.tcpStructure.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxStructure)).BeginInit();
			this.tcpEnthalpies.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbxEnthEqn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flxEnthalpies)).BeginInit();
			this.grpComponents.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpProperties
			// 
			this.grpProperties.Controls.Add(this.tcCompData);
			this.grpProperties.Location = new System.Drawing.Point(3, 202);
			this.grpProperties.Name = "grpProperties";
			this.grpProperties.Size = new System.Drawing.Size(370, 266);
			this.grpProperties.TabIndex = 0;
			this.grpProperties.TabStop = false;
			this.grpProperties.Text = "Component Properties";
			// 
			// tcCompData
			// 
			this.tcCompData.Controls.Add(this.tcpProperties);
			this.tcCompData.Controls.Add(this.tcpStructure);
			this.tcCompData.Controls.Add(this.tcpEnthalpies);
			this.tcCompData.Location = new System.Drawing.Point(3, 20);
			this.tcCompData.Name = "tcCompData";
			this.tcCompData.SelectedIndex = 0;
			this.tcCompData.Size = new System.Drawing.Size(365, 242);
			this.tcCompData.TabIndex = 2;
			this.tcCompData.SelectedIndexChanged += new System.EventHandler(this.tcCompData_SelectedIndexChanged);
			// 
			// tcpProperties
			// 
			this.tcpProperties.Controls.Add(this.flxComponent);
			this.hlpFile.SetHelpKeyword(this.tcpProperties, "1231");
			this.hlpFile.SetHelpNavigator(this.tcpProperties, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpProperties.Location = new System.Drawing.Point(4, 22);
			this.tcpProperties.Name = "tcpProperties";
			this.tcpProperties.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpProperties, true);
			this.tcpProperties.Size = new System.Drawing.Size(357, 216);
			this.tcpProperties.TabIndex = 0;
			this.tcpProperties.Text = "Properties";
			this.tcpProperties.UseVisualStyleBackColor = true;
			// 
			// flxComponent
			// 
			this.flxComponent.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxComponent.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
			this.flxComponent.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.flxComponent.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxComponent.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxComponent.ColumnInfo = resources.GetString("flxComponent.ColumnInfo");
			this.flxComponent.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
			this.flxComponent.Location = new System.Drawing.Point(3, 5);
			this.flxComponent.MinimumSize = new System.Drawing.Size(352, 158);
			this.flxComponent.Name = "flxComponent";
			this.flxComponent.Rows.Count = 12;
			this.flxComponent.Rows.DefaultSize = 17;
			this.flxComponent.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.flxComponent.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxComponent.Size = new System.Drawing.Size(352, 206);
			this.flxComponent.StyleInfo = resources.GetString("flxComponent.StyleInfo");
			this.flxComponent.TabIndex = 2;
			this.flxComponent.Tree.LineColor = System.Drawing.Color.Black;
			this.flxComponent.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxComponent_BeforeSelChange);
			this.flxComponent.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxComponent_BeforeEdit);
			this.flxComponent.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxComponent_StartEdit);
			this.flxComponent.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxComponent_AfterEdit);
			// 
			// tcpStructure
			// 
			this.tcpStructure.Controls.Add(this.flxStructure);
			this.hlpFile.SetHelpKeyword(this.tcpStructure, "1232");
			this.hlpFile.SetHelpNavigator(this.tcpStructure, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpStructure.Location = new System.Drawing.Point(4, 22);
			this.tcpStructure.Name = "tcpStructure";
			this.tcpStructure.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpStructure, true);
			this.tcpStructure.Size = new System.Drawing.Size(357, 211);
			this.tcpStructure.TabIndex = 1;
			this.tcpStructure.Text = "Structure";
			this.tcpStructure.UseVisualStyleBackColor = true;
			// 
			// flxStructure
			// 
			this.flxStructure.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxStructure.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
			this.flxStructure.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.flxStructure.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxStructure.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxStructure.ColumnInfo = resources.GetString("flxStructure.ColumnInfo");
			this.flxStructure.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
			this.flxStructure.Location = new System.Drawing.Point(2, 4);
			this.flxStructure.Name = "flxStructure";
			this.flxStructure.Rows.Count = 9;
			this.flxStructure.Rows.DefaultSize = 17;
			this.flxStructure.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.flxStructure.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxStructure.Size = new System.Drawing.Size(244, 158);
			this.flxStructure.StyleInfo = resources.GetString("flxStructure.StyleInfo");
			this.flxStructure.TabIndex = 3;
			this.flxStructure.Tree.LineColor = System.Drawing.Color.Black;
			this.flxStructure.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxStructure_BeforeSelChange);
			this.flxStructure.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxStructure_StartEdit);
			this.flxStructure.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxStructure_AfterEdit);
			// 
			// tcpEnthalpies
			// 
			this.tcpEnthalpies.Controls.Add(this.pbxEnthEqn);
			this.tcpEnthalpies.Controls.Add(this.flxEnthalpies);
			this.hlpFile.SetHelpKeyword(this.tcpEnthalpies, "1233");
			this.hlpFile.SetHelpNavigator(this.tcpEnthalpies, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpEnthalpies.Location = new System.Drawing.Point(4, 22);
			this.tcpEnthalpies.Name = "tcpEnthalpies";
			this.tcpEnthalpies.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpEnthalpies, true);
			this.tcpEnthalpies.Size = new System.Drawing.Size(357, 211);
			this.tcpEnthalpies.TabIndex = 2;
			this.tcpEnthalpies.Text = "Enthalpy Coeffs";
			this.tcpEnthalpies.UseVisualStyleBackColor = true;
			// 
			// pbxEnthEqn
			// 
			this.pbxEnthEqn.Image = global::Flaresim.Properties.Resources.EnthalpyEqn;
			this.pbxEnthEqn.InitialImage = null;
			this.pbxEnthEqn.Location = new System.Drawing.Point(2, 168);
			this.pbxEnthEqn.Name = "pbxEnthEqn";
			this.pbxEnthEqn.Size = new System.Drawing.Size(352, 40);
			this.pbxEnthEqn.TabIndex = 4;
			this.pbxEnthEqn.TabStop = false;
			// 
			// flxEnthalpies
			// 
			this.flxEnthalpies.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxEnthalpies.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
			this.flxEnthalpies.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.flxEnthalpies.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxEnthalpies.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxEnthalpies.ColumnInfo = resources.GetString("flxEnthalpies.ColumnInfo");
			this.flxEnthalpies.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
			this.flxEnthalpies.Location = new System.Drawing.Point(2, 4);
			this.flxEnthalpies.MinimumSize = new System.Drawing.Size(352, 158);
			this.flxEnthalpies.Name = "flxEnthalpies";
			this.flxEnthalpies.Rows.Count = 9;
			this.flxEnthalpies.Rows.DefaultSize = 17;
			this.flxEnthalpies.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.flxEnthalpies.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxEnthalpies.Size = new System.Drawing.Size(352, 158);
			this.flxEnthalpies.StyleInfo = resources.GetString("flxEnthalpies.StyleInfo");
			this.flxEnthalpies.TabIndex = 3;
			this.flxEnthalpies.Tree.LineColor = System.Drawing.Color.Black;
			this.flxEnthalpies.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxEnthalpies_BeforeSelChange);
			this.flxEnthalpies.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnthalpies_BeforeEdit);
			this.flxEnthalpies.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnthalpies_StartEdit);
			this.flxEnthalpies.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnthalpies_AfterEdit);
			// 
			// grpComponents
			// 
			this.grpComponents.Controls.Add(this.lstComponents);
			this.grpComponents.Location = new System.Drawing.Point(6, 12);
			this.grpComponents.Name = "grpComponents";
			this.grpComponents.Size = new System.Drawing.Size(199, 184);
			this.grpComponents.TabIndex = 1;
			this.grpComponents.TabStop = false;
			this.grpComponents.Text = "Available Components";
			// 
			// lstComponents
			// 
			this.lstComponents.FormattingEnabled = true;
			this.lstComponents.Location = new System.Drawing.Point(5, 18);
			this.lstComponents.Name = "lstComponents";
			this.lstComponents.Size = new System.Drawing.Size(188, 160);
			this.lstComponents.TabIndex = 0;
			this.lstComponents.SelectedIndexChanged += new System.EventHandler(this.lstComponents_SelectedIndexChanged);
			// 
			// btnAddNew
			// 
			this.btnAddNew.Location = new System.Drawing.Point(212, 21);
			this.btnAddNew.Name = "btnAddNew";
			this.btnAddNew.Size = new System.Drawing.Size(157, 32);
			this.btnAddNew.TabIndex = 2;
			this.btnAddNew.Text = "Add New Component";
			this.btnAddNew.UseVisualStyleBackColor = true;
			this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(212, 59);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(157, 32);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = "Remove Selected Component";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(212, 97);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(157, 32);
			this.btnEdit.TabIndex = 4;
			this.btnEdit.Text = "Edit Selected Component";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(5, 470);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(132, 32);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel Edit";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnAccept
			// 
			this.btnAccept.Location = new System.Drawing.Point(234, 469);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(133, 32);
			this.btnAccept.TabIndex = 6;
			this.btnAccept.Text = "Accept Edit";
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(234, 470);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(133, 32);
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Clist);
			// 
			// tbEditMode
			// 
			this.tbEditMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.tbEditMode.Location = new System.Drawing.Point(212, 173);
			this.tbEditMode.Name = "tbEditMode";
			this.tbEditMode.ReadOnly = true;
			this.tbEditMode.Size = new System.Drawing.Size(157, 20);
			this.tbEditMode.TabIndex = 8;
			this.tbEditMode.Text = "Edit Component";
			this.tbEditMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.tbEditMode.Visible = false;
			// 
			// viewComponents
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 512);
			this.Controls.Add(this.tbEditMode);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAddNew);
			this.Controls.Add(this.grpComponents);
			this.Controls.Add(this.grpProperties);
			this.hlpFile.SetHelpKeyword(this, "1230");
			this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = globals.AppIcon;
			this.MinimumSize = new System.Drawing.Size(392, 547);
			this.Name = "viewComponents";
			this.hlpFile.SetShowHelp(this, true);
			this.Text = "Component Manager";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewComponents_FormClosing);
			this.Load += new System.EventHandler(this.Components_Load);
			this.grpProperties.ResumeLayout(false);
			this.tcCompData.ResumeLayout(false);
			this.tcpProperties.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxComponent)).EndInit();
			this.tcpStructure.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxStructure)).EndInit();
			this.tcpEnthalpies.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbxEnthEqn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flxEnthalpies)).EndInit();
			this.grpComponents.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
