// Stand-in for ComponentOne C1Chart3D (C1.Win.C1Chart3D): own code on Windows Forms; the 3D chart's model (group,
// point series or grid, styles, contour, axes, header, legend) as the program sets it. C1Chart3D.cs draws it.
// Line patterns and symbol shapes are the 2D chart's enums (C1.Win.C1Chart), so each simple name is defined once.
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart3D
{
    public enum Chart3DTypeEnum { Point, Contour }

    public enum FormatEnum { Generic, NumericManual }

    // Only the header's place at the top is used.
    public enum CompassEnum { North }

    // The X colour set runs from blue at the lowest zone through green and yellow to red at the highest.
    public enum ColorSetEnum { XColorSet }

    public class Chart3DGroups
    {
        private readonly Chart3DGroup[] _groups = { new Chart3DGroup() };

        public Chart3DGroup this[int index] { get { return _groups[index]; } }

        // Series i of a point chart is drawn in style i.
        public Chart3DStyleCollection ChartStyles { get; } = new Chart3DStyleCollection();

        public Chart3DContourStyles ContourStyles { get; } = new Chart3DContourStyles();
    }

    public class Chart3DGroup
    {
        public Chart3DTypeEnum ChartType { get; set; }

        public Chart3DData ChartData { get; } = new Chart3DData();

        public Chart3DContour Contour { get; } = new Chart3DContour();

        public Chart3DElevation Elevation { get; } = new Chart3DElevation();
    }

    public class Chart3DData
    {
        // The point series drawn by a Point chart.
        public Chart3DDataSetPoint Set { get; set; }

        // The grid drawn by a Contour chart.
        public Chart3DDataSetGrid SetGrid { get; set; }
    }

    public struct Chart3DPoint
    {
        public Chart3DPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    public class Chart3DDataSetPoint
    {
        internal readonly List<Chart3DPoint[]> Series = new List<Chart3DPoint[]>();

        public void AddSeries(Chart3DPoint[] points)
        {
            Series.Add(points);
        }
    }

    /// <summary>Values on a regular grid: value [ix, iy] stands at (x0 + ix * dx, y0 + iy * dy).</summary>
    public class Chart3DDataSetGrid
    {
        public Chart3DDataSetGrid(double x0, double y0, double dx, double dy, double[,] values)
        {
            X0 = x0;
            Y0 = y0;
            DX = dx;
            DY = dy;
            Values = values;
        }

        internal double X0 { get; }
        internal double Y0 { get; }
        internal double DX { get; }
        internal double DY { get; }
        internal double[,] Values { get; }
    }

    public class Chart3DStyleCollection
    {
        internal readonly List<Chart3DStyle> Items = new List<Chart3DStyle>();

        public Chart3DStyle this[int index] { get { return Items[index]; } }

        public Chart3DStyle AddNewStyle()
        {
            Chart3DStyle style = new Chart3DStyle();
            Items.Add(style);
            return style;
        }
    }

    public class Chart3DStyle
    {
        public Chart3DSymbolStyle SymbolStyle { get; } = new Chart3DSymbolStyle();

        public Chart3DLineStyle LineStyle { get; } = new Chart3DLineStyle();
    }

    public class Chart3DSymbolStyle
    {
        public SymbolShapeEnum Shape { get; set; } = SymbolShapeEnum.Sphere;

        public Color Color { get; set; } = Color.Blue;

        // Width of the symbol's outline in pixels; a wider outline draws a bigger mark.
        public int OutlineWidth { get; set; } = 1;
    }

    public class Chart3DLineStyle
    {
        // Solid joins the points of a series in order; None leaves the marks alone.
        public LinePatternEnum Pattern { get; set; } = LinePatternEnum.Solid;
    }

    public class Chart3DContourStyles
    {
        public ColorSetEnum ColorSet { get; set; } = ColorSetEnum.XColorSet;
    }

    public class Chart3DContour
    {
        // Zoned fills the bands between levels with colour; otherwise only the level lines are drawn.
        public bool IsZoned { get; set; }

        // The number of colour bands the value range is cut into.
        public int NumLevels { get; set; } = 10;
    }

    public class Chart3DElevation
    {
        // Draws the grid's mesh lines over a contour.
        public bool IsMeshed { get; set; }
    }

    public class Chart3DArea
    {
        public Chart3DAxis AxisX { get; } = new Chart3DAxis();

        public Chart3DAxis AxisY { get; } = new Chart3DAxis();

        public Chart3DAxis AxisZ { get; } = new Chart3DAxis();
    }

    public class Chart3DAxis
    {
        public string Text { get; set; } = "";

        public double Min { get; set; }

        public double Max { get; set; }

        public bool AutoMin { get; set; } = true;

        public bool AutoMax { get; set; } = true;

        public FormatEnum AnnoFormat { get; set; } = FormatEnum.Generic;
    }

    public class Chart3DTitle
    {
        public string Text { get; set; } = "";

        public bool Visible { get; set; }

        public CompassEnum Compass { get; set; } = CompassEnum.North;

        // (-1, -1) lets the chart place the header itself, centred at the top; that is the only place used.
        public Point Location { get; set; } = new Point(-1, -1);
    }

    public class Chart3DLegend
    {
        public bool Visible { get; set; }
    }
}
