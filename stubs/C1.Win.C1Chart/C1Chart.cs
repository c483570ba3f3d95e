// Stand-in for ComponentOne C1Chart 2D (C1.Win.C1Chart): own code on Windows Forms. The control draws its model
// (ChartModel.cs) through a ZedGraph 5.2.1 GraphPane, on screen and in SaveImage.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ZedGraph;

namespace C1.Win.C1Chart
{
    public class C1Chart : Control, ISupportInitialize
    {
        public C1Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Reset();
        }

        protected override Size DefaultSize { get { return new Size(400, 300); } }

        public ChartGroups ChartGroups { get; private set; }

        public Area ChartArea { get; private set; }

        public Title Header { get; private set; }

        public Legend Legend { get; private set; }

        // The designer's saved layout; the program fills the chart in code, so it is kept only.
        public string PropBag { get; set; }

        /// <summary>Back to an empty chart: no series, automatic axes, no header or legend.</summary>
        public void Reset()
        {
            ChartGroups = new ChartGroups();
            ChartArea = new Area();
            Header = new Title();
            Legend = new Legend();
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        public void SaveImage(string fileName, ImageFormat format)
        {
            SaveImage(fileName, format, Size);
        }

        /// <summary>
        /// Metafile formats are recorded as a metafile where GDI+ can record one; otherwise (libgdiplus) the picture
        /// is written by Image.Save, which gives the PNG encoding for them.
        /// </summary>
        public void SaveImage(string fileName, ImageFormat format, Size size)
        {
            if ((format.Equals(ImageFormat.Emf) || format.Equals(ImageFormat.Wmf)) && SaveMetafile(fileName, size))
                return;
            // The file is opened through System.IO, so a name takes the same path mapping as the program's other files.
            using (FileStream stream = File.Create(fileName))
                SaveImage(stream, format, size);
        }

        public void SaveImage(Stream stream, ImageFormat format, Size size)
        {
            using (Bitmap bitmap = Render(size))
                bitmap.Save(stream, format);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ClientSize.Width < 10 || ClientSize.Height < 10)
                return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            GraphPane pane = BuildPane(ClientRectangle, BackColor);
            pane.AxisChange(e.Graphics);
            pane.Draw(e.Graphics);
        }

