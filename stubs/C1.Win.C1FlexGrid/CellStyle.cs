// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): own code on Windows Forms. Cell styles: a style holds only
// the values set on it; a cell takes each value from the first style that sets it (cell, row, column, then the
// grid's Normal style). A style can be shared by cells of several grids.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class CellStyle
    {
        internal readonly CellStyleCollection Owner;
        internal Color? Back, Fore;
        internal Font FontValue;
        internal TextAlignEnum? Align;
        internal bool? Wrap;
        internal Type DataTypeValue;

        internal CellStyle(CellStyleCollection owner)
        {
            Owner = owner;
            Border = new CellBorder(this);
        }

        internal CellStyle(CellStyleCollection owner, CellStyle basedOn) : this(owner)
        {
            if (basedOn == null) return;
            Back = basedOn.Back;
            Fore = basedOn.Fore;
            FontValue = basedOn.FontValue;
            Align = basedOn.Align;
            Wrap = basedOn.Wrap;
            DataTypeValue = basedOn.DataTypeValue;
            Border.WidthValue = basedOn.Border.WidthValue;
            Border.Dir = basedOn.Border.Dir;
            Border.ColorValue = basedOn.Border.ColorValue;
        }

        // The style a value not set here is read from.
        internal CellStyle Fallback { get { return Owner == null || Owner.Normal == this ? null : Owner.Normal; } }

        public Color BackColor
        {
            get { return Back ?? (Fallback != null ? Fallback.BackColor : SystemColors.Window); }
            set { Back = value; Changed(); }
        }

        public Color ForeColor
        {
            get { return Fore ?? (Fallback != null ? Fallback.ForeColor : SystemColors.WindowText); }
            set { Fore = value; Changed(); }
        }

        public Font Font
        {
            get
            {
                if (FontValue != null) return FontValue;
                if (Fallback != null) return Fallback.Font;
                return Owner != null && Owner.Grid != null ? Owner.Grid.Font : Control.DefaultFont;
            }
            set { FontValue = value; Changed(); }
        }

        public TextAlignEnum TextAlign
        {
            get { return Align ?? (Fallback != null ? Fallback.TextAlign : TextAlignEnum.General); }
            set { Align = value; Changed(); }
        }

        public bool WordWrap
        {
            get { return Wrap ?? (Fallback != null && Fallback.WordWrap); }
            set { Wrap = value; Changed(); }
        }

        public Type DataType
        {
            get { return DataTypeValue ?? (Fallback != null ? Fallback.DataType : null); }
            set { DataTypeValue = value; Changed(); }
        }

        public CellBorder Border { get; }

        internal void Changed()
        {
            Owner?.Grid?.Invalidate();
        }
    }

    public class CellBorder
    {
        private readonly CellStyle _style;
        internal int? WidthValue;
        internal BorderDirEnum? Dir;
        internal Color? ColorValue;

        internal CellBorder(CellStyle style)
        {
            _style = style;
        }

        public int Width
        {
            get { return WidthValue ?? (_style.Fallback != null ? _style.Fallback.Border.Width : 1); }
            set { WidthValue = value; _style.Changed(); }
        }

        public BorderDirEnum Direction
        {
            get { return Dir ?? (_style.Fallback != null ? _style.Fallback.Border.Direction : BorderDirEnum.Both); }
            set { Dir = value; _style.Changed(); }
        }
    }

    public class CellStyleCollection
    {
        internal readonly C1FlexGrid Grid;

        internal CellStyleCollection(C1FlexGrid grid)
        {
            Grid = grid;
            Normal = new CellStyle(this);
            Normal.Back = SystemColors.Window;
            Normal.Fore = SystemColors.WindowText;
            Normal.Align = TextAlignEnum.General;
            Normal.Wrap = false;
            Normal.Border.WidthValue = 1;
            Normal.Border.Dir = BorderDirEnum.Both;
            Normal.Border.ColorValue = Color.Silver;
            Focus = new CellStyle(this);
            Fixed = new CellStyle(this);
            Fixed.Back = SystemColors.Control;
            Fixed.Fore = SystemColors.ControlText;
            Fixed.Border.ColorValue = SystemColors.ControlDark;
            Highlight = new CellStyle(this);
            Highlight.Back = SystemColors.Highlight;
            Highlight.Fore = SystemColors.HighlightText;
        }

        public CellStyle Normal { get; }

        // The cursor cell while the selection is shown.
        public CellStyle Focus { get; }

        internal CellStyle Fixed { get; }

        internal CellStyle Highlight { get; }

        // The grid looks styles up by object, not by name, so the name is not kept.
        public CellStyle Add(string name)
        {
            return Add(name, null);
        }

        // The new style starts with the values set on basedOn.
        public CellStyle Add(string name, CellStyle basedOn)
        {
            return new CellStyle(this, basedOn);
        }
    }
}
