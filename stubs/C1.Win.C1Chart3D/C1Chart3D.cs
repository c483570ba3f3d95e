// Stand-in for ComponentOne C1Chart3D (C1.Win.C1Chart3D): own code on Windows Forms. Draws plainly with GDI+:
// a point chart as its series projected from an oblique view inside the axis box, a contour chart as the grid seen
// from above with coloured zones and level lines. SaveImage writes the same drawing to a file or stream.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart3D
{
    public class C1Chart3D : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple };

        public C1Chart3D()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Reset();
        }

        protected override Size DefaultSize { get { return new Size(400, 300); } }

        public Chart3DGroups ChartGroups { get; private set; }

        public Chart3DArea ChartArea { get; private set; }

        public Chart3DTitle Header { get; private set; }

        public Chart3DLegend Legend { get; private set; }

        // The designer's saved layout; the program fills the chart in code, so it is kept only.
        public string PropBag { get; set; }

        public void Reset()
        {
            ChartGroups = new Chart3DGroups();
            ChartArea = new Chart3DArea();
            Header = new Chart3DTitle();
            Legend = new Chart3DLegend();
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

        // Metafile formats come out in the PNG encoding that Image.Save gives them.
        public void SaveImage(string fileName, ImageFormat format, Size size)
        {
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
            if (ClientSize.Width >= 40 && ClientSize.Height >= 40)
                Draw(e.Graphics, ClientRectangle);
        }

        private Bitmap Render(Size size)
        {
            Bitmap bitmap = new Bitmap(Math.Max(size.Width, 40), Math.Max(size.Height, 40));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // An image has nothing behind it, so a transparent chart is drawn on white.
                g.Clear(BackColor.A < 255 ? Color.White : BackColor);
                Draw(g, new Rectangle(Point.Empty, bitmap.Size));
            }
            return bitmap;
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold))
            {
                Rectangle area = Rectangle.Inflate(bounds, -6, -6);
                if (Header.Visible && !string.IsNullOrEmpty(Header.Text))
                {
                    int h = (int)Math.Ceiling(g.MeasureString(Header.Text, titleFont, area.Width).Height);
                    using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center })
                        g.DrawString(Header.Text, titleFont, Brushes.Black, new RectangleF(area.X, area.Y, area.Width, h), centre);
                    area = Rectangle.FromLTRB(area.Left, area.Top + h + 4, area.Right, area.Bottom);
                }
                Chart3DGroup group = ChartGroups[0];
                if (group.ChartType == Chart3DTypeEnum.Contour && group.ChartData.SetGrid != null)
                    DrawContour(g, area, font, group);
                else if (group.ChartType == Chart3DTypeEnum.Point && group.ChartData.Set != null)
                    DrawPoints(g, area, font, group.ChartData.Set.Series);
            }
        }

        #region Point chart

        private void DrawPoints(Graphics g, Rectangle area, Font font, List<Chart3DPoint[]> series)
        {
            double[] min = { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] max = { double.MinValue, double.MinValue, double.MinValue };
            foreach (Chart3DPoint[] points in series)
                foreach (Chart3DPoint p in points)
                {
                    double[] v = { p.X, p.Y, p.Z };
                    for (int k = 0; k < 3; k++)
                    {
                        min[k] = Math.Min(min[k], v[k]);
                        max[k] = Math.Max(max[k], v[k]);
                    }
                }
            Chart3DAxis[] axes = { ChartArea.AxisX, ChartArea.AxisY, ChartArea.AxisZ };
            double[][] ticks = new double[3][];
            for (int k = 0; k < 3; k++)
                ticks[k] = AxisRange(axes[k], min[k], max[k], true, out min[k], out max[k]);

            if (Legend.Visible && series.Count > 0)
            {
                int width = 70;
                for (int i = 0; i < series.Count; i++)
                {
                    Chart3DSymbolStyle symbol = Style(i).SymbolStyle;
                    int y = area.Top + 10 + i * 16;
                    using (Brush brush = new SolidBrush(symbol.Color))
                        g.FillEllipse(brush, area.Right - width, y, 8, 8);
                    g.DrawString("Series " + (i + 1), font, Brushes.Black, area.Right - width + 12, y - 3);
                }
                area = Rectangle.FromLTRB(area.Left, area.Top, area.Right - width - 6, area.Bottom);
            }

            // Oblique view: turned 45 degrees about the vertical Z axis and looking down 30 degrees. Each axis spans
            // the unit cube, so equal ranges look equal.
            Projection view = new Projection(min, max);
            RectangleF box = view.Bounds();
            float margin = font.Height * 3.5f;
            float scale = (float)Math.Min((area.Width - 2 * margin) / box.Width, (area.Height - 2 * margin) / box.Height);
            if (scale <= 0)
                return;
            PointF origin = new PointF(area.Left + area.Width / 2f - (box.X + box.Width / 2) * scale,
                area.Top + area.Height / 2f + (box.Y + box.Height / 2) * scale);
            Func<double, double, double, PointF> at = (x, y, z) =>
            {
                PointF s = view.Screen(x, y, z);
                return new PointF(origin.X + s.X * scale, origin.Y - s.Y * scale);
            };

            // The viewer looks from low X and low Y: the back walls stand at high X and high Y, X runs from the front
            // corner to the left, Y to the right, and Z rises at the left corner.
            using (Pen wall = new Pen(Color.LightGray))
            {
                g.DrawLine(wall, at(max[0], min[1], min[2]), at(max[0], max[1], min[2]));
                g.DrawLine(wall, at(min[0], max[1], min[2]), at(max[0], max[1], min[2]));
                g.DrawLine(wall, at(max[0], max[1], min[2]), at(max[0], max[1], max[2]));
                g.DrawLine(wall, at(max[0], min[1], max[2]), at(max[0], max[1], max[2]));
                g.DrawLine(wall, at(min[0], max[1], max[2]), at(max[0], max[1], max[2]));
                g.DrawLine(wall, at(min[0], max[1], min[2]), at(min[0], max[1], max[2]));
            }
            DrawAxis3D(g, font, axes[0], ticks[0], t => at(t, min[1], min[2]), at(min[0], min[1], min[2]), at(max[0], min[1], min[2]), new SizeF(0, 1));
            DrawAxis3D(g, font, axes[1], ticks[1], t => at(min[0], t, min[2]), at(min[0], min[1], min[2]), at(min[0], max[1], min[2]), new SizeF(0, 1));
            DrawAxis3D(g, font, axes[2], ticks[2], t => at(max[0], min[1], t), at(max[0], min[1], min[2]), at(max[0], min[1], max[2]), new SizeF(-1, 0));

            // Far points first, so nearer marks cover them.
            List<Tuple<double, int, Chart3DPoint>> marks = new List<Tuple<double, int, Chart3DPoint>>();
            for (int i = 0; i < series.Count; i++)
            {
                Chart3DStyle style = Style(i);
                Chart3DPoint[] points = series[i];
                if (style.LineStyle.Pattern == LinePatternEnum.Solid && points.Length > 1)
                {
                    using (Pen pen = new Pen(style.SymbolStyle.Color))
                        for (int j = 1; j < points.Length; j++)
                            if (Inside(points[j - 1], min, max) && Inside(points[j], min, max))
                                g.DrawLine(pen, at(points[j - 1].X, points[j - 1].Y, points[j - 1].Z), at(points[j].X, points[j].Y, points[j].Z));
                }
                if (style.SymbolStyle.Shape != SymbolShapeEnum.None)
                    foreach (Chart3DPoint p in points)
                        if (Inside(p, min, max))
                            marks.Add(Tuple.Create(view.Depth(p.X, p.Y), i, p));
            }
            marks.Sort((a, b) => b.Item1.CompareTo(a.Item1));
            foreach (Tuple<double, int, Chart3DPoint> mark in marks)
            {
                Chart3DSymbolStyle symbol = Style(mark.Item2).SymbolStyle;
                PointF c = at(mark.Item3.X, mark.Item3.Y, mark.Item3.Z);
                float r = 2.5f + symbol.OutlineWidth / 2f;
                using (Brush brush = new SolidBrush(symbol.Color))
                    g.FillEllipse(brush, c.X - r, c.Y - r, 2 * r, 2 * r);
            }
        }

        private Chart3DStyle Style(int series)
        {
            List<Chart3DStyle> styles = ChartGroups.ChartStyles.Items;
            if (series < styles.Count)
                return styles[series];
            Chart3DStyle style = new Chart3DStyle();
            style.SymbolStyle.Color = Palette[series % Palette.Length];
            return style;
        }

        private static bool Inside(Chart3DPoint p, double[] min, double[] max)
        {
            return p.X >= min[0] && p.X <= max[0] && p.Y >= min[1] && p.Y <= max[1] && p.Z >= min[2] && p.Z <= max[2];
        }

        private static void DrawAxis3D(Graphics g, Font font, Chart3DAxis axis, double[] ticks, Func<double, PointF> at,
            PointF from, PointF to, SizeF outward)
        {
            g.DrawLine(Pens.Black, from, to);
            float tick = 4;
            float right = 0;
            foreach (double t in ticks)
            {
                PointF p = at(t);
                g.DrawLine(Pens.Black, p, new PointF(p.X + outward.Width * tick, p.Y + outward.Height * tick));
                string text = Format(axis.AnnoFormat, t);
                SizeF size = g.MeasureString(text, font);
                PointF place = outward.Width < 0
                    ? new PointF(p.X - tick - size.Width, p.Y - size.Height / 2)
                    : new PointF(p.X - size.Width / 2, p.Y + tick);
                g.DrawString(text, font, Brushes.Black, place);
                right = Math.Max(right, size.Width);
            }
            if (string.IsNullOrEmpty(axis.Text))
                return;
            PointF mid = new PointF((from.X + to.X) / 2, (from.Y + to.Y) / 2);
            SizeF title = g.MeasureString(axis.Text, font);
            PointF titleAt = outward.Width < 0
                ? new PointF(mid.X - tick - right - 4 - title.Width, mid.Y - title.Height / 2)
                : new PointF(mid.X - title.Width / 2, mid.Y + tick + font.Height + 2);
            g.DrawString(axis.Text, font, Brushes.Black, titleAt);
        }

        private class Projection
        {
            private const double Turn = Math.PI / 4, Tilt = Math.PI / 6;
            private readonly double[] _min, _max;

            public Projection(double[] min, double[] max)
            {
                _min = min;
                _max = max;
            }

            private double Unit(double v, int k)
            {
                return _max[k] > _min[k] ? (v - _min[k]) / (_max[k] - _min[k]) - 0.5 : 0;
            }

            // Larger is further from the viewer, who looks from low X and low Y.
            public double Depth(double x, double y)
            {
                return Unit(x, 0) * Math.Cos(Turn) + Unit(y, 1) * Math.Sin(Turn);
            }

            public PointF Screen(double x, double y, double z)
            {
                double u = Unit(x, 0), v = Unit(y, 1), w = Unit(z, 2);
                double across = -u * Math.Sin(Turn) + v * Math.Cos(Turn);
                double depth = u * Math.Cos(Turn) + v * Math.Sin(Turn);
                return new PointF((float)across, (float)(w * Math.Cos(Tilt) + depth * Math.Sin(Tilt)));
            }

            public RectangleF Bounds()
            {
                float left = float.MaxValue, right = float.MinValue, bottom = float.MaxValue, top = float.MinValue;
                for (int c = 0; c < 8; c++)
                {
                    PointF p = Screen((c & 1) == 0 ? _min[0] : _max[0], (c & 2) == 0 ? _min[1] : _max[1], (c & 4) == 0 ? _min[2] : _max[2]);
                    left = Math.Min(left, p.X);
                    right = Math.Max(right, p.X);
                    bottom = Math.Min(bottom, p.Y);
                    top = Math.Max(top, p.Y);
                }
                // In chart units, Y up: Y is the lower edge.
                return new RectangleF(left, bottom, right - left, top - bottom);
            }
        }

        #endregion

        #region Contour chart

        private void DrawContour(Graphics g, Rectangle area, Font font, Chart3DGroup group)
        {
            Chart3DDataSetGrid grid = group.ChartData.SetGrid;
            double[,] values = grid.Values;
            int nx = values.GetLength(0), ny = values.GetLength(1);
            if (nx < 2 || ny < 2)
                return;
            double zMin = double.MaxValue, zMax = double.MinValue;
            foreach (double v in values)
            {
                if (double.IsNaN(v))
                    continue;
                zMin = Math.Min(zMin, v);
                zMax = Math.Max(zMax, v);
            }
            if (zMin > zMax)
                return;
            double xMin, xMax, yMin, yMax;
            double[] xTicks = AxisRange(ChartArea.AxisX, Math.Min(grid.X0, grid.X0 + (nx - 1) * grid.DX),
                Math.Max(grid.X0, grid.X0 + (nx - 1) * grid.DX), false, out xMin, out xMax);
            double[] yTicks = AxisRange(ChartArea.AxisY, Math.Min(grid.Y0, grid.Y0 + (ny - 1) * grid.DY),
                Math.Max(grid.Y0, grid.Y0 + (ny - 1) * grid.DY), false, out yMin, out yMax);
            if (!ChartArea.AxisZ.AutoMin)
                zMin = ChartArea.AxisZ.Min;
            if (!ChartArea.AxisZ.AutoMax)
                zMax = ChartArea.AxisZ.Max;
            int zones = Math.Max(group.Contour.NumLevels, 1);
            Color[] colours = ZoneColours(zones);

            if (Legend.Visible)
            {
                int width = DrawZoneKey(g, area, font, zMin, zMax, colours);
                area = Rectangle.FromLTRB(area.Left, area.Top, area.Right - width - 8, area.Bottom);
            }
            int left = area.Left + font.Height * 2 + 6 + TickWidth(g, font, ChartArea.AxisY.AnnoFormat, yTicks);
            int bottom = area.Bottom - font.Height * 2 - 8;
            Rectangle plot = Rectangle.FromLTRB(left, area.Top + font.Height / 2, area.Right - font.Height, bottom);
            if (plot.Width < 4 || plot.Height < 4)
                return;

            // Each pixel takes the zone of the value interpolated at its place; a pixel whose right or lower
            // neighbour lies in another zone is on a level line.
            int[] zone = new int[plot.Width * plot.Height];
            for (int py = 0; py < plot.Height; py++)
            {
                double y = yMax - (py + 0.5) * (yMax - yMin) / plot.Height;
                for (int px = 0; px < plot.Width; px++)
                {
                    double x = xMin + (px + 0.5) * (xMax - xMin) / plot.Width;
                    double z = Interpolate(grid, x, y);
                    zone[py * plot.Width + px] = double.IsNaN(z) ? -1
                        : Math.Max(0, Math.Min(zones - 1, (int)Math.Floor((z - zMin) / (zMax - zMin) * zones)));
                }
            }
            int[] argb = new int[zone.Length];
            for (int py = 0; py < plot.Height; py++)
                for (int px = 0; px < plot.Width; px++)
                {
                    int i = py * plot.Width + px;
                    int z = zone[i];
                    if (z < 0)
                        continue;
                    bool edge = (px + 1 < plot.Width && zone[i + 1] >= 0 && zone[i + 1] != z)
                        || (py + 1 < plot.Height && zone[i + plot.Width] >= 0 && zone[i + plot.Width] != z);
                    if (edge)
                        argb[i] = group.Contour.IsZoned ? Color.Black.ToArgb() : colours[z].ToArgb();
                    else if (group.Contour.IsZoned)
                        argb[i] = colours[z].ToArgb();
                }
            using (Bitmap zones2 = new Bitmap(plot.Width, plot.Height, PixelFormat.Format32bppArgb))
            {
                BitmapData data = zones2.LockBits(new Rectangle(0, 0, plot.Width, plot.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int py = 0; py < plot.Height; py++)
                    Marshal.Copy(argb, py * plot.Width, data.Scan0 + py * data.Stride, plot.Width);
                zones2.UnlockBits(data);
                g.DrawImageUnscaled(zones2, plot.Location);
            }

            if (group.Elevation.IsMeshed)
            {
                using (Pen mesh = new Pen(Color.FromArgb(96, Color.Gray)))
                {
                    for (int ix = 0; ix < nx; ix++)
                    {
                        float x = plot.Left + (float)((grid.X0 + ix * grid.DX - xMin) / (xMax - xMin) * plot.Width);
                        if (x >= plot.Left && x <= plot.Right)
                            g.DrawLine(mesh, x, plot.Top, x, plot.Bottom);
                    }
                    for (int iy = 0; iy < ny; iy++)
                    {
                        float y = plot.Bottom - (float)((grid.Y0 + iy * grid.DY - yMin) / (yMax - yMin) * plot.Height);
                        if (y >= plot.Top && y <= plot.Bottom)
                            g.DrawLine(mesh, plot.Left, y, plot.Right, y);
                    }
                }
            }
            g.DrawRectangle(Pens.Black, plot);
            foreach (double t in xTicks)
            {
                float x = plot.Left + (float)((t - xMin) / (xMax - xMin) * plot.Width);
                g.DrawLine(Pens.Black, x, plot.Bottom, x, plot.Bottom + 4);
                string text = Format(ChartArea.AxisX.AnnoFormat, t);
                g.DrawString(text, font, Brushes.Black, x - g.MeasureString(text, font).Width / 2, plot.Bottom + 5);
            }
            foreach (double t in yTicks)
            {
                float y = plot.Bottom - (float)((t - yMin) / (yMax - yMin) * plot.Height);
                g.DrawLine(Pens.Black, plot.Left - 4, y, plot.Left, y);
                string text = Format(ChartArea.AxisY.AnnoFormat, t);
                SizeF size = g.MeasureString(text, font);
                g.DrawString(text, font, Brushes.Black, plot.Left - 5 - size.Width, y - size.Height / 2);
            }
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center })
            {
                g.DrawString(ChartArea.AxisX.Text ?? "", font, Brushes.Black,
                    new RectangleF(plot.Left, plot.Bottom + font.Height + 8, plot.Width, font.Height + 2), centre);
                GraphicsState state = g.Save();
                g.TranslateTransform(area.Left, plot.Top + plot.Height / 2f);
                g.RotateTransform(-90);
                g.DrawString(ChartArea.AxisY.Text ?? "", font, Brushes.Black, new RectangleF(-plot.Height / 2f, 0, plot.Height, font.Height + 2), centre);
                g.Restore(state);
            }
        }

        // Bilinear between the four grid values around (x, y); NaN outside the grid.
        private static double Interpolate(Chart3DDataSetGrid grid, double x, double y)
        {
            double[,] v = grid.Values;
            double fx = (x - grid.X0) / grid.DX, fy = (y - grid.Y0) / grid.DY;
            int nx = v.GetLength(0), ny = v.GetLength(1);
            if (fx < 0 || fy < 0 || fx > nx - 1 || fy > ny - 1)
                return double.NaN;
            int ix = Math.Min((int)fx, nx - 2), iy = Math.Min((int)fy, ny - 2);
            double tx = fx - ix, ty = fy - iy;
            return (1 - tx) * (1 - ty) * v[ix, iy] + tx * (1 - ty) * v[ix + 1, iy]
                + (1 - tx) * ty * v[ix, iy + 1] + tx * ty * v[ix + 1, iy + 1];
        }

        // The X colour set: hue from blue (lowest zone) to red (highest).
        private Color[] ZoneColours(int zones)
        {
            Color[] colours = new Color[zones];
            for (int i = 0; i < zones; i++)
            {
                double hue = zones == 1 ? 120 : 240 - 240.0 * i / (zones - 1);
                colours[i] = FromHue(hue);
            }
            return colours;
        }

        private static Color FromHue(double hue)
        {
            double h = hue / 60;
            int sector = (int)Math.Floor(h) % 6;
            double f = h - Math.Floor(h);
            int up = (int)(255 * f), down = (int)(255 * (1 - f));
            switch (sector)
            {
                case 0: return Color.FromArgb(255, up, 0);
                case 1: return Color.FromArgb(down, 255, 0);
                case 2: return Color.FromArgb(0, 255, up);
                case 3: return Color.FromArgb(0, down, 255);
                default: return Color.FromArgb(up, 0, 255);
            }
        }

        // The key: one box per zone with its value range, highest at the top, under the Z axis title.
        private int DrawZoneKey(Graphics g, Rectangle area, Font font, double zMin, double zMax, Color[] colours)
        {
            int zones = colours.Length;
            string[] texts = new string[zones];
            float width = g.MeasureString(ChartArea.AxisZ.Text ?? "", font).Width;
            for (int i = 0; i < zones; i++)
            {
                texts[i] = Format(ChartArea.AxisZ.AnnoFormat, Round(zMin + i * (zMax - zMin) / zones)) + " - "
                    + Format(ChartArea.AxisZ.AnnoFormat, Round(zMin + (i + 1) * (zMax - zMin) / zones));
                width = Math.Max(width, 16 + g.MeasureString(texts[i], font).Width);
            }
            int w = (int)Math.Ceiling(Math.Min(width, area.Width / 2f));
            float x = area.Right - w, y = area.Top;
            g.DrawString(ChartArea.AxisZ.Text ?? "", font, Brushes.Black, new RectangleF(x, y, w, font.Height * 2));
            y += font.Height * 2;
            for (int i = zones - 1; i >= 0; i--, y += font.Height + 2)
            {
                using (Brush brush = new SolidBrush(colours[i]))
                    g.FillRectangle(brush, x, y, 12, font.Height);
                g.DrawRectangle(Pens.Black, x, y, 12, font.Height);
                g.DrawString(texts[i], font, Brushes.Black, x + 16, y);
            }
            return w;
        }

        // To four significant figures.
        private static double Round(double value)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
                return value;
            double power = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) - 3);
            return Math.Round(value / power) * power;
        }

        private static int TickWidth(Graphics g, Font font, FormatEnum format, double[] ticks)
        {
            float width = 0;
            foreach (double t in ticks)
                width = Math.Max(width, g.MeasureString(Format(format, t), font).Width);
            return (int)Math.Ceiling(width);
        }

        #endregion

        // The axis range (fixed ends, or the data's) and its ticks at a round step. Widen moves automatic ends out to
        // the ticks around the data.
        private static double[] AxisRange(Chart3DAxis axis, double dataMin, double dataMax, bool widen, out double min, out double max)
        {
            min = axis.AutoMin ? dataMin : axis.Min;
            max = axis.AutoMax ? dataMax : axis.Max;
            if (!(max > min))
            {
                double pad = Math.Abs(min) > 0 ? Math.Abs(min) * 0.1 : 1;
                min -= pad;
                max += pad;
            }
            double raw = (max - min) / 5;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = raw / power < 1.5 ? power : raw / power < 3.5 ? 2 * power : raw / power < 7.5 ? 5 * power : 10 * power;
            if (widen && axis.AutoMin)
                min = Math.Floor(min / step) * step;
            if (widen && axis.AutoMax)
                max = Math.Ceiling(max / step) * step;
            List<double> ticks = new List<double>();
            for (double t = Math.Ceiling(min / step - 1e-9) * step; t <= max + step * 1e-9; t += step)
                ticks.Add(Math.Round(t / step) * step);
            return ticks.ToArray();
        }

        private static string Format(FormatEnum format, double value)
        {
            return format == FormatEnum.NumericManual ? value.ToString("0.########") : value.ToString("G6");
        }
    }
}