        private Bitmap Render(Size size)
        {
            Bitmap bitmap = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
            // An image has nothing behind it, so a transparent chart is drawn on white.
            Color back = BackColor.A < 255 ? Color.White : BackColor;
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(back);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                GraphPane pane = BuildPane(new Rectangle(Point.Empty, bitmap.Size), back);
                pane.AxisChange(g);
                pane.Draw(g);
            }
            return bitmap;
        }

        private bool SaveMetafile(string fileName, Size size)
        {
            try
            {
                using (Bitmap reference = new Bitmap(1, 1))
                using (Graphics rg = Graphics.FromImage(reference))
                {
                    IntPtr hdc = rg.GetHdc();
                    try
                    {
                        using (Metafile metafile = new Metafile(fileName, hdc, new Rectangle(Point.Empty, size), MetafileFrameUnit.Pixel))
                        using (Graphics g = Graphics.FromImage(metafile))
                        {
                            GraphPane pane = BuildPane(new Rectangle(Point.Empty, size), BackColor.A < 255 ? Color.White : BackColor);
                            pane.AxisChange(g);
                            pane.Draw(g);
                        }
                    }
                    finally
                    {
                        rg.ReleaseHdc(hdc);
                    }
                }
                return new FileInfo(fileName).Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private GraphPane BuildPane(Rectangle bounds, Color back)
        {
            bool inverted = ChartArea.Inverted;
            GraphPane pane = new GraphPane(bounds, Header.Text ?? "", "", "");
            pane.Title.IsVisible = Header.Visible && !string.IsNullOrEmpty(Header.Text);
            pane.Border.IsVisible = false;
            pane.Fill = new Fill(back);
            pane.Chart.Fill = new Fill(back.A < 255 ? Color.Transparent : back);
            pane.Legend.IsVisible = Legend.Visible;
            pane.Legend.Position = LegendPos.Right;
            pane.Legend.Border.IsVisible = false;
            pane.Legend.Fill = new Fill(Color.Transparent);
            pane.BarSettings.Base = inverted ? BarBase.Y : BarBase.X;

            double barMin = double.MaxValue, barMax = double.MinValue, barStep = double.MaxValue;
            for (int g = 0; g < 2; g++)
            {
                ChartGroup group = ChartGroups[g];
                foreach (ChartDataSeries series in group.ChartData.SeriesList.Items)
                {
                    CurveItem curve = AddCurve(pane, group.ChartType, series, inverted);
                    if (g == 1)
                    {
                        curve.IsY2Axis = !inverted;
                        curve.IsX2Axis = inverted;
                    }
                    if (group.ChartType == Chart2DTypeEnum.Bar)
                        BarSpan(series, ref barMin, ref barMax, ref barStep);
                }
            }
            // Group 1 plots against AxisY2. Inverted puts the X axis up the side and the Y axes along the bottom and top.
            bool y2Used = ChartGroups[1].ChartData.SeriesList.Items.Count > 0;
            ApplyAxis(ChartArea.AxisX, inverted ? (ZedGraph.Axis)pane.YAxis : pane.XAxis);
            ApplyAxis(ChartArea.AxisY, inverted ? (ZedGraph.Axis)pane.XAxis : pane.YAxis);
            ZedGraph.Axis y2 = inverted ? (ZedGraph.Axis)pane.X2Axis : pane.Y2Axis;
            y2.IsVisible = y2Used;
            if (y2Used)
                ApplyAxis(ChartArea.AxisY2, y2);
            // Bars stand centred on their X values: the automatic range leaves half a step on each side.
            if (barMin <= barMax)
            {
                ZedGraph.Axis x = inverted ? (ZedGraph.Axis)pane.YAxis : pane.XAxis;
                double half = (barStep == double.MaxValue ? 1 : barStep) / 2;
                if (ChartArea.AxisX.AutoMin)
                    x.Scale.Min = barMin - half;
                if (ChartArea.AxisX.AutoMax)
                    x.Scale.Max = barMax + half;
            }
            return pane;
        }

        private static CurveItem AddCurve(GraphPane pane, Chart2DTypeEnum type, ChartDataSeries series, bool inverted)
        {
            PointPairList points = new PointPairList();
            int n = Math.Min(series.X.Length, series.Y.Length);
            for (int i = 0; i < n; i++)
            {
                double x = series.X[i];
                double y = series.Y[i];
                if (double.IsNaN(x) || double.IsNaN(y))
                    points.Add(PointPair.Missing, PointPair.Missing);
                else if (inverted)
                    points.Add(y, x);
                else
                    points.Add(x, y);
            }
            string label = series.Label ?? "";
            Color color = series.LineStyle.Color;
            if (type == Chart2DTypeEnum.Bar)
            {
                BarItem bar = pane.AddBar(label, points, color);
                ChartFillStyle fill = series.FillStyle;
                if (fill.FillType == FillTypeEnum.Hatch)
                    bar.Bar.Fill = new Fill(new HatchBrush((HatchStyle)fill.HatchStyle, fill.Color2, fill.Color1));
                else
                    bar.Bar.Fill = new Fill(color);
                bar.Bar.Border.Color = fill.FillType == FillTypeEnum.Hatch ? fill.Color2 : color;
                return bar;
            }
            bool symbol = series.SymbolStyle.Shape == SymbolShapeEnum.Sphere;
            LineItem line = pane.AddCurve(label, points, color, symbol ? SymbolType.Circle : SymbolType.None);
            line.Line.Width = Math.Max(series.LineStyle.Thickness, 1);
            line.Line.IsVisible = series.LineStyle.Pattern != LinePatternEnum.None;
            line.Line.IsAntiAlias = true;
            if (symbol)
                line.Symbol.Fill = new Fill(color);
            return line;
        }

        private static void BarSpan(ChartDataSeries series, ref double min, ref double max, ref double step)
        {
            double[] xs = new double[series.X.Length];
            for (int i = 0; i < xs.Length; i++)
                xs[i] = series.X[i];
            Array.Sort(xs);
            for (int i = 0; i < xs.Length; i++)
            {
                if (double.IsNaN(xs[i]))
                    continue;
                min = Math.Min(min, xs[i]);
                max = Math.Max(max, xs[i]);
                if (i > 0 && !double.IsNaN(xs[i - 1]) && xs[i] > xs[i - 1])
                    step = Math.Min(step, xs[i] - xs[i - 1]);
            }
        }

        private static void ApplyAxis(Axis axis, ZedGraph.Axis target)
        {
            target.Title.Text = axis.Text ?? "";
            target.Title.IsVisible = !string.IsNullOrEmpty(axis.Text);
            target.MajorGrid.IsVisible = axis.GridMajor.Visible;
            target.Scale.FontSpec.Angle -= axis.AnnotationRotation;
            target.Scale.MagAuto = false;
            target.Scale.Mag = 0;
            switch (axis.AnnoFormat)
            {
                case FormatEnum.Numeric:
                    target.Scale.Format = "#,##0.########";
                    break;
                case FormatEnum.NumericManual:
                    target.Scale.Format = "0.########";
                    break;
                case FormatEnum.DecimalAutoSignificant:
                    // ZedGraph picks the decimals from the step between labels.
                    target.Scale.FormatAuto = true;
                    break;
                default:
                    target.Scale.Format = "G";
                    break;
            }
            if (!axis.AutoMin)
                target.Scale.Min = axis.Min;
            if (!axis.AutoMax)
                target.Scale.Max = axis.Max;

            if (axis.AnnoMethod == AnnotationMethodEnum.ValueLabels && axis.ValueLabels.Items.Count > 0)
            {
                double last = double.NaN, step = double.MaxValue;
                foreach (double value in axis.ValueLabels.Items.Keys)
                {
                    if (!double.IsNaN(last))
                        step = Math.Min(step, value - last);
                    last = value;
                }
                if (step == double.MaxValue || step <= 0)
                    step = 1;
                target.Scale.MajorStep = step;
                target.Scale.MinorStepAuto = false;
                target.Scale.MinorStep = step;
                target.MinorTic.IsAllTics = false;
                target.ScaleFormatEvent += (p, a, value, index) =>
                {
                    foreach (var label in axis.ValueLabels.Items)
                    {
                        if (Math.Abs(label.Key - value) < step * 1e-6)
                            return label.Value;
                    }
                    return "";
                };
            }
        }
    }
}
