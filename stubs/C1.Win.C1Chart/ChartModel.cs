// Stand-in for ComponentOne C1Chart 2D (C1.Win.C1Chart): own code on Windows Forms; the chart's model (groups,
// series, axes, header, legend) as the program sets it. C1Chart.cs draws it through ZedGraph.
// LinePatternEnum and SymbolShapeEnum live here only; the 3D chart uses these same two enums.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Only two chart types here; the C1Chart enum has more, such as Pie and Area, which this stub
    /// cannot take.
    /// </summary>
    public enum Chart2DTypeEnum { XYPlot, Bar }

    public enum FormatEnum { General, Generic, NumberGeneral, NumericGeneral, Numeric, NumericManual, DecimalAutoSignificant }

    // Values: numbers along the axis; ValueLabels: the texts of Axis.ValueLabels at their values.
    public enum AnnotationMethodEnum { Values, ValueLabels }

    // Only the header's place at the top is used.
    public enum CompassEnum { North }

    /// <summary>
    /// These two enums hold fewer values than C1Chart's, which also has dashed line patterns and
    /// symbol shapes such as Box and Diamond.
    /// </summary>
    public enum LinePatternEnum { Solid, None }

    public enum SymbolShapeEnum { None, Sphere }

    public enum FillTypeEnum { Solid, Hatch }

    public enum HatchStyleEnum { ForwardDiagonal = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal }

    public class ChartGroups
    {
        private readonly ChartGroup[] _groups = { new ChartGroup(), new ChartGroup() };

        // Group 0 plots against AxisY, group 1 against AxisY2.
        public ChartGroup this[int index] { get { return _groups[index]; } }

        public ChartGroup Group0 { get { return _groups[0]; } }
    }

    public class ChartGroup
    {
        public Chart2DTypeEnum ChartType { get; set; }

        public ChartData ChartData { get; } = new ChartData();
    }

    public class ChartData
    {
        public ChartDataSeriesCollection SeriesList { get; } = new ChartDataSeriesCollection();
    }

    public class ChartDataSeriesCollection
    {
        private static readonly Color[] Palette =
            { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta };

        internal readonly List<ChartDataSeries> Items = new List<ChartDataSeries>();

        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries series = new ChartDataSeries();
            series.LineStyle.Color = Palette[Items.Count % Palette.Length];
            Items.Add(series);
            return series;
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void Remove(ChartDataSeries series)
        {
            Items.Remove(series);
        }
    }

    public class ChartDataSeries
    {
        public ChartDataSeries()
        {
            PointData = new PointDataArray(this);
        }

        public ChartDataArray X { get; } = new ChartDataArray();

        public ChartDataArray Y { get; } = new ChartDataArray();

        public PointDataArray PointData { get; }

        public string Label { get; set; } = "";

        public ChartLineStyle LineStyle { get; } = new ChartLineStyle();

        public ChartSymbolStyle SymbolStyle { get; } = new ChartSymbolStyle();

        public ChartFillStyle FillStyle { get; } = new ChartFillStyle();

        // Bounds over the points that hold values; NaN when none does.
        public double MinX { get { return Bound(X, false); } }

        public double MaxX { get { return Bound(X, true); } }

        public double MinY { get { return Bound(Y, false); } }

        public double MaxY { get { return Bound(Y, true); } }

        private double Bound(ChartDataArray values, bool max)
        {
            double result = double.NaN;
            int n = Math.Min(X.Length, Y.Length);
            for (int i = 0; i < n; i++)
            {
                if (double.IsNaN(X[i]) || double.IsNaN(Y[i]))
                    continue;
                double v = values[i];
                if (double.IsNaN(result) || (max ? v > result : v < result))
                    result = v;
            }
            return result;
        }
    }

    /// <summary>
    /// One coordinate of a series. A point not yet given a value holds NaN and is not drawn.
    /// </summary>
    public class ChartDataArray
    {
        private double[] _values = new double[0];

        public double this[int index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        public int Length
        {
            get { return _values.Length; }
            set
            {
                int old = _values.Length;
                Array.Resize(ref _values, value);
                for (int i = old; i < value; i++)
                    _values[i] = double.NaN;
            }
        }
    }

    /// <summary>The points of a series: its length sets the length of X and Y together.</summary>
    public class PointDataArray
    {
        private readonly ChartDataSeries _series;

        internal PointDataArray(ChartDataSeries series)
        {
            _series = series;
        }

        public int Length
        {
            get { return _series.X.Length; }
            set
            {
                _series.X.Length = value;
                _series.Y.Length = value;
            }
        }
    }

    public class ChartLineStyle
    {
        public Color Color { get; set; } = Color.Blue;

        public LinePatternEnum Pattern { get; set; } = LinePatternEnum.Solid;

        public int Thickness { get; set; } = 1;
    }

    public class ChartSymbolStyle
    {
        public SymbolShapeEnum Shape { get; set; } = SymbolShapeEnum.None;
    }

    /// <summary>
    /// The fill of a bar. Solid bars take the series' line colour; a hatch draws Color2 lines over Color1.
    /// </summary>
    public class ChartFillStyle
    {
        public FillTypeEnum FillType { get; set; } = FillTypeEnum.Solid;

        public Color Color1 { get; set; } = Color.Transparent;

        public Color Color2 { get; set; } = Color.Black;

        public HatchStyleEnum HatchStyle { get; set; } = HatchStyleEnum.ForwardDiagonal;
    }

    public class Area
    {
        public Axis AxisX { get; } = new Axis();

        public Axis AxisY { get; } = new Axis();

        public Axis AxisY2 { get; } = new Axis();

        // Swaps the axes: X runs up the side and Y along the bottom (bars run horizontally).
        public bool Inverted { get; set; }
    }

    public class Axis
    {
        public string Text { get; set; } = "";

        public double Min { get; set; }

        public double Max { get; set; }

        public bool AutoMin { get; set; } = true;

        public bool AutoMax { get; set; } = true;

        public FormatEnum AnnoFormat { get; set; } = FormatEnum.General;

        public AnnotationMethodEnum AnnoMethod { get; set; } = AnnotationMethodEnum.Values;

        // Degrees the labels turn clockwise: -90 stands them upright, reading upwards.
        public int AnnotationRotation { get; set; }

        public ChartGridStyle GridMajor { get; } = new ChartGridStyle();

        public ValueLabelsCollection ValueLabels { get; } = new ValueLabelsCollection();
    }

    public class ChartGridStyle
    {
        public bool Visible { get; set; }
    }

    public class ValueLabelsCollection
    {
        internal readonly SortedDictionary<double, string> Items = new SortedDictionary<double, string>();

        public void Add(double value, string text)
        {
            Items[value] = text;
        }
    }

    public class Title
    {
        public string Text { get; set; } = "";

        public bool Visible { get; set; }

        public CompassEnum Compass { get; set; } = CompassEnum.North;

        // (-1, -1) lets the chart place the header itself, centred above the plot; that is the only place used.
        public Point Location { get; set; } = new Point(-1, -1);
    }

    public class Legend
    {
        public bool Visible { get; set; }
    }
}
