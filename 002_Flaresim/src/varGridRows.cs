using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// The rows of a three-column grid (label, unit, value), each bound to one model value
    /// (dimnumber, intnumber, stringvalue or boolvalue). The rows are filled from the model, and an
    /// edit is written back through the value's own Validate method. Each value is fetched through
    /// its getter every time, because some owners replace the value object (a rate whose basis
    /// changes gets a new dimnumber).
    /// </summary>
    internal class varGridRows
    {
        private class gridRow
        {
            public string Label;
            public Func<fswVar> Var;        // null for a header row
            public bool ReadOnly;
            public Func<bool> Shown;        // null: always shown
        }

        private C1FlexGrid _grid;
        private List<gridRow> _rows = new List<gridRow>();

        /// <summary>
        /// The grid's layout and edit events are taken over here. No fixed rows or columns are set,
        /// so grid row i is always _rows[i].
        /// </summary>
        public varGridRows(C1FlexGrid Grid)
        {
            _grid = Grid;
            _grid.Rows.Fixed = 0;
            _grid.Cols.Fixed = 0;
            _grid.Cols.Count = 3;
            // With RestrictCols, only rows whose AllowMerging is set join equal adjacent cells,
            // which lets a header span all three columns.
            _grid.AllowMerging = AllowMergingEnum.RestrictCols;
            _grid.BeforeSelChange += new RangeEventHandler(Grid_BeforeSelChange);
            _grid.BeforeEdit += new RowColEventHandler(Grid_BeforeEdit);
            _grid.AfterEdit += new RowColEventHandler(Grid_AfterEdit);
        }

        public void AddHeader(string Text)
        {
            _rows.Add(new gridRow() { Label = Text });
        }

        public void Add(string Label, Func<fswVar> Var)
        {
            _rows.Add(new gridRow() { Label = Label, Var = Var });
        }

        /// <summary>
        /// A row that is only editable while Shown returns true; otherwise its value cell is blank.
        /// </summary>
        public void Add(string Label, Func<fswVar> Var, Func<bool> Shown)
        {
            _rows.Add(new gridRow() { Label = Label, Var = Var, Shown = Shown });
        }

        /// <summary>
        /// A calculated value: its unit may be changed but its value is not editable.
        /// </summary>
        public void AddResult(string Label, Func<fswVar> Var)
        {
            _rows.Add(new gridRow() { Label = Label, Var = Var, ReadOnly = true });
        }

        /// <summary>
        /// Lays out the labels and header rows; call once the rows have been added.
        /// </summary>
        public void Build()
        {
            // The row count is fixed here, so rows added after Build have no grid row. UpdateData
            // must come after Build.
            _grid.Rows.Count = _rows.Count;
            // Room is left for a vertical scroll bar when the rows do not fit.
            int w = _grid.Width - 4 - ((_rows.Count * _grid.Rows.DefaultSize > _grid.Height) ? 18 : 0);
            _grid.Cols[0].Width = (int)(w * 0.5);
            _grid.Cols[1].Width = (int)(w * 0.2);
            // The last column takes the remainder, so width lost to truncation lands there and the
            // three columns always sum to w.
            _grid.Cols[2].Width = w - _grid.Cols[0].Width - _grid.Cols[1].Width;
            for (int i = 0; i < _rows.Count; i++)
            {
                if (_rows[i].Var == null)
                {
                    _grid.Rows[i].AllowMerging = true;
                    // Every cell of the range gets the label, because merging joins only cells
                    // with equal content.
                    CellRange range = _grid.GetCellRange(i, 0, i, 2);
                    range.Data = _rows[i].Label;
                    _grid.Rows[i].Style = grids.HeaderStyle;
                }
                else
                {
                    _grid[i, 0] = _rows[i].Label;
                }
            }
        }

        public void UpdateData()
        {
            for (int i = 0; i < _rows.Count; i++)
            {
                if (_rows[i].Var != null)
                {
                    // A null unit puts every dimnumber back in its interface unit, discarding any
                    // unit the user picked.
                    UpdateRow(i, null);
                }
            }
        }

        /// <summary>
        /// Shows one row; a dimnumber is shown in Unit, or in its interface unit when Unit is null.
        /// </summary>
        private void UpdateRow(int Row, string Unit)
        {
            gridRow r = _rows[Row];
            fswVar v = r.Var();
            if (v == null || (r.Shown != null && !r.Shown()))
            {
                _grid[Row, 1] = "";
                _grid[Row, 2] = "";
                return;
            }
            if (v is dimnumber)
            {
                dimnumber d = (dimnumber)v;
                _grid[Row, 1] = Unit ?? d.Quantity.InterfaceUnit.Symbol;
                // The unit passed is the text now in column 1, so the value is shown in whichever
                // unit is displayed.
                grids.UpdateValue(_grid, Row, 2, d, _grid[Row, 1].ToString(), "sigfig");
            }
            else
            {
                _grid[Row, 1] = "";
                if (v is intnumber)
                    grids.UpdateInt(_grid, Row, 2, (intnumber)v);
                else if (v is stringvalue)
                    grids.UpdateString(_grid, Row, 2, (stringvalue)v);
                else if (v is boolvalue)
                    grids.UpdateYesNo(_grid, Row, 2, (boolvalue)v);
            }
        }

        private bool IsHeader(int Row)
        {
            // An index outside the list, such as -1 with no selection, counts as a header, so the
            // handlers never index _rows out of range.
            return Row < 0 || Row >= _rows.Count || _rows[Row].Var == null;
        }

        private void Grid_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Labels and headers are never selected.
            if (e.NewRange.ContainsCol(0) || IsHeader(e.NewRange.r1))
                e.Cancel = true;
        }

        private void Grid_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 0 || IsHeader(e.Row))
            {
                e.Cancel = true;
                return;
            }
            gridRow r = _rows[e.Row];
            fswVar v = r.Var();
            // This is the same test UpdateRow uses, so a blanked row can never be edited.
            if (v == null || (r.Shown != null && !r.Shown()))
            {
                e.Cancel = true;
                return;
            }
            // ComboList belongs to the whole column, so it is set again for each row.
            if (e.Col == 1)
            {
                // Only a dimnumber has units to choose; for any other value the unit cell is
                // cancelled.
                if (v is dimnumber)
                    _grid.Cols[1].ComboList = ((dimnumber)v).Quantity.FlexGridText;
                else
                {
                    _grid.Cols[1].ComboList = "";
                    e.Cancel = true;
                }
            }
            else if (e.Col == 2)
            {
                if (r.ReadOnly)
                {
                    // The list is cleared before cancelling, so a list set for an earlier row
                    // cannot carry over to this column.
                    _grid.Cols[2].ComboList = "";
                    e.Cancel = true;
                }
                else if (v is boolvalue)
                    _grid.Cols[2].ComboList = "Yes|No";
                else if (v is stringvalue)
                    _grid.Cols[2].ComboList = ((stringvalue)v).ChoiceText ?? "";
                else
                    _grid.Cols[2].ComboList = "";
            }
        }

        private void Grid_AfterEdit(object sender, RowColEventArgs e)
        {
            if (IsHeader(e.Row))
                return;
            fswFlaresim.LastFocus = _grid;
            fswVar v = _rows[e.Row].Var();
            if (v == null)
                return;
            // A null cell is read as empty text.
            object cell = _grid[e.Row, e.Col];
            string text = (cell == null) ? "" : cell.ToString();
            if (e.Col == 1)
            {
                // A unit change only shows the stored value again in the chosen unit.
                UpdateRow(e.Row, text);
                return;
            }
            if (e.Col != 2)
                return;
            // The value is parsed in the unit shown in column 1, not the interface unit.
            string unit = (_grid[e.Row, 1] == null) ? "" : _grid[e.Row, 1].ToString();
            if (v is dimnumber)
                ((dimnumber)v).ValidateUnitValue(text, unit, true);
            else if (v is intnumber)
                ((intnumber)v).ValidateInt(text, false);
            else if (v is stringvalue)
                ((stringvalue)v).ValidateString(text, false);
            else if (v is boolvalue)
                ((boolvalue)v).ValidateBoolValue(text);
            // A notification may have replaced or hidden other rows, so all rows are shown again;
            // the edited row keeps the unit the user chose.
            UpdateData();
            // If the getter now returns a different object, the chosen unit is not reapplied and
            // the row stays in the interface unit.
            if (v is dimnumber && _rows[e.Row].Var() == v)
                UpdateRow(e.Row, unit);
        }
    }
}
