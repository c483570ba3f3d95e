using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Read-only table of a grid result: one row per point of axis 1 and one column per point of
    /// axis 2, in interface units. Shown on the isopleth tabs of receptor grids and dispersions when
    /// their display is "Table", and used without a window to save a table for a case study.
    /// </summary>
    public partial class viewResultTable : UserControl
    {
        private string _desc = "";

        public viewResultTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid holding the table; saved to file by grids.SaveGrid.
        /// </summary>
        public C1FlexGrid TheTable
        {
            get { return flxTable; }
        }

        public void NewSize(int Width, int Height)
        {
            this.Size = new System.Drawing.Size(Width, Height);
        }

        public void SetDesc(string Desc)
        {
            _desc = Desc;
        }

        /// <summary>
        /// Fills the table. Row 0 holds the description and unit, row 1 the axis 2 values and
        /// column 0 the axis 1 values; axis points are evenly spaced from Min to Max.
        /// </summary>
        public void UpdateResults(fswGridAxis Axis1, fswGridAxis Axis2, dnumResultArray Results)
        {
            int n1 = Axis1.NumPoints.Value;
            int n2 = Axis2.NumPoints.Value;
            // Results from an earlier calculation may have other dimensions than the axes now.
            if (Results == null || Results.IsEmpty || Results.Dimension1 != n1 || Results.Dimension2 != n2)
            {
                // In that case only the two header rows and the axis 1 column are shown, with no
                // values.
                n1 = 0;
                n2 = 0;
            }
            string lenUnit = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            // An empty result array still supplies its unit, and only a null one leaves the unit
            // blank.
            string resUnit = (Results == null) ? "" : Results.Quantity.InterfaceUnit.Symbol;

            flxTable.Rows.Count = n1 + 2;
            flxTable.Cols.Count = n2 + 1;
            flxTable.Rows.Fixed = 2;
            flxTable.Cols.Fixed = 1;
            // Row 0 repeats Axis2.Title over every value column, so those equal cells merge into
            // one heading beside the description.
            flxTable.Rows[0].AllowMerging = true;
            for (int j = 0; j < flxTable.Cols.Count; j++)
            {
                flxTable.Cols[j].Width = 70;
                flxTable.Cols[j].TextAlign = TextAlignEnum.RightCenter;
            }
            // The loop gave column 0 the value width, so it is widened and left-aligned
            // afterwards.
            flxTable.Cols[0].Width = 130;
            flxTable.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
            flxTable[0, 0] = string.Format("{0} [{1}]", _desc, resUnit);
            flxTable[1, 0] = string.Format("{0} \\ {1} [{2}]", Axis1.Title, Axis2.Title, lenUnit);

            double min1 = Axis1.MinValue.InterfaceValue;
            double min2 = Axis2.MinValue.InterfaceValue;
            // Min 0, Max 100 and five points give a step of 25: 0, 25, 50, 75, 100. With one point
            // the step is 0 and only Min is shown.
            double d1 = (n1 > 1) ? (Axis1.MaxValue.InterfaceValue - min1) / (n1 - 1) : 0.0;
            double d2 = (n2 > 1) ? (Axis2.MaxValue.InterfaceValue - min2) / (n2 - 1) : 0.0;
            for (int j = 0; j < n2; j++)
            {
                flxTable[0, j + 1] = Axis2.Title;
                flxTable[1, j + 1] = generics.SigFig(min2 + d2 * j);
            }
            for (int i = 0; i < n1; i++)
            {
                flxTable[i + 2, 0] = generics.SigFig(min1 + d1 * i);
                for (int j = 0; j < n2; j++)
                {
                    // Result indexes start at 0, while table cells are shifted past the two fixed
                    // rows and the fixed column.
                    grids.UpdateResult(flxTable, i + 2, j + 1, Results, i, j, resUnit, "sigfig");
                }
            }
        }

        public void Export()
        {
            grids.SaveGrid(flxTable);
        }

        private void flxTable_BeforeEdit(object sender, RowColEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
