/*
 * Shows and edits the welltest method's oil inputs in a five-row grid: row 0 is a merged header,
 * rows 1-4 hold API gravity, SG, standard density and UOPK. Column 0 holds labels, column 1 units
 * and column 2 values. Header and label cells cannot be selected, and the only editable unit is
 * the density unit in row 3. Each value edit is validated by the matching thermo property, and the
 * whole grid is then refreshed through UpdateData.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Win.C1SuperTooltip;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace Flaresim.FlaresimThermo
{
    public partial class viewThermoWelltest : UserControl
    {
        /// <summary>
        /// Welltest method whose properties the grid reads and writes; set once by the constructor.
        /// </summary>
        private thermoWelltest _thermoObj;

        public viewThermoWelltest(thermoWelltest TheThermoObj)
        {
            InitializeComponent();
            this._thermoObj = TheThermoObj;
        }

        private void viewThermoWelltest_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxOptions, 5, false);

            // Merging row 0 lets the header text written to cells 0..2 span the grid width.
            flxOptions.Rows[0].AllowMerging = true;
            CellRange MehtodCell = flxOptions.GetCellRange(0, 0, 0, 2);
            MehtodCell.Data = string.Format("Welltest Method Input Data", _thermoObj.MethodName);
            flxOptions.Rows[0].Style = grids.HeaderStyle;

            flxOptions[1, 0] = "API Gravity 60F";
            flxOptions[2, 0] = "SG 60 F/60 F";
            flxOptions[3, 0] = "Standard Density 60 F";
            flxOptions[4, 0] = "Watson K Factor (UOPK)";

            UpdateData();
        }

        private void flxOptions_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange TestRange = e.NewRange;
            // Cancels any selection that touches the label column or starts on the header row, so
            // those cells never become current and cannot be edited.
            if (TestRange.ContainsCol(0))
            {
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxOptions_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Of the unit cells, only row 3 (density) can change; it gets the density unit choices
            // as a drop-down, and the other unit cells are blocked with their drop-down cleared.
            if (e.Col == 1)
            {
                if (e.Row == 3)
                {
                    flxOptions.Cols[1].ComboList = fswFlaresim.UnitMgr.Density.FlexGridText;
                }
                else
                {
                    e.Cancel = true;
                    flxOptions.Cols[1].ComboList = "";
                }
            }
        }

        private void flxOptions_AfterEdit(object sender, RowColEventArgs e)
        {
            // Records this grid as the last focused control before the edited value is processed.
            fswFlaresim.LastFocus = flxOptions;
            if (e.Col == 1)
            {
                if (e.Row == 3)
                {
                    // A new density unit re-displays the stored density in that unit; the value
                    // itself is not changed.
                    grids.UpdateValue(flxOptions, 3, 2, this._thermoObj.StdDensity, flxOptions[3, 1].ToString(), "sigfig");
                }
            }
            else if (e.Col == 2)
            {
                switch (e.Row)
                {
                    case 1:
                        // Dimensionless inputs are validated with an empty unit string; only
                        // density passes the unit from column 1.
                        _thermoObj.APIGravity.ValidateUnitValue(flxOptions[1, 2].ToString(), "", false); break;
                    case 2:
                        _thermoObj.SG.ValidateUnitValue(flxOptions[2, 2].ToString(), "", false); break;
                    case 3:
                        _thermoObj.StdDensity.ValidateUnitValue(flxOptions[3, 2].ToString(), flxOptions[3, 1].ToString(), false); break;
                    case 4:
                        _thermoObj.UOPK.ValidateUnitValue(flxOptions[4, 2].ToString(), "", false); break;
                }
                // Refreshes all four rows after a value edit, not just the edited one.
                UpdateData();
            }
        }

        public void UpdateData()
        {
            // Unit cells are rewritten each time, and density falls back to the interface unit, so
            // a unit chosen in row 3 lasts only until the next refresh.
            flxOptions[1, 1] = "";
            flxOptions[2, 1] = "";
            flxOptions[3, 1] = fswFlaresim.UnitMgr.Density.InterfaceUnit.Symbol;
            flxOptions[4, 1] = "";

            grids.UpdateValue(flxOptions, 1, 2, this._thermoObj.APIGravity, "", "sigfig");
            grids.UpdateValue(flxOptions, 2, 2, this._thermoObj.SG, "", "sigfig");
            // Density is shown in the unit just written to column 1.
            grids.UpdateValue(flxOptions, 3, 2, this._thermoObj.StdDensity, flxOptions[3,1].ToString(), "sigfig");
            grids.UpdateValue(flxOptions, 4, 2, this._thermoObj.UOPK, "", "sigfig");
        }
    }

}
