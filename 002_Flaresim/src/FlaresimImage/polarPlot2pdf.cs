using System;
using WebSupergoo.ABCpdf13.Drawing;
using Flaresim.ErrorHandling;
using StringAlignment = System.Drawing.StringAlignment;
using Point = System.Drawing.Point;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Summary description for polarPlot2pdf.
    /// </summary>
    internal class polarPlot2pdf
    {
        #region Variables
        /// <summary>
        /// Stored here, but the title and description text use the unit manager's interface symbol
        /// instead.
        /// </summary>
        private string _radUnit;	// Unit string
        private string _speedUnit;	// Unit string
        private bool _axesOk;	// Axes set up ok
        /// <summary>
        /// Receives the source extents in UpdateScaling, and all drawing coordinates pass through
        /// its Sink methods.
        /// </summary>
        private coordinateMapper _PA;	// Plot area to map on to
        private fswIsoPlotOptions _opt;	// Polar plot options
        private fswRPoint _rPnt;	// Polar plot
        private double _Xmin, _Xmax, _Ymin, _Ymax;	// Plot ranges
        private double _rangeX, _rangeY;	// Ranges
        private double _spacey;	// Space allocated at y-axis
        // Plot area within PDF page
        private double _plotXMin, _plotXMax, _plotYMin, _plotYMax;
        #endregion
        #region Constructor
        /// <summary>
        /// Plot options are taken from the receptor point, so options changed on it later are seen
        /// here too.
        /// </summary>
        public polarPlot2pdf(fswRPoint Point, coordinateMapper PlotArea)
        {
            _rPnt = Point;	// Plot
            _PA = PlotArea;	// Plot area to map on to
            _opt = _rPnt.PlotOption;
            _axesOk = false;
        }
        #endregion
        #region Properties
        public string RadiationUnitString
        {
            set { _radUnit = value; }
            get { return _radUnit; }
        }
        public string SpeedUnitString
        {
            set { _speedUnit = value; }
            get { return _speedUnit; }
        }
        /// <summary>
        /// Setting false forces the axes to be treated as not drawn. DrawAxes sets it true again on
        /// every call.
        /// </summary>
        public bool AxesOK
        {
            set
            {
                if (value == false)
                {
                    _axesOk = false;	// Can unset, sometimes needed to reset axes
                }
                else
                {
                    _axesOk = value;	// Should be set within draw axes method
                }
            }
            get { return _axesOk; }
        }
        #endregion
        #region Methods
        #region public

        /// <summary>
        /// Scaling must run first, because DrawAxes reads the ranges and extents it sets.
        /// </summary>
        public void UpdateAxes(Graphics G)
        {
            UpdateScaling();	// Set up scaling factors
            DrawAxes(G);	// Set up graph perimeters
        }
        #endregion	// public

        #region private methods
        /// <summary>
        /// Set up scaling factors for the current hybrid diagram
        /// Vertex coordinates are stated in Cartesian coordinates therefore need to be converted to map
        /// coordinates. 
        /// </summary>
        private void UpdateScaling()
        {
            // The title and description spaces are percentages of the range, and they are added to
            // the side and top margins below.
            _spacey = 0;
            if (_opt.TitleDisplay)
            {
                _spacey += _opt.TitleSpace / 100.0;	// Space allocated to plot title
            }
            if (_opt.DescDisplay)
            {
                _spacey += _opt.DescSpace / 100.0;	// Space allocated to plot description
            }
            // The following reversal of sign for the x-axis is deliberate.
            _Xmax = _rPnt.MaxWRResult;	// Apply a max X bound
            // The plot is a square centred on the origin, with the rounded maximum radiation as
            // its radius. For example, if 4.3 rounds to 5, both axes run from -5 to 5 and both
            // ranges are 10.
            _Xmax = generics.AxisBound(_Xmax, true);	// Round up to a "nice" number greater than input
            _Xmin = -1.0 * _Xmax;	// Make it so
            _Ymin = _Xmin;
            _Ymax = _Xmax;
            _rangeX = _Xmax - _Xmin;	// Ranges
            _rangeY = _Ymax - _Ymin;
            // With a zero maximum there is no circle to draw, so the extents are left as they were
            // and the drawing is not rescaled.
            if (generics.IsZero(_rangeX) || generics.IsZero(_rangeY))
            {
                return;	// Beware of grids without details, and flat-line grids
            }
            // Each side gets 10% of the range plus the text space. Only the top gets the text
            // space twice, to hold the title and description. With a range of 10 and a spacey of
            // 0.05, x runs from -6.5 to 6.5 and y from -6 to 7.
            _plotXMin = _Xmin - (0.1 + _spacey) * _rangeX;
            _plotXMax = _Xmax + (0.1 + _spacey) * _rangeX;
            _plotYMin = _Ymin - 0.1 * _rangeY;
            _plotYMax = _Ymax + (0.1 + 2.0 * _spacey) * _rangeY;
            _PA.SetSourceExtents(_plotXMin, _plotYMin, _plotXMax, _plotYMax) ;	// Inform window manager of my extents
        }

        /// <summary>
        /// Draw axes within print area which has margins all around
        /// </summary>
        /// <param name="G">Graphics print area reference</param>
        public void DrawAxes(Graphics G)
        {
            // The heavier pen draws the outer circle and the lighter one draws the spokes and
            // ticks.
            Pen Pen1 = new Pen(WebSupergoo.ABCpdf13.Drawing.Color.Gray, 1);
            Pen Pen2 = new Pen(WebSupergoo.ABCpdf13.Drawing.Color.Gray, 0.5F);
            Brush Brush1 = new SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.Black);	// Text fill
            StringFormat FmtString = new StringFormat();
            string TextString;
            if (_opt.GridDisplay)
            {
                // Draw grid axes
                System.Drawing.RectangleF perimeterRect = new System.Drawing.RectangleF(_PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax),
                    _PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin), _PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax));
                // The circle fills the bounding box of the plot square, so its radius equals the
                // rounded maximum.
                G.FillEllipse(new WebSupergoo.ABCpdf13.Drawing.SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.FromArgb(_opt.GridBackColour.ToArgb())), perimeterRect);	// Print area background
                G.DrawEllipse(Pen1, perimeterRect.Left, perimeterRect.Top, perimeterRect.Width, perimeterRect.Height);
                // Plot direction spokes and labels
                double stepX = (_Ymax - _Ymin) / 2;
                // Labels sit 15% beyond the circle so they clear its edge.
                double vectorLength = stepX * 1.15;
                Font TextFont = new Font(_opt.ScaleFont, (float)_opt.TitleFontSize);
                // There are 16 spokes, 22.5 degrees apart. Sine gives x and cosine gives y, so i =
                // 0 points straight up and the angle grows clockwise.
                for (int i = 0; i < 16; i++)
                {
                    G.DrawLine(Pen2, _PA.SinkFX(_Xmin + stepX),
                        _PA.SinkFY(_Ymin + stepX),
                        _PA.SinkFX(_Xmin + stepX + stepX * System.Math.Sin(2 * System.Math.PI / 16 * i)),
                        _PA.SinkFY(_Ymin + stepX + stepX * System.Math.Cos(2 * System.Math.PI / 16 * i)));
                    // Only every other spoke is labelled, leaving 8 labels, although WindDir is
                    // still indexed with the 16-spoke index i.
                    if (i % 2 == 0)
                    {
                        FmtString.Alignment = StringAlignment.Center;
                        FmtString.LineAlignment = StringAlignment.Center;
                        string text = globals.WindDir[i];
                        G.DrawString(text, TextFont,	// Value text
                            Brush1,
                            _PA.SinkFX(_Xmin + stepX + vectorLength * System.Math.Sin(2 * System.Math.PI / 16 * i)),
                            _PA.SinkFY(_Ymin + stepX + vectorLength * System.Math.Cos(2 * System.Math.PI / 16 * i)),
                            FmtString);
                    }
                }
                // Plot radiation gridlines and values
                double stepB = _rangeY / (_opt.GridLines + 1) / 2; // y axis travel between individual gridlines
                // Tick spacing example: with a range of 10 and 4 grid lines, stepB = 10 / 5 / 2 =
                // 1. The loop runs i = 0 to 5, so the last tick reaches the radius of 5.
                TextFont = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);
                for (int i = 0; i <= _opt.GridLines + 1; i++)
                {
                    // Short ticks are drawn across the vertical axis, mirrored above and below the
                    // centre. The label at i = 0 is drawn twice at the same spot.
                    G.DrawLine(Pen2, _PA.SinkFX(_rangeX * 0.01), _PA.SinkFY(i * stepB), _PA.SinkFX(-_rangeX * 0.01), _PA.SinkFY(i * stepB));
                    G.DrawLine(Pen2, _PA.SinkFX(_rangeX * 0.01), _PA.SinkFY(-i * stepB), _PA.SinkFX(-_rangeX * 0.01), _PA.SinkFY(-i * stepB));
                    // Right-aligned at 2% of the range left of the axis, so the text ends just
                    // before the tick.
                    FmtString.Alignment = StringAlignment.Far;
                    FmtString.LineAlignment = StringAlignment.Center;
                    TextString = generics.ExtendedFormatDbl(i * stepB, "sigfig");
                    G.DrawString(TextString, TextFont,	// Value text
                        Brush1,
                        _PA.SinkFX(-_rangeX * 0.02), _PA.SinkFY(i * stepB),
                        FmtString);
                    G.DrawString(TextString, TextFont,	// Value text
                        Brush1,
                        _PA.SinkFX(-_rangeX * 0.02), _PA.SinkFY(-i * stepB),
                        FmtString);
                }
            }
            if (_opt.TitleDisplay)
            {
                // Centres the title in the top half of its reserved band, measured down from the
                // top of the plot extent.
                double YPos = _plotYMax - _opt.TitleSpace / 200.0 * _rangeY;
                string WorkStr = string.Format("{0}: Radiation vs Direction",
                    _rPnt.Name);
                FmtString.Alignment = StringAlignment.Center;
                FmtString.LineAlignment = StringAlignment.Center;
                Font titleFont = new Font(_opt.TitleFont, (float)_opt.TitleFontSize,
                    FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.TitleFontStyle)));
                G.DrawString(WorkStr, titleFont, Brush1,
                    _PA.SinkFX((_plotXMin + _plotXMax) / 2),
                    (float)_PA.SinkIY(YPos),
                    FmtString);
            }

            if (_opt.DescDisplay)	// Desc String
            {
                FmtString.Alignment = StringAlignment.Center;
                FmtString.LineAlignment = StringAlignment.Center;
                // The description sits above the circle, at 10% margin plus one and a half times
                // its percentage space.
                double YPos = _Ymax + (0.1 + _opt.DescSpace * 1.5 / 100.0) * _rangeY;
                string WorkStr = string.Format("Maximum Radiation is {0} [{1}]",
                    generics.ExtendedFormatDbl(_rPnt.MaxWRResult, "sigfig"), fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol);
                Font titleFont = new Font(_opt.DescFont, (float)_opt.DescFontSize,
                    FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.DescFontStyle)));
                G.DrawString(WorkStr, titleFont, Brush1,
                    _PA.SinkFX((_plotXMin + _plotXMax) / 2),
                    (float)_PA.SinkIY(YPos),
                    FmtString);
                // Axes drawn, indicate available for drawing contours
            }
            // Set even when the grid is hidden, because the scaling is still valid for plotting
            // results.
            _axesOk = true;
        }
        #endregion	// private Methods

        #region Contouring.Lines

        public void PlotResults(Graphics G)
        {
            try
            {
                // WRA results take priority. WRD is drawn only when no WRA result exists.
                if (_rPnt.HasWRAResult == true)
                {	// WRA result for plotting
                    dnumResultArray workResult = _rPnt.GetWRAResult(0);
                    workResult.SetInterfaceUnit();	// Convert to InterfaceUnit
                    // Only the first value of the first grid is checked. The other grids are
                    // assumed to be usable if it is.
                    if (generics.IsUnknown(workResult[0, 0]))
                    {	// Return if no useable result
                        return;
                    }
                    int grids = _rPnt.NumWRA;
                    // Must match the 16 spokes drawn in DrawAxes.
                    int gridPnts = 16;
                    Point[] vtxPoint = new Point[gridPnts + 1];
                    for (int c = 0; c < grids; c++)
                    {	// Loop through grid number
                        for (int i = 0; i < gridPnts; i++)
                        {
                            // The angle pi/2 - i*pi/8 starts at the top and goes clockwise,
                            // matching the spoke and label order. The radius is the radiation
                            // value itself, in the same units as the axis.
                            vtxPoint[i].X = _PA.SinkIX(workResult[c, i] * System.Math.Cos(System.Math.PI / 2 - System.Math.PI / 8 * i));
                            vtxPoint[i].Y = _PA.SinkIY(workResult[c, i] * System.Math.Sin(System.Math.PI / 2 - System.Math.PI / 8 * i));
                        }
                        // Repeats the first vertex so DrawLines closes the loop.
                        vtxPoint[gridPnts].X = _PA.SinkIX(workResult[c, 0] * System.Math.Cos(System.Math.PI / 2)); // first point again
                        vtxPoint[gridPnts].Y = _PA.SinkIY(workResult[c, 0] * System.Math.Sin(System.Math.PI / 2));
                        // Each grid c uses contour style c, so the options need at least NumWRA
                        // contour entries.
                        Pen Pen1 = new Pen(WebSupergoo.ABCpdf13.Drawing.Color.FromArgb(_opt.Contour[c].Colour.ToArgb()), _opt.Contour[c].LineWidth);
                        G.DrawLines(Pen1, vtxPoint);
                    }
                }
                else if (_rPnt.HasWRDResult == true)
                {	// WRD result for plotting
                    dnumResultArray workResult = _rPnt.GetWRDResult(0);
                    workResult.SetInterfaceUnit();	// Convert to InterfaceUnit
                    if (generics.IsUnknown(workResult[0]))
                    {	// Return if no useable result
                        return;
                    }
                    int gridPnts = 16;
                    Point[] vtxPoint = new Point[gridPnts + 1];
                    for (int i = 0; i < gridPnts; i++)
                    {
                        vtxPoint[i].X = _PA.SinkIX(workResult[i] * System.Math.Cos(System.Math.PI / 2 - System.Math.PI / 8 * i));
                        vtxPoint[i].Y = _PA.SinkIY(workResult[i] * System.Math.Sin(System.Math.PI / 2 - System.Math.PI / 8 * i));
                    }
                    vtxPoint[gridPnts].X = _PA.SinkIX(workResult[0] * System.Math.Cos(System.Math.PI / 2)); // first point again
                    vtxPoint[gridPnts].Y = _PA.SinkIY(workResult[0] * System.Math.Sin(System.Math.PI / 2));
                    // A single WRD result always uses the first contour's style.
                    Pen Pen1 = new Pen(WebSupergoo.ABCpdf13.Drawing.Color.FromArgb(_opt.Contour[0].Colour.ToArgb()), _opt.Contour[0].LineWidth);
                    G.DrawLines(Pen1, vtxPoint);
                }
            }
            catch (Exception ex)
            {
                new fsexFlaresimException(ex.Message, ex);
            }
        }
        #endregion	// Contouring.Lines
        #endregion	// Methods
    }
}
