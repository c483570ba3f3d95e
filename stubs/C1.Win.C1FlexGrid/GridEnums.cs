// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): own code on Windows Forms. The enums, event arguments and
// delegates part 002 uses, with the names and values as the code writes them (HighLightEnum.WhenFocus/WhenFocused,
// AllowMergingEnum values combined with |).
using System;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None }

    public enum AllowSortingEnum { None }

    public enum AllowResizingEnum { None, Columns }

    public enum AllowFreezingEnum { None, Columns, Both }

    // RestrictCols/RestrictRows/RestrictAll: cells with equal text merge in rows (and columns) whose AllowMerging is
    // set. Spill: text runs on over empty cells to its right. Custom: no automatic merging.
    [Flags]
    public enum AllowMergingEnum { None = 0, RestrictCols = 1, RestrictRows = 2, RestrictAll = 3, Spill = 4, Custom = 8 }

    // Always shows the selection; the others show it only while the grid has the focus.
    public enum HighLightEnum { Always, WithFocus, WhenFocus, WhenFocused }

    public enum SelectionModeEnum { Cell, CellRange, ListBox }

    public enum BorderDirEnum { Both, Left }

    // General puts numbers on the right and everything else on the left.
    public enum TextAlignEnum { General, LeftCenter, CenterCenter, RightCenter }

    [Flags]
    public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, Simple = 3, Leaf = 4 }

    public enum KeyActionEnum { None, MoveDown }

    public enum DropModeEnum { None, Manual, Automatic }

    public enum FileFormatEnum { TextComma, TextTab, Excel }

    [Flags]
    public enum FileFlags { None = 0, IncludeFixedCells = 1 }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange newRange)
        {
            NewRange = newRange;
        }

        public CellRange NewRange { get; }
        public bool Cancel { get; set; }
    }

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle, Flat }
}

namespace C1.Win.C1FlexGrid.Classic.Util
{
    // Part 002 imports this namespace (DPCurve.cs) but uses nothing from it.
    internal static class NamespaceMarker { }
}
