// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): own code on Windows Forms. Rows, columns, their
// collections, the tree settings and cell ranges. Cell values and cell styles are kept by the rows.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class RowCol
    {
        internal readonly C1FlexGrid Grid;
        private bool _visible = true;
        private CellStyle _style;
        private Type _dataType;
        private bool _allowEditing = true;
        private bool _allowMerging;
        private string _comboList;
        internal TextAlignEnum? Align;

        internal RowCol(C1FlexGrid grid)
        {
            Grid = grid;
        }

        internal int Index { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Grid.LayoutChanged(); }
        }

        public CellStyle Style
        {
            get { return _style; }
            set { _style = value; Touch(); }
        }

        public object UserData { get; set; }

        public Type DataType
        {
            get { return _dataType; }
            set { _dataType = value; Touch(); }
        }

        public TextAlignEnum TextAlign
        {
            get { return Align ?? TextAlignEnum.General; }
            set { Align = value; Touch(); }
        }

        public bool AllowEditing
        {
            get { return _allowEditing; }
            set { _allowEditing = value; Touch(); }
        }

        public bool AllowMerging
        {
            get { return _allowMerging; }
            set { _allowMerging = value; Grid.Invalidate(); }
        }

        // Choices for the cell editor's drop-down, separated by '|'; empty for a text box.
        public string ComboList
        {
            get { return _comboList ?? ""; }
            set { _comboList = value; if (!string.IsNullOrEmpty(value)) Touch(); }
        }

        internal virtual void Touch()
        {
            Grid.Invalidate();
        }
    }

    public class Row : RowCol
    {
        private object[] _data = new object[0];
        private CellStyle[] _styles = new CellStyle[0];
        private Node _node;

        internal Row(C1FlexGrid grid) : base(grid) { }

        public object this[int col]
        {
            get { return Grid[Index, col]; }
            set { Grid[Index, col] = value; }
        }

        public bool IsNode
        {
            get { return _node != null; }
            set
            {
                if (value && _node == null) _node = new Node(this);
                else if (!value) _node = null;
                Grid.Invalidate();
            }
        }

        public Node Node { get { return _node; } }

        internal object GetData(int col)
        {
            return col < _data.Length ? _data[col] : null;
        }

        internal void SetData(int col, object value)
        {
            if (col >= _data.Length) Array.Resize(ref _data, col + 1);
            _data[col] = value;
        }

        internal CellStyle GetStyle(int col)
        {
            return col < _styles.Length ? _styles[col] : null;
        }

        internal void SetStyle(int col, CellStyle style)
        {
            if (col >= _styles.Length) Array.Resize(ref _styles, col + 1);
            _styles[col] = style;
        }

        internal void Truncate(int cols)
        {
            if (_data.Length > cols) Array.Resize(ref _data, cols);
            if (_styles.Length > cols) Array.Resize(ref _styles, cols);
        }
    }

    public class Column : RowCol
    {
        private int _width = -1;

        internal Column(C1FlexGrid grid) : base(grid) { }

        // A column whose width was never set has the collection's DefaultSize.
        public int Width
        {
            get { return _width < 0 ? Grid.Cols.DefaultSize : _width; }
            set { _width = Math.Max(0, value); Grid.LayoutChanged(); }
        }

        internal override void Touch()
        {
            Grid.MarkUsed(Index);
            base.Touch();
        }
    }

    // The tree position of a row whose IsNode is set.
    public class Node
    {
        private readonly Row _row;
        private int _level;

        internal Node(Row row)
        {
            _row = row;
        }

        public int Level
        {
            get { return _level; }
            set { _level = Math.Max(0, value); _row.Grid.Invalidate(); }
        }
    }

    public abstract class RowColCollection<T> where T : RowCol
    {
        internal readonly C1FlexGrid Grid;
        internal readonly List<T> Items = new List<T>();
        private int _fixed, _frozen, _defaultSize;

        internal RowColCollection(C1FlexGrid grid, int count, int fixedCount, int defaultSize)
        {
            Grid = grid;
            _fixed = fixedCount;
            _defaultSize = defaultSize;
            Resize(count);
        }

        public int Count
        {
            get { return Items.Count; }
            set { Resize(value); CountSet(); Grid.LayoutChanged(); }
        }

        // Leading rows (columns) shown as headers: grey, not selectable, not scrolled.
        public int Fixed
        {
            get { return _fixed; }
            set { _fixed = Math.Max(0, value); Grid.LayoutChanged(); }
        }

        // Rows (columns) after the fixed ones that stay in view while the rest scroll.
        public int Frozen
        {
            get { return _frozen; }
            set { _frozen = Math.Max(0, value); Grid.LayoutChanged(); }
        }

        public int DefaultSize
        {
            get { return _defaultSize; }
            set { _defaultSize = Math.Max(0, value); Grid.LayoutChanged(); }
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Items.Count) throw new IndexOutOfRangeException("Index " + index + " is outside the grid (count " + Items.Count + ").");
                return Items[index];
            }
        }

        internal abstract T Create();

        internal virtual void CountSet() { }

        internal virtual void Resize(int count)
        {
            count = Math.Max(0, count);
            while (Items.Count > count) Items.RemoveAt(Items.Count - 1);
            while (Items.Count < count)
            {
                T item = Create();
                item.Index = Items.Count;
                Items.Add(item);
            }
        }
    }

    public class RowCollection : RowColCollection<Row>
    {
        private int _minSize;

        internal RowCollection(C1FlexGrid grid, int count, int fixedCount, int defaultSize) : base(grid, count, fixedCount, defaultSize) { }

        // No row is drawn lower than this.
        public int MinSize
        {
            get { return _minSize; }
            set { _minSize = Math.Max(0, value); Grid.LayoutChanged(); }
        }

        // Appends count empty rows.
        public void Add(int count)
        {
            Count = Count + Math.Max(0, count);
        }

        internal int Height { get { return Math.Max(DefaultSize, MinSize); } }

        internal override Row Create()
        {
            return new Row(Grid);
        }
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid, int count, int fixedCount, int defaultSize) : base(grid, count, fixedCount, defaultSize) { }

        internal override Column Create()
        {
            return new Column(Grid);
        }

        internal override void CountSet()
        {
            Grid.ColumnsKnown();
        }

        internal override void Resize(int count)
        {
            base.Resize(count);
            if (Grid.Rows == null) return;
            foreach (Row r in Grid.Rows.Items) r.Truncate(Items.Count);
        }
    }

    public class GridTree
    {
        private readonly C1FlexGrid _grid;
        private TreeStyleFlags _style = TreeStyleFlags.Simple;
        private int _column = -1;
        private Color _lineColor = Color.DarkGray;

        internal GridTree(C1FlexGrid grid)
        {
            _grid = grid;
        }

        public TreeStyleFlags Style
        {
            get { return _style; }
            set { _style = value; _grid.Invalidate(); }
        }

        // The column that shows the tree; -1 for none.
        public int Column
        {
            get { return _column; }
            set { _column = value; _grid.Invalidate(); }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; _grid.Invalidate(); }
        }
    }

    // A block of cells from (r1, c1) to (r2, c2), as given; TopRow is the lower row number.
    public class CellRange
    {
        private readonly C1FlexGrid _grid;
        /// <summary>
        /// CellRange is a class in this stub, so a CellRange variable can be null. In C1FlexGrid,
        /// CellRange is a struct and is copied by value.
        /// </summary>
        public readonly int r1, c1, r2, c2;

        internal CellRange(C1FlexGrid grid, int row1, int col1, int row2, int col2)
        {
            _grid = grid;
            r1 = row1;
            c1 = col1;
            r2 = row2;
            c2 = col2;
        }

        public int TopRow { get { return Math.Min(r1, r2); } }
        internal int BottomRow { get { return Math.Max(r1, r2); } }
        internal int LeftCol { get { return Math.Min(c1, c2); } }
        internal int RightCol { get { return Math.Max(c1, c2); } }

        public bool ContainsRow(int row)
        {
            return row >= TopRow && row <= BottomRow;
        }

        public bool ContainsCol(int col)
        {
            return col >= LeftCol && col <= RightCol;
        }

        // Reads the first cell; writes every cell of the range.
        public object Data
        {
            get { return _grid.GetDataSafe(r1, c1); }
            set { _grid.SetRangeData(this, value); }
        }

        // Reads the style given to the first cell (null if none); gives every cell of the range the style.
        public CellStyle Style
        {
            get { return _grid.GetCellStyle(r1, c1); }
            set { _grid.SetRangeStyle(this, value); }
        }

        // A new style for the range alone, starting from the values of the first cell's style.
        public CellStyle StyleNew
        {
            get
            {
                CellStyle cs = new CellStyle(_grid.Styles, _grid.GetCellStyle(r1, c1));
                _grid.SetRangeStyle(this, cs);
                return cs;
            }
        }
    }
}
