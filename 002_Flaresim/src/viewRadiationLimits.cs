using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Help > Radiation Limits Info: read-only table of the usual design radiation levels for
    /// flares, for comparison with receptor point, grid and sterile area results.
    /// </summary>
    public partial class viewRadiationLimits : Form
    {
        // kW/m2, Btu/(h.ft2), conditions (design flare radiation levels excluding solar radiation)
        private static readonly string[,] _limits = new string[,]
        {
            { "15.77", "5000", "On structures and in areas where operators are not likely to be performing duties and where shelter from radiant heat is available, for example behind equipment." },
            { "9.46", "3000", "At any location to which people have access, for example at grade below the flare or on a service platform of a nearby tower. Exposure must be limited to a few seconds, enough for escape only." },
            { "6.31", "2000", "In areas where emergency actions lasting up to 30 s can be required by personnel without shielding but with appropriate clothing." },
            { "4.73", "1500", "In areas where emergency actions lasting 2 to 3 min can be required by personnel without shielding but with appropriate clothing." },
            { "1.58", "500", "At any location where personnel with appropriate clothing can be continuously exposed." }
        };

        public viewRadiationLimits()
        {
            InitializeComponent();
        }

        private void viewRadiationLimits_Load(object sender, EventArgs e)
        {
            int n = _limits.GetLength(0);
            // The conditions are wrapped over three lines, so every row is made that tall.
            flxLimits.Styles.Normal.WordWrap = true;
            flxLimits.Rows.DefaultSize = 45;
            // One header row plus one row per level, so five levels give six rows.
            flxLimits.Rows.Count = n + 1;
            flxLimits.Cols.Count = 3;
            // With no fixed column, column 0 holds kW/m2 values like any other column, and only
            // row 0 gets the header style.
            flxLimits.Cols.Fixed = 0;
            flxLimits.Rows[0].Style = grids.HeaderStyle;
            flxLimits[0, 0] = "kW/m2";
            flxLimits[0, 1] = "Btu/(h.ft2)";
            flxLimits[0, 2] = "Conditions";
            flxLimits.Cols[0].Width = 60;
            flxLimits.Cols[1].Width = 80;
            // Conditions takes what is left of the grid: 548 - 60 - 80 - 4 = 404 px.
            flxLimits.Cols[2].Width = flxLimits.Width - 144;
            for (int i = 0; i < n; i++)
            {
                // The 3 must match both the column count of _limits and Cols.Count above, so a new
                // column needs all three changed.
                for (int j = 0; j < 3; j++)
                {
                    flxLimits[i + 1, j] = _limits[i, j];
                }
            }
        }

        private void flxLimits_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Edits are cancelled here as well as by AllowEditing = false, so the levels cannot be
            // changed.
            e.Cancel = true;
        }

        private void viewRadiationLimits_FormClosed(object sender, FormClosedEventArgs e)
        {
            fswFlaresim.CloseRL();
        }
    }
}
