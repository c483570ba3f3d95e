using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Help > Thermal Dose Limits Info: read-only table of published thermal dose levels, in the
    /// thermal dose units the receptor results use: (q/1000)^(4/3).t with q in W/m2 and t in s.
    /// </summary>
    public partial class viewTDULimits : Form
    {
        // effect, thermal dose (kW/m2)^4/3.s
        private static readonly string[,] _limits = new string[,]
        {
            { "Threshold of pain", "86 - 103" },
            { "First degree burns", "80 - 130" },
            { "Second degree burns", "240 - 730" },
            { "Third degree burns", "870 - 2640" },
            { "Dangerous dose, typical population (UK HSE)", "1000" },
            { "1% lethality (Eisenberg probit)", "960" },
            { "50% lethality (Eisenberg probit)", "2380" },
            { "99% lethality (Eisenberg probit)", "5900" }
        };

        public viewTDULimits()
        {
            InitializeComponent();
        }

        private void viewTDULimits_Load(object sender, EventArgs e)
        {
            int n = _limits.GetLength(0);
            // Row 0 holds the column headings, so table entry i goes to grid row i + 1. The 8
            // entries fill rows 1 to 8 of a 9-row grid.
            flxLimits.Rows.Count = n + 1;
            flxLimits.Cols.Count = 2;
            flxLimits.Cols.Fixed = 0;
            flxLimits.Rows[0].Style = grids.HeaderStyle;
            flxLimits[0, 0] = "Effect";
            flxLimits[0, 1] = "Thermal Dose (kW/m2)4/3.s";
            flxLimits.Cols[1].Width = 170;
            // The effect column takes the grid width less 174 pixels: the 170-pixel dose column
            // plus a 4-pixel margin.
            flxLimits.Cols[0].Width = flxLimits.Width - 174;
            for (int i = 0; i < n; i++)
            {
                flxLimits[i + 1, 0] = _limits[i, 0];
                flxLimits[i + 1, 1] = _limits[i, 1];
            }
        }

        private void flxLimits_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Every edit is cancelled, so the table cannot be changed from the grid.
            e.Cancel = true;
        }

        private void viewTDULimits_FormClosed(object sender, FormClosedEventArgs e)
        {
            fswFlaresim.CloseTDUL();
        }
    }
}
