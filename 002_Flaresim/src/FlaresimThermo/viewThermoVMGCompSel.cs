/*
 * Lets the user build an ordered list of components for the composition's thermoVMG object. On
 * load, cbGroup, the searchable picker and lbSelected are filled from _calbeBex. Changing the
 * search text, the group or the search field reruns the search into _ds and rebinds lbPicker. Add,
 * double-click and Enter copy the picked name across, and OK hands lbSelected to
 * ReplaceComponents; Cancel just closes, so any edits are dropped.
 */
using System.Windows.Forms;
using System.Data;

namespace Flaresim.FlaresimThermo
{
    public partial class viewThermoVMGCompSel : Form
    {
        private fswComposition _theComp;
        /// <summary>
        /// Taken from TheComp.ThermoObject by a direct cast, so the constructor throws if that
        /// object is not a thermoVMG.
        /// </summary>
        private thermoVMG _calbeBex;
        private DataSet _ds;
        private DataTable _dt;
        /// <summary>
        /// Starts true so that events raised before Load finishes do not trigger a search. It also
        /// stops tbSearch_TextChanged from running again while it is already rebinding.
        /// </summary>
        private bool working = true;

        public viewThermoVMGCompSel(fswComposition TheComp)
        {
            _theComp = TheComp;
            _calbeBex = (thermoVMG)TheComp.ThermoObject;
            _ds = new DataSet();
            InitializeComponent();
        }

        private void viewThermoVMGCompSel_Load(object sender, System.EventArgs e)
        {
            working = true;
            // Runs while working is true, so the CheckedChanged and group-text changes raised here
            // start no search.
            rbName.Checked = true;
            _calbeBex.GetComponentGroups(cbGroup);
            cbGroup.Text = "All";
            bool GotList = _calbeBex.GetComponentList(_ds);
            _calbeBex.LoadExistingComps(lbSelected);
            // When no list comes back, the picker is unbound rather than left showing stale rows.
            if (GotList)
            {
                _dt = _ds.Tables[0];
                lbPicker.DataSource = _dt;
                lbPicker.DisplayMember = "Name";
            }
            else
            {
                lbPicker.DataSource = null;
            }
            working = false;
        }

        private void tbSearch_TextChanged(object sender, System.EventArgs e)
        {
            if (!working)
            {
                working = true;
                string SearchFld = GetSearchField();
                // The search uses the chosen field (Name, Formula or CASN), the current text and
                // the current group text, and on success the first table of _ds replaces the
                // picker source.
                if (_calbeBex.SearchComponents(_ds, SearchFld, tbSearch.Text, cbGroup.Text))
                {
                    _dt = _ds.Tables[0];
                    lbPicker.DataSource = _dt;
                    lbPicker.DisplayMember = "Name";
                }
                else
                {
                    lbPicker.DataSource = null;
                }
                working = false;
            }
        }

        private string GetSearchField()
        {
            if (rbName.Checked) return  "Name";
            if (rbFormula.Checked) return "Formula";
            if (rbCASN.Checked) return "CASN";
            // Falls back to "Name" when no radio button is checked.
            return "Name";
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            _calbeBex.ReplaceComponents(lbSelected);
            Close();
        }

        private void cbGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The group and radio handlers reuse the text-change search so that the criteria are
            // reapplied straight away.
            if (!working) tbSearch_TextChanged(sender, e);
        }

        private void rbRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!working) tbSearch_TextChanged(sender, e);
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (lbPicker.SelectedItem == null) return;
            // lbPicker is bound to _dt, so each item is a DataRowView, and its Name column is
            // read.
            string CompName = ((DataRowView)lbPicker.SelectedItem).Row.Field<string>("Name");
            foreach (object o in lbSelected.Items)
            {
                // If the name is already listed, nothing is added, which keeps every entry unique.
                if ((string)o == CompName) return;
            }
            lbSelected.Items.Add(CompName);
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            lbSelected.Items.Remove(lbSelected.SelectedItem);
        }

        private void tbSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Pressing Enter in the search box adds whatever row is currently selected in the
            // picker; the text itself is not added.
            if (e.KeyChar == '\r') btnAdd_Click(sender, e);
        }

        private void lbPicker_DoubleClick(object sender, System.EventArgs e)
        {
            btnAdd_Click(sender, e);
        }

        private void btnDown_Click(object sender, System.EventArgs e)
        {
            MoveComp(1);
        }

        private void btnUp_Click(object sender, System.EventArgs e)
        {
            MoveComp(-1);
        }

        private void MoveComp(int Step)
        {
            if (lbSelected.SelectedItem == null || lbSelected.SelectedIndex < 0) return;
            int NewIndex = lbSelected.SelectedIndex + Step;
            // Example: with 3 items and index 2 selected, Step 1 gives 3, which equals Count, so
            // nothing moves. Step -1 gives 1, so the item is removed and reinserted at 1.
            if (NewIndex < 0 || NewIndex >= lbSelected.Items.Count) return;
            object Item = lbSelected.SelectedItem;
            // Remove drops the first equal item, which is the selected one because btnAdd never
            // adds a duplicate name.
            lbSelected.Items.Remove(Item);
            lbSelected.Items.Insert(NewIndex, Item);
            lbSelected.SetSelected(NewIndex, true);
        }
    }
}
