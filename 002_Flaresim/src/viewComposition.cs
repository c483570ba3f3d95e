/*
 * Shows a fluid composition as a two-column grid of component name and fraction, with a one-row
 * sum grid below it, and lets the user edit fractions, switch between mole and mass basis,
 * normalise, calculate the last fraction, add or remove components, and paste a column of values.
 * Grid row t always maps to composition index t - 1 because row 0 is the header. Edits, pastes,
 * normalise and last-fraction all write to the composition first and then call UpdateData, which
 * redraws everything from the composition. The _inupdate flag stops the basis radio handlers from
 * writing back while UpdateData sets their Checked state.
 */
using System;
using Flaresim.ErrorHandling;
using C1.Win.C1FlexGrid;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;

namespace Flaresim
{
    public partial class viewComposition
    {
        private fswComposition _theComp;
        /// <summary>
        /// True only while UpdateData runs, so rbBasis_CheckedChanged ignores the Checked changes
        /// that UpdateData makes itself.
        /// </summary>
        private bool _inupdate;

		public viewComposition(fswComposition Comp)
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			
			//Add any initialization after the InitializeComponent() call
            _theComp = Comp;
		}

        private void viewComposition_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxComposition, 12, true);
            flxComposition[0, 0] = "Component";
            flxComposition[0, 1] = "Fraction";
            // Leaves only the header row; UpdateData then grows the grid to one row per component.
            flxComposition.Rows.Count = 1;
            flxComposition.Rows[0].Style = grids.HeaderStyle;

            grids.UpdateSize(flxSum, false);
            flxSum[0, 0] = "Sum";
            
            UpdateData();
        }

        /// <summary>
        /// Cancels any selection that touches the name column or the header row, so only fraction
        /// cells in rows 1 and below can be selected and edited.
        /// </summary>
        private void flxComposition_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            C1.Win.C1FlexGrid.CellRange newSel = e.NewRange;
            if (newSel.ContainsCol(0))
            {
                //selection includes col 0, cancel it
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxComposition_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxComposition;
            if (e.Col == 1)
            {
                //if no row:;
                if (e.Row > _theComp.Count) { return; }
                // Only text that passes the input check reaches the fraction. Row e.Row maps to
                // fraction e.Row - 1, so row 1 is the first component. UpdateData runs in either
                // case and redraws the grid from the composition.
                if (generics.ValidateUserInput(flxComposition[e.Row, 1].ToString(), ""))
                {
                    _theComp.GetFraction(e.Row - 1).ValidateUnitValue(flxComposition[e.Row, 1].ToString());
                    flxComposition .Select(e.Row, 1);
                }
                UpdateData();
            }
        }

        private void btnNormalise_Click(object sender, EventArgs e)
        {
            // Skipped for an empty composition.
            if(_theComp.Count > 0){
                _theComp.Normalise(false);
                UpdateData();
                this.flxComposition.Select(1, 1);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            _theComp.SelectComponent(true);
            // The last component sits in grid row Count, at index Count - 1, so this selects its
            // fraction cell.
            this.flxComposition.Select(_theComp.Count, 1);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            _theComp.SelectComponent(false);
        }

        private void btnLastFraction_Click(object sender, EventArgs e)
        {
            // Needs at least two components.
            if(_theComp.Count > 1){
                _theComp.CalcLastFraction();
                UpdateData();
                this.flxComposition.Select(1, 1);
            }
        }

        private void rbBasis_CheckedChanged(object sender, EventArgs e)
        {
            if(_inupdate){return;}
            fswFlaresim.LastFocus = grpCompositionBasis;
            // Compares against the current basis so that only a real change is written. On a
            // switch both radio buttons raise CheckedChanged, and the one being unchecked fails
            // its Checked test.
            if(rbMass.Checked && globals.fswBasis.bMole == _theComp.CompositionBasis){
                _theComp.CompositionBasis = globals.fswBasis.bMass;
            }else if(rbMole.Checked && globals.fswBasis.bMass == _theComp.CompositionBasis){
                _theComp.CompositionBasis = globals.fswBasis.bMole;
            }
        }


		public void UpdateData()
		{
            _inupdate = true;
            rbMole.Checked = _theComp.CompositionBasis == globals.fswBasis.bMole;
            rbMass.Checked = _theComp.CompositionBasis == globals.fswBasis.bMass;
            // One header row plus one row per component. For example, 3 components give 4 rows,
            // with data in rows 1 to 3.
            flxComposition.Rows.Count = _theComp.Count + 1;
            for (int t = 1; t <= _theComp.Count; t++)
            {
                flxComposition[t, 0] = _theComp.GetComponent(t -1).Name;
                grids.UpdateValue(flxComposition, t, 1, _theComp.GetFraction(t -1), "", globals.fComposition);
            }

            grids.UpdateValue(flxSum, 0, 1, _theComp.Sum, "", globals.fComposition);

            // The checkbox stays hidden in both branches. When custom selection exists, its
            // checked state is still copied from the composition.
            if (_theComp.HasCustomCompSelect)
            {
                chkUseCustomCompSelect.Visible = false;
                chkUseCustomCompSelect.Checked = _theComp.UseCustomCompSelect;
            }
            else
            {
                chkUseCustomCompSelect.Visible = false;
            }

            _inupdate = false;
        }


        private void chkUseCustomCompSelect_CheckedChanged(object sender, EventArgs e)
        {
            _theComp.UseCustomCompSelect = chkUseCustomCompSelect.Checked;
        }

        #region mark: copy paste methods

        // special method to handle paste operations in flexgrid
        // for some reason, exception handling is done in a strange way when pasting data
        // so flaresim error handling will not work properly
        // the following code can be used as a template for other events accepting pasted data
        private void flxComposition_KeyPress(object sender, KeyPressEventArgs e)
        {
            // check for paste event
            if (e.KeyChar == 22)  // ^V
            {
                // Exceptions already of the application's type are swallowed here. Any other
                // exception is wrapped in a new fsexFlaresimException.
                try
                {
                    // get data from clipboard
                    DataObject o = (DataObject)Clipboard.GetDataObject();

                    // if data is available, paste into selected rows
                    if (o.GetDataPresent(DataFormats.Text))
                    {
                        // The trailing CR/LF is trimmed so that a final newline does not add an
                        // empty row. The text is then split into one string per row.
                        string[] str = Regex.Split(o.GetData(DataFormats.Text).ToString().TrimEnd("\r\n".ToCharArray()), "\r\n");
                        // str[] is now an array of rows to paste

                        // should only get one column when pasting, so check this
                        if (str.Length > 0)
                        {
                            // Only the first pasted row is checked for tab-separated columns.
                            if (Regex.Split(str[0], "\t").Length != 1) { throw new fsexUserInputException(_theComp, "Expected a single column of data to paste"); }

                            // we can only paste when the selection is for the fraction column
                            int gridCol = this.flxComposition.Selection.c1;
                            if (gridCol == 1)
                            {
                                // Counts the rows from the selection to the end of the grid, then
                                // clips that to the number of pasted lines. For example, a 5-row
                                // grid with the selection at row 2 allows 3 rows; if only 2 lines
                                // were pasted, 2 are used.
                                int rowsToPaste = this.flxComposition.Rows.Count - this.flxComposition.Selection.r1;
                                if (str.Length < rowsToPaste) { rowsToPaste = str.Length; }

                                // clear current results
                                _theComp.ClearResults(true);

                                // loop through flare rows
                                for (int i = 0; i < rowsToPaste; i++)
                                {
                                    // Grid row r1 + i maps to composition index r1 + i - 1.
                                    int gridRow = this.flxComposition.Selection.r1 + i - 1;
                                    string[] cols = Regex.Split(str[i], "\t");
                                    // Sets SpecifiedValue directly rather than through
                                    // ValidateUnitValue as the cell-edit path does.
                                    _theComp.GetFraction(gridRow).SpecifiedValue = generics.ExtendedExtractDbl(cols[0]);
                                }
                            }
                        }
                    }

                    // finished pasting, set the update flag on the composition to recalculate other properties
                    _theComp.CompUpdate(null);
                    UpdateData();
                }
                catch (fsexFlaresimException) { }
                catch (Exception ex)
                {
                    new fsexFlaresimException("Unknown problem during paste", ex);
                }

                // Marks the Ctrl+V keystroke as handled so the grid does not process it further.
                e.Handled = true;
            }
        }

        #endregion

    }

}
