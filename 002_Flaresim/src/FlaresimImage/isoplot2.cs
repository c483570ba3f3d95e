/*
 * Renders isopleth plots for a Flaresim case with GDI+. It sizes a square source area with margins
 * for titles and axis labels, then draws axes, grid labels, an optional overlay image, filled or
 * line contours, and the stacks, flames, tips, shields and receptor points of the case projected
 * onto the plot plane. UpdateScaling configures the shared coordinateMapper and stores the device
 * bounds of the data rectangle, which ClipLine and the contour and item drawing read. PlotOptions,
 * Axis1 and Axis2 must therefore be set, and UpdateScaling or GenPlotImage must run, before
 * anything is drawn. Axis2 runs across the plot and Axis1 runs up it.
 */
using System;
using Flaresim.ErrorHandling;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

using System.Xml.Linq;
using C1.Win.C1FlexGrid;

namespace Flaresim.FlaresimImage
{
    public class isoplot2
    {
        #region "Private members"
        /// <summary>
        /// Cast to IIsopleth for grid orientation, overlay, contour-related calls and downwind
        /// distance; GetCase on it supplies the tips, shields and receptor points.
        /// </summary>
        private fswObj _isoObj;
        /// <summary>
        /// Text pieces joined into the title, description, offset and axis labels; _lenUnit and
        /// _isoUnit appear inside square brackets after the labels.
        /// </summary>
        private string _title, _desc, _offsetText, _isoUnit, _lenUnit;
        /// <summary>
        /// Out-of-plane coordinate of the plot plane, printed above the plot and used by
        /// ReceptorPointsInPlot to keep points within 0.1 of it.
        /// </summary>
        private double _offsetValue;
        /// <summary>
        /// _plotAxis2 supplies the horizontal range and title, _plotAxis1 the vertical range and
        /// title.
        /// </summary>
        private fswGridAxis _plotAxis1, _plotAxis2;
        private bool _plotFlame, _axesOk;
        /// <summary>
        /// Shared mapper; UpdateScaling and GenPlotImage set its source extents, and every
        /// Sink/Source call in the class depends on that state.
        /// </summary>
        private coordinateMapper _PA;
        private fswIsoPlotOptions _opt;
        private bool _labelIso;
        /// <summary>
        /// Axis ranges in interface units, copied from the axes by UpdateScaling or GenPlotImage
        /// and read by every drawing method.
        /// </summary>
        private double _Xmin, _Xmax, _Ymin, _Ymax;
        private double _rangeX, _rangeY;
        /// <summary>
        /// Smaller of the two axis ranges; the layout multiplies every margin and label offset by
        /// it so spacing scales with the data.
        /// </summary>
        private double _minRange;
        /// <summary>
        /// Device-space bounds of the data rectangle, swapped so min is never above max; ClipLine
        /// clips against them.
        /// </summary>
        private double _minXpa, _maxXpa, _minYpa, _maxYpa;
        /// <summary>
        /// rangeX / rangeY, raised to 1.0 when the data is taller than wide, so label offsets in
        /// DrawAxes grow only for wide plots.
        /// </summary>
        private double _plotaspect;
        /// <summary>
        /// Heavy pen for borders, thin pen for the dotted grid; the grid code changes _finePen's
        /// dash style in place.
        /// </summary>
        private System.Drawing.Pen _blackPen, _finePen;
        #endregion

        #region "Constructors and destructors"

        /// <summary>
        /// Only stores the object and mapper and makes the pens; options and axes stay null until
        /// set, so scaling or drawing before that throws.
        /// </summary>
        public isoplot2(fswObj IsoObject, coordinateMapper PlotArea)
        {
            _PA = PlotArea;
            _isoObj = IsoObject;
            _axesOk = false;
            _labelIso = false;
            _plotFlame = true;
            _blackPen = new System.Drawing.Pen(System.Drawing.Color.Black, 2f);
            _finePen = new System.Drawing.Pen(System.Drawing.Color.Black, 0.5f);
        }
        #endregion

        #region "Properties"

        public string TitleString
        {
            get { return _title; }
            set { _title = value; }
        }
        public string DescString
        {
            get { return _desc; }
            set { _desc = value; }
        }
        public string OffsetString
        {
            get { return _offsetText; }
            set { _offsetText = value; }
        }
        public string IsoUnitString
        {
            get { return _isoUnit; }
            set { _isoUnit = value; }
        }
        public string LengthUnitString
        {
            get { return _lenUnit; }
            set { _lenUnit = value; }
        }
        public double OffsetValue
        {
            get { return _offsetValue; }
            set { _offsetValue = value; }
        }
        public fswIsoPlotOptions PlotOptions
        {
            get { return _opt; }
            set { _opt = value; }
        }
        public fswGridAxis Axis1
        {
            get { return _plotAxis1; }
            set { _plotAxis1 = value; }
        }
        public fswGridAxis Axis2
        {
            get { return _plotAxis2; }
            set { _plotAxis2 = value; }
        }
        public bool PlotFlame
        {
            get { return _plotFlame; }
            set { _plotFlame = value; }
        }
        /// <summary>
        /// Reset to false by LabelIso and set to true at the end of DrawAxes, so it signals whether
        /// the axes match the current settings.
        /// </summary>
        public bool AxesOK
        {
            get { return _axesOk; }
            set
            {
                if (!value)
                    _axesOk = false;
                else
                    _axesOk = value;
            }
        }
        /// <summary>
        /// Changing the labelling flag also clears AxesOK, marking the axes as needing a redraw.
        /// </summary>
        public bool LabelIso
        {
            get { return _labelIso; }
            set { _labelIso = value; AxesOK = false; }
        }

        /// <summary>
        /// The lower right x-coordinate of the current plotting area in device units
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public double PAMaxX
        {
            get { return _maxXpa; }
        }

        /// <summary>
        /// The lower right y-coordinate of the current plotting area in device units
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public double PAMaxY
        {
            get { return _maxYpa; }
        }

        /// <summary>
        /// The upper left x-coordinate of the current plotting area in device units
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public double PAMinX
        {
            get { return _minXpa; }
        }

        /// <summary>
        /// The upper left y-coordinate of the current plotting area in device units
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public double PAMinY
        {
            get { return _minYpa; }
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Recomputes the layout and redraws the frame; callers then draw fixed items and contours
        /// over the result.
        /// </summary>
        public void UpdateAxes(System.Drawing.Graphics G)
        {
            UpdateScaling();
            DrawAxes(G);
        }

        /// <summary>
        /// Chooses source extents for the mapper so the data rectangle sits inside margins for
        /// titles and labels, then records its device bounds. Margins are fractions of _minRange:
        /// 5% top, 10% left, 4% right, 5% bottom, plus the optional spaces given in percent.
        /// </summary>
        public void UpdateScaling()
        {
            double tprop, lprop, bprop, rprop, temp;

            //
            // The idea:
            //      1) Calculate the fold factor to use
            //      2) Calculate the percentage of white space to use for the left, rightm top and bottom
            //      3) Select the plotting area (PA) in source coordinates
            //      4) Set the zero line for the plot
            tprop = 0.05;
            // TitleSpace and DescSpace are percentages, so 10 adds 0.10 to the top margin
            // fraction.
            if (_opt.TitleDisplay)
                tprop = tprop + _opt.TitleSpace / 100.0;
            if (_opt.DescDisplay)
                tprop = tprop + _opt.DescSpace / 100.0;


            //
            _Xmin = _plotAxis2.MinValue.InterfaceValue;
            _Xmax = _plotAxis2.MaxValue.InterfaceValue;
            // Axis2 feeds X and Axis1 feeds Y; the PA* locals start as the bare data range and are
            // widened below.
            _Ymin = _plotAxis1.MinValue.InterfaceValue;
            _Ymax = _plotAxis1.MaxValue.InterfaceValue;

            double PAminx, PAmaxx, PAminy, PAmaxy;
            PAminx = _Xmin;
            PAminy = _Ymin;
            PAmaxx = _Xmax;
            PAmaxy = _Ymax;
            //
            _rangeX = _Xmax - _Xmin;
            // Zero width or height would divide by zero in the aspect calculation, so scaling
            // stops there.
            _rangeY = _Ymax - _Ymin;
            //
            if (generics.IsZero(_rangeX) || generics.IsZero(_rangeY))
            {
                // Leaves the mapper, _minXpa.._maxYpa and _plotaspect from any earlier call
                // unchanged.
                return;
            }

            //
            _plotaspect = _rangeX / _rangeY;
            // Example: X 0..200 and Y 0..100 give _plotaspect 2 and _minRange 100.
            _minRange = System.Math.Min(_rangeX, _rangeY);
            // Left margin grows with the Y axis title space and bottom margin with the X axis
            // title space, both given in percent.
            lprop = 0.10;
            if (_opt.YAxisDisplay)
                lprop = lprop + _opt.YAxisSpace / 100.0;
            rprop = 0.04;
            temp = 0.05;
            if (_opt.XAxisDisplay)
                temp = temp + _opt.XAxisSpace / 100.0;
            bprop = temp;
            // For wide plots the left, bottom and top fractions are multiplied by the aspect; the
            // right margin is not. With aspect 2 and no optional spaces, lprop 0.2, bprop 0.1,
            // tprop 0.1.
            if (_plotaspect > 1.0)
            {
                lprop = lprop * _plotaspect;
                bprop = bprop * _plotaspect;
                tprop = tprop * _plotaspect;
            }
            else if (_plotaspect < 1.0)
            {
                // Tall plots keep unscaled margins, and the later label offsets use a factor of 1.
                _plotaspect = 1.0;
            }

            //
            double dv = tprop + bprop;
            double lh = lprop + rprop;
            // dv is the total vertical margin and lh the total horizontal one; the smaller side
            // gets the difference split between its two ends, so both sides end up with max(dv,
            // lh) * _minRange of margin. Example: dv 0.2, lh 0.24 gives deltav 0 and deltah 0.04.
            double deltav = dv > lh ? dv - lh : 0.0;
            double deltah = lh > dv ? lh - dv : 0.0;
            // Pads the shorter axis equally on both ends to match the longer range; with the
            // margins equalised as well, the source area comes out square.
            if (((_rangeY) < (_rangeX)))
            {
                PAminy = _Ymin - 0.5 * (_rangeX - _rangeY);
                PAmaxy = _Ymax + 0.5 * (_rangeX - _rangeY);
            }
            else if (((_rangeY) > (_rangeX)))
            {
                PAminx = _Xmin - 0.5 * (_rangeY - _rangeX);
                PAmaxx = _Xmax + 0.5 * (_rangeY - _rangeX);
            }
            // Continuing the example: X becomes -20..204 and Y becomes -62..162 (after padding Y
            // to -50..150), both 224 wide.
            PAminx = PAminx - (lprop + 0.5 * deltav) * _minRange;
            PAmaxx = PAmaxx + (rprop + 0.5 * deltav) * _minRange;
            PAminy = PAminy - (bprop + 0.5 * deltah) * _minRange;
            PAmaxy = PAmaxy + (tprop + 0.5 * deltah) * _minRange;

            // Now set the correct source area for drawing the plot
            _PA.SetSourceExtents(PAminx, PAminy, PAmaxx, PAmaxy);

            // The device bounds cover only the data range, not the margins, so clipping keeps
            // items inside the data frame.
            _minXpa = _PA.SinkX(_Xmin);
            _maxXpa = _PA.SinkX(_Xmax);
            _minYpa = _PA.SinkY(_Ymin);
            _maxYpa = _PA.SinkY(_Ymax);
            double temp2;
            // Keeps min below max even when the mapper inverts an axis, which ClipLine's
            // comparisons need.
            if (_minXpa > _maxXpa)
            {
                temp2 = _maxXpa;
                _maxXpa = _minXpa;
                _minXpa = temp2;
            }
            if (_minYpa > _maxYpa)
            {
                temp2 = _maxYpa;
                _maxYpa = _minYpa;
                _minYpa = temp2;
            }
        }
        /// <summary>
        /// Clears the whole Graphics and redraws background, border, overlay, grid with labels,
        /// axis titles, title, description and offset text, then sets _axesOk. Requires
        /// UpdateScaling first, because all positions come from _PA and the ranges.
        /// </summary>
        public void DrawAxes(System.Drawing.Graphics G)
        {
            // Clear the drawing area
            G.Clear(Color.White);

            // Define the drawing area in device coordinates
            RectangleF cspa = new System.Drawing.RectangleF(_PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax), (float)(_PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin)), (float)(_PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax)));

            // Draw a background color for the plotting area
            G.FillRectangle(new SolidBrush(_opt.GridBackColour), cspa);
            // The rectangle built above takes its top from _Ymax and its height from SinkFY(_Ymin)
            // - SinkFY(_Ymax), so it has positive height only when larger Y maps higher on the
            // device.
            G.DrawRectangle(_blackPen, cspa.Left, cspa.Top, cspa.Width, cspa.Height);

            // Now plot the area overlay, if it exists
            if (((IIsopleth)this._isoObj).ShowOverlay.Value)
                this.AddOverlay(G);

            // Now set up to plot the frame, axes and grid
            Brush STfont = Brushes.Black;
            // One StringFormat is reused; each label block below sets its own alignment before
            // drawing.
            var STalign = new StringFormat();
            // Scale font for grid labels and the offset text.
            Font STfont2 = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);

            // Plot thegrid
            if (_opt.GridDisplay)
            {
                // GridLines counts interior lines, so the range is split into GridLines + 1
                // intervals. Example: 4 lines over 0..200 gives xint 40 and lines at 40, 80, 120,
                // 160.
                double xint = _rangeX / (_opt.GridLines + 1.0);
                double yint = _rangeY / (_opt.GridLines + 1.0);
                // Sets the dash style on the shared pen, so it stays dotted after this call.
                _finePen.DashStyle = DashStyle.Dot;
                int j;
                for (int j1 = 1, loopTo = _opt.GridLines; j1 <= loopTo; j1++)
                {
                    j = j1;
                    G.DrawLine(_finePen, _PA.SinkFX(_Xmin), _PA.SinkFY(_Ymin + j * yint), _PA.SinkFX(_Xmax), _PA.SinkFY(_Ymin + j * yint));
                    G.DrawLine(_finePen, _PA.SinkFX(_Xmin + j * xint), _PA.SinkFY(_Ymin), _PA.SinkFX(_Xmin + j * xint), _PA.SinkFY(_Ymax));

                }
                // Y labels are right-aligned and vertically centred just left of _Xmin (1% of
                // _minRange). The loop runs 0..GridLines+1, labelling both frame edges as well, so
                // 4 lines give 6 labels.
                STalign.Alignment = StringAlignment.Far;
                STalign.LineAlignment = StringAlignment.Center;
                for (int j1 = 0, loopTo1 = _opt.GridLines + 1; j1 <= loopTo1; j1++)
                {
                    j = j1;
                    string gridlab = generics.ExtendedFormatDbl(_Ymin + j * yint, "sigfig");
                    G.DrawString(gridlab, STfont2, STfont, _PA.SinkFX(_Xmin - _minRange * 0.01), _PA.SinkFY(_Ymin + j * yint), STalign);
                }
                // X labels are centred horizontally and hang below _Ymin by 1% of _minRange.
                STalign.Alignment = StringAlignment.Center;
                STalign.LineAlignment = StringAlignment.Near;
                for (int j1 = 0, loopTo2 = _opt.GridLines + 1; j1 <= loopTo2; j1++)
                {
                    j = j1;
                    string gridlab = generics.ExtendedFormatDbl(_Xmin + j * xint, "sigfig");
                    G.DrawString(gridlab, STfont2, STfont, _PA.SinkFX(_Xmin + j * xint), _PA.SinkFY(_Ymin - 0.01 * _minRange), STalign);
                }
            }
            //
            // Plot the x-axis label
            if (_opt.XAxisDisplay)
            {
                // The X title is centred under the data area. Its drop below _Ymin uses half the
                // XAxisSpace percentage plus 0.05, scaled by _minRange and _plotaspect, matching
                // the aspect scaling applied to the bottom margin.
                STalign.Alignment = StringAlignment.Center;
                STalign.LineAlignment = StringAlignment.Center;
                Font XATfont = new Font(_opt.XAxisFont, (float)_opt.XAxisFontSize, generics.GetFontStyle(_opt.XAxisFontStyle));
                string xatitle = _plotAxis2.Title + " [" + _lenUnit + "]";
                G.DrawString(xatitle, XATfont, STfont, _PA.SinkFX((_Xmin + _Xmax) / 2.0), _PA.SinkFY(_Ymin - (0.05 + _opt.XAxisSpace / 200.0) * _minRange * _plotaspect), STalign);
            }

            // Plot the y-axis
            if (_opt.YAxisDisplay)
            {
                STalign.Alignment = StringAlignment.Center;
                STalign.LineAlignment = StringAlignment.Far;
                // Keeps the current transform so it can be restored after the rotated title;
                // otherwise later text would be drawn rotated.
                Matrix omatrix = G.Transform;
                // Moves the origin to the left margin at the vertical middle of the data, then
                // rotates a quarter turn counter-clockwise so the title reads upward.
                G.TranslateTransform(_PA.SinkFX(_Xmin - (0.05 + _opt.YAxisSpace / 100.0) * _minRange * _plotaspect), _PA.SinkFY((_Ymax + _Ymin) / 2.0));
                G.RotateTransform(-90);
                string yatitle = _plotAxis1.Title + " [" + _lenUnit + "]";
                Font YATfont = new Font(_opt.YAxisFont, (float)_opt.YAxisFontSize, generics.GetFontStyle(_opt.YAxisFontStyle));
                G.DrawString(yatitle, YATfont, STfont, 0, 0, STalign);
                // Restores the saved transform before any further drawing.
                G.Transform = omatrix;
            }

            // Title, description and offset text are all centred on their anchor point.
            STalign.Alignment = StringAlignment.Center;
            STalign.LineAlignment = StringAlignment.Center;
            // Write the title string at the top of the plot area
            if (_opt.TitleDisplay && _opt.DescDisplay)
            {
                Font TSTfont = new Font(_opt.TitleFont, (float)_opt.TitleFontSize, generics.GetFontStyle(_opt.TitleFontStyle));
                // With both title and description shown, the title sits above the whole
                // description band (DescSpace/100) plus half the title band. This branch uses the
                // integer mapper call SinkIY, cast to float.
                G.DrawString(_title, TSTfont, STfont, _PA.SinkFX((_Xmin + _Xmax) / 2.0), (float)_PA.SinkIY(_Ymax + (0.05 + _opt.TitleSpace / 200.0 + _opt.DescSpace / 100.0) * _minRange * _plotaspect), STalign);
            }
            else if (_opt.TitleDisplay)
            {
                Font TSTfont = new Font(_opt.TitleFont, (float)_opt.TitleFontSize, generics.GetFontStyle(_opt.TitleFontStyle));
                // Without a description, the title sits in the middle of its own band above the
                // data.
                G.DrawString(_title, TSTfont, STfont, _PA.SinkFX((_Xmin + _Xmax) / 2.0), _PA.SinkFY(_Ymax + (0.05 + _opt.TitleSpace / 100.0) * _minRange * _plotaspect), STalign);
            }

            // Write the description at the top of the plot area
            if (_opt.DescDisplay)
            {
                Font DSTfont = new Font(_opt.DescFont, (float)_opt.DescFontSize, generics.GetFontStyle(_opt.DescFontStyle));
                // The description band is directly above the data; it is centred at half of
                // DescSpace and carries the isopleth unit in brackets.
                string descw = _desc + " [" + _isoUnit + "]";
                G.DrawString(descw, DSTfont, STfont, _PA.SinkFX((_Xmin + _Xmax) / 2.0), _PA.SinkFY(_Ymax + (0.05 + _opt.DescSpace / 200.0) * _minRange * _plotaspect), STalign);
            }

            // Show the plotting offset
            string stext = _offsetText + " = " + generics.ExtendedFormatDbl(_offsetValue, "sigfig") + " [" + _lenUnit + "]";
            // The offset line sits just above the data frame at 2.5% of _minRange and is written
            // whatever the display options are.
            G.DrawString(stext, STfont2, STfont, _PA.SinkFX((_Xmin + _Xmax) / 2.0), _PA.SinkFY(_Ymax + 0.025 * _minRange), STalign);

            // Marks the axes as current; LabelIso clears this flag.
            _axesOk = true;
        }

        /// <summary>
        /// Asks the isopleth for a background picture covering the axis range and paints it
        /// stretched over that range. Called from DrawAxes and GenPlotImage after the background is
        /// cleared, so contours drawn later lie on top.
        /// </summary>
        private void AddOverlay(System.Drawing.Graphics G)
        {
            //
            // This function plots an underlay for the isopleth plot if the Isopleth
            // object has that capability such as an obstacle isopleth or fluxes
            quantity UL = fswFlaresim.UnitMgr.Length;
            // GetOverlayPicture takes its extents in the unit manager's length units, so the
            // interface-unit range is converted first.
            double px1 = UL.ConvertFromInterfaceUnits(_Xmin);
            double px2 = UL.ConvertFromInterfaceUnits(_Xmax);
            double py1 = UL.ConvertFromInterfaceUnits(_Ymin);
            double py2 = UL.ConvertFromInterfaceUnits(_Ymax);
            //
            var S = new MemoryStream();
            // The extents are passed by reference and the picture is written into S; a false
            // result means no overlay, and nothing is drawn.
            if (((IIsopleth)this._isoObj).GetOverlayPicture(ref px1, ref px2, ref py1, ref py2, S))
            {
                //
                // Now draw the bitmap on the image
                px1 = UL.ConvertToInterfaceUnits(px1);
                px2 = UL.ConvertToInterfaceUnits(px2);
                py1 = UL.ConvertToInterfaceUnits(py1);
                py2 = UL.ConvertToInterfaceUnits(py2);
                Image I = new Bitmap(S);
                // DrawImage with three points maps the image's upper-left, upper-right and
                // lower-left corners; (px1, py2) is the top-left since py2 is the larger Y.
                PointF p1 = new PointF(_PA.SinkFX(px1), _PA.SinkFY(py2));
                PointF p2 = new PointF(_PA.SinkFX(px2), _PA.SinkFY(py2));
                PointF p3 = new PointF(_PA.SinkFX(px1), _PA.SinkFY(py1));
                PointF[] pp = { p1, p2, p3 };
                G.DrawImage(I, pp);
                // Redraws the data frame border, which the image may have covered.
                G.DrawRectangle(_blackPen, _PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax), (float)(_PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin)), (float)(_PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax)));
            }
        }
        /// <summary>
        /// Draws the case geometry over the contours in a fixed order (stacks and flames, then
        /// shields, then receptor points), so later items cover earlier ones.
        /// </summary>
        public void PlotFixedItems(System.Drawing.Graphics G)
        {
            PlotFlares(G);
            PlotShields(G);
            PlotRPoints(G);
        }
        /// <summary>
        /// For each tip whose IsActiveForCalc is true and that has a stack with known base and end
        /// positions, draws the stack, the flame polyline (except on wind rose plots) and the tip
        /// segment, each clipped to the data frame.
        /// </summary>
        private void PlotFlares(System.Drawing.Graphics G)
        {
            // Device coordinates reused by each segment; every projection case below overwrites
            // all four before ClipLine reads them.
            float x1 = 0f, x2 = 1f,
                  y1 = 0f, y2 = 1f;

            IIsopleth I = (IIsopleth)this._isoObj;

            if (_opt.FlareDisplay)
            {
                var Q = _isoObj.GetCase();
                // Each tip is drawn from its own stack; tips with no stack are skipped.
                foreach (fswTip T in Q.Tips)
                {
                    if (T.IsActiveForCalc)
                    {
                        fswStack F = T.OnStack;
                        if (F != null)
                        {
                            if (!F.BaseLocation.AbsY.IsUnknown && !F.EndOfStack.AbsY.IsUnknown)
                            {
                                // Projection rules: XY and wind rose plots put world Y across and
                                // world X up; XZ uses X and Z; YZ uses Y and Z; DZ uses downwind
                                // distance across and Z up.
                                switch (I.GridOrientation)
                                {
                                    case globals.fswGridOrientation.goXY:
                                    case globals.fswGridOrientation.goWR:
                                        {
                                            x1 = _PA.SinkFX(F.BaseLocation.AbsY.InterfaceValue);
                                            y1 = _PA.SinkFY(F.BaseLocation.AbsX.InterfaceValue);
                                            x2 = _PA.SinkFX(F.EndOfStack.AbsY.InterfaceValue);
                                            y2 = _PA.SinkFY(F.EndOfStack.AbsX.InterfaceValue);
                                            break;
                                        }

                                    case globals.fswGridOrientation.goXZ:
                                        {
                                            x1 = _PA.SinkFX(F.BaseLocation.AbsX.InterfaceValue);
                                            y1 = _PA.SinkFY(F.BaseLocation.AbsZ.InterfaceValue);
                                            x2 = _PA.SinkFX(F.EndOfStack.AbsX.InterfaceValue);
                                            y2 = _PA.SinkFY(F.EndOfStack.AbsZ.InterfaceValue);
                                            break;
                                        }

                                    case globals.fswGridOrientation.goYZ:
                                        {
                                            x1 = _PA.SinkFX(F.BaseLocation.AbsY.InterfaceValue);
                                            y1 = _PA.SinkFY(F.BaseLocation.AbsZ.InterfaceValue);
                                            x2 = _PA.SinkFX(F.EndOfStack.AbsY.InterfaceValue);
                                            y2 = _PA.SinkFY(F.EndOfStack.AbsZ.InterfaceValue);
                                            break;
                                        }

                                    // DownwindDistance returns a value in unit manager length
                                    // units, converted to interface units before mapping so it
                                    // matches the axis range.
                                    case globals.fswGridOrientation.goDZ:
                                        {
                                            double xv = I.DownwindDistance(F.BaseLocation.AsFSEVector);
                                            x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                            y1 = _PA.SinkFY(F.BaseLocation.AbsZ.InterfaceValue);
                                            xv = I.DownwindDistance(F.EndOfStack.AsFSEVector);
                                            x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                            y2 = _PA.SinkFY(F.EndOfStack.AbsZ.InterfaceValue);
                                            break;
                                        }
                                }
                                //
                                //
                                if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                                {
                                    // ClipLine may shorten the segment to the frame and returns
                                    // false when it lies wholly to one side outside, in which case
                                    // nothing is drawn.
                                    Pen P = new Pen(_opt.StackColour, (float)_opt.StackThick);
                                    G.DrawLine(P, x1, y1, x2, y2);
                                }

                                //
                                // Now show the flame. Don't do this for a wind rose plot
                                if (T.GetFlameY(0) != null && !T.GetFlameY(0).IsUnknown && _plotFlame && I.GridOrientation != globals.fswGridOrientation.goWR)
                                {
                                    // FlameShapeSize points give FlameShapeSize - 1 segments, so j
                                    // stops one short and each pass joins point j to j+1. The gate
                                    // checks only flame point 0 for a known Y.
                                    for (int j = 0, loopTo = T.FlameShapeSize - 2; j <= loopTo; j++)
                                    {                 // one less than shape size because we are drawing lines
                                        switch (I.GridOrientation)
                                        {
                                            case globals.fswGridOrientation.goXY:
                                            case globals.fswGridOrientation.goWR:
                                                {
                                                    x1 = _PA.SinkFX(T.GetFlameY(j).InterfaceValue);
                                                    y1 = _PA.SinkFY(T.GetFlameX(j).InterfaceValue);
                                                    x2 = _PA.SinkFX(T.GetFlameY(j + 1).InterfaceValue);
                                                    y2 = _PA.SinkFY(T.GetFlameX(j + 1).InterfaceValue);
                                                    break;
                                                }

                                            case globals.fswGridOrientation.goXZ:
                                                {
                                                    x1 = _PA.SinkFX(T.GetFlameX(j).InterfaceValue);
                                                    y1 = _PA.SinkFY(T.GetFlameZ(j).InterfaceValue);
                                                    x2 = _PA.SinkFX(T.GetFlameX(j + 1).InterfaceValue);
                                                    y2 = _PA.SinkFY(T.GetFlameZ(j + 1).InterfaceValue);
                                                    break;
                                                }

                                            case globals.fswGridOrientation.goYZ:
                                                {
                                                    x1 = _PA.SinkFX(T.GetFlameY(j).InterfaceValue);
                                                    y1 = _PA.SinkFY(T.GetFlameZ(j).InterfaceValue);
                                                    x2 = _PA.SinkFX(T.GetFlameY(j + 1).InterfaceValue);
                                                    y2 = _PA.SinkFY(T.GetFlameZ(j + 1).InterfaceValue);
                                                    break;
                                                }

                                            case globals.fswGridOrientation.goDZ:
                                                {
                                                    // The DZ case reads flame points through
                                                    // FlameShape[j] for the downwind distance but takes
                                                    // Z from GetFlameZ.
                                                    double xv = I.DownwindDistance(T.FlameShape[j].AsFSEVector);
                                                    x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                                    y1 = _PA.SinkFY(T.GetFlameZ(j).InterfaceValue);
                                                    xv = I.DownwindDistance(T.FlameShape[j + 1].AsFSEVector);
                                                    x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                                    y2 = _PA.SinkFY(T.GetFlameZ(j + 1).InterfaceValue);
                                                    break;
                                                }
                                        }
                                        //
                                        //
                                        if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                                        {
                                            // Every flame segment uses the same colour and
                                            // thickness, from the options.
                                            Pen P = new Pen(_opt.FlameColour, (float)_opt.FlameThick);
                                            G.DrawLine(P, x1, y1, x2, y2);
                                        }
                                    }
                                }

                                //
                                // Tip
                                if (!T.TipEndY.IsUnknown && !F.EndOfStack.AbsY.IsUnknown)
                                {
                                    // The tip is drawn from the stack top to the tip end, using
                                    // the same projection as the stack.
                                    switch (I.GridOrientation)
                                    {
                                        case globals.fswGridOrientation.goXY:
                                        case globals.fswGridOrientation.goWR:
                                            {
                                                x1 = _PA.SinkFX(F.EndOfStack.AbsY.InterfaceValue);
                                                y1 = _PA.SinkFY(F.EndOfStack.AbsX.InterfaceValue);
                                                x2 = _PA.SinkFX(T.TipEndY.InterfaceValue);
                                                y2 = _PA.SinkFY(T.TipEndX.InterfaceValue);
                                                break;
                                            }

                                        case globals.fswGridOrientation.goXZ:
                                            {
                                                x1 = _PA.SinkFX(F.EndOfStack.AbsX.InterfaceValue);
                                                y1 = _PA.SinkFY(F.EndOfStack.AbsZ.InterfaceValue);
                                                x2 = _PA.SinkFX(T.TipEndX.InterfaceValue);
                                                y2 = _PA.SinkFY(T.TipEndZ.InterfaceValue);
                                                break;
                                            }

                                        case globals.fswGridOrientation.goYZ:
                                            {
                                                x1 = _PA.SinkFX(F.EndOfStack.AbsY.InterfaceValue);
                                                y1 = _PA.SinkFY(F.EndOfStack.AbsZ.InterfaceValue);
                                                x2 = _PA.SinkFX(T.TipEndY.InterfaceValue);
                                                y2 = _PA.SinkFY(T.TipEndZ.InterfaceValue);
                                                break;
                                            }

                                        case globals.fswGridOrientation.goDZ:
                                            {
                                                double xv = I.DownwindDistance(F.EndOfStack.AsFSEVector);
                                                x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                                y1 = _PA.SinkFY(F.EndOfStack.AbsZ.InterfaceValue);
                                                xv = I.DownwindDistance(T.EndOfTip.AsFSEVector);
                                                x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                                y2 = _PA.SinkFY(T.EndOfTip.AbsZ.InterfaceValue);
                                                break;
                                            }
                                    }
                                    //
                                    if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                                    {
                                        // If the end of stack and the tip are the same, use an ellipse
                                        if (System.Math.Abs(x1 - x2) < _opt.TipThick && System.Math.Abs(y1 - y2) < _opt.TipThick)
                                        {
                                            // When both ends lie within TipThick device units of
                                            // each other, a line would be almost invisible. A
                                            // filled circle of diameter TipThick is drawn centred
                                            // on the midpoint instead, so a tip ending at the
                                            // stack top still shows.
                                            RectangleF R = new RectangleF((x1 + x2) / 2f - _opt.TipThick / 2,
                                                (y1 + y2) / 2f - _opt.TipThick / 2, (float)_opt.TipThick, (float)_opt.TipThick);
                                            G.FillEllipse(new SolidBrush(_opt.TipColour), R);
                                        }
                                        else
                                        {
                                            // Longer tips are drawn as a line TipThick wide.
                                            Pen P = new Pen(_opt.TipColour, (float)_opt.TipThick);
                                            G.DrawLine(P, x1, y1, x2, y2);
                                        }
                                    }
                                }
                            }

                            // Clears only the local stack reference; the next tip looks up its
                            // own.
                            F = null;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Draws each contour section as polylines, breaking it where it leaves the data frame and
        /// clipping the entry and exit segments to the frame edge. Set is indexed by each section's
        /// ContourNum; a LineWidth of 0 hides that contour.
        /// </summary>
        public void PlotContours(System.Drawing.Graphics G, contour Con, fswIsoPlotOptions.isoContour[] Set)
        {
            try
            {
                //
                // This function plots the contour lines generated by the generateContours method. It is assumed
                // that the contour structure contains all the lines generated with the contour container at the value
                // of the first element
                contour.conSection CS;
                // Sections are walked with FirstSection then NextSection on the contour object, so
                // the traversal state lives in Con and a second walk must start again from
                // FirstSection.
                CS = Con.FirstSection;
                //
                //
                float cx1, cx2, cy1, cy2;
                // px, py hold the unclipped device position of the previous point, so clipping one
                // segment never shifts the start of the next.
                float px = 0f, py = 0f;
                int conNum;
                //
                var L = new PointF[Con.MaxPoints];
                // L is sized to Con.MaxPoints, which must be at least the largest section's Npts.
                // It buffers the current visible run of points, written from index 0 after each
                // break.
                for (; CS != null; CS = Con.NextSection)
                {
                    // Use ContourNum to get the contour number
                    int NPTS = CS.Npts;
                    // ContourNum selects the style from Set and, when labelling is on, the
                    // character of globals.IsoLabels drawn at the run's first point.
                    conNum = CS.ContourNum;
                    //
                    // Now draw the real points
                    if (Set[conNum].LineWidth > 0 && NPTS > 0)
                    {
                        // fy is the section index at which the current run begins in L, so point j
                        // goes into L[j - fy].
                        int fy = 0;
                        // doit records whether the previous segment had a visible part, which
                        // decides whether a clipped entry point must be inserted.
                        bool doit = true;
                        for (int j = 0, loopTo = NPTS - 1; j <= loopTo; j++)
                        {
                            if (j > 0)
                            {
                                // The segment runs from the previous unclipped point to this one;
                                // both are clipped copies so px, py stay unclipped.
                                cx1 = px;
                                cy1 = py;
                                cx2 = _PA.SinkFX(CS.Axis2Values[j]);
                                cy2 = _PA.SinkFY(CS.Axis1Values[j]);
                                px = cx2;
                                py = cy2;
                                //
                                // We used to exclude the point if the segment was outside the box altogether
                                // now we clip the segment. The exception exists when we are plotting the
                                // first or last segment.
                                if (!doit)
                                {
                                    // Coming back into view after a break: the clipped entry point
                                    // is stored first, and fy is reduced by one so the current
                                    // point lands in the next slot.
                                    doit = ClipLine(ref cx1, ref cy1, ref cx2, ref cy2);
                                    if (doit)
                                    {
                                        // Example: a break at j = 5 sets fy = 6; at j = 6 the
                                        // entry point goes to L[0], fy becomes 5, and the clipped
                                        // current point goes to L[1].
                                        L[j - fy].X = cx1;
                                        L[j - fy].Y = cy1;
                                        fy--;
                                    }
                                }
                                else
                                {
                                    // Inside a run, only the clipped end point is kept, so a
                                    // segment leaving the frame ends the run at the frame edge.
                                    doit = ClipLine(ref cx1, ref cy1, ref cx2, ref cy2);
                                }
                            }
                            else
                            {
                                cx2 = _PA.SinkFX(CS.Axis2Values[j]);
                                cy2 = _PA.SinkFY(CS.Axis1Values[j]);
                                px = cx2;
                                py = cy2;
                                // Clipping a point against itself only tests whether the first
                                // point lies within the frame; it is not moved.
                                doit = ClipLine(ref cx2, ref cy2, ref cx2, ref cy2);
                            }
                            //
                            if (doit)
                            {
                                // Stores the visible end of the segment in the run.
                                L[j - fy].X = cx2;
                                L[j - fy].Y = cy2;
                            }
                            else
                            {
                                // A segment with no visible part ends the run; runs with at least
                                // one buffered point are drawn before the buffer restarts.
                                if (j != fy && Set[conNum].LineWidth > 0)
                                {
                                    // Copies the run's j - fy points out of L, because DrawLines
                                    // takes the whole array it is given.
                                    PointF[] l1 = new PointF[j - fy];
                                    for (int jj = 0, loopTo1 = j - fy - 1; jj <= loopTo1; jj++)
                                        l1[jj] = L[jj];
                                    Pen PP = new Pen(Set[conNum].Colour, Set[conNum].LineWidth);
                                    PP.DashStyle = generics.GetDashStyle(Set[conNum].LineStyle);
                                    G.DrawLines(PP, l1);
                                    if (_labelIso)
                                    {
                                        // One character per contour number, taken by position from
                                        // globals.IsoLabels, drawn centred on the first point of
                                        // the run.
                                        string G1 = globals.IsoLabels.Substring(conNum, 1);
                                        Font F2 = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);
                                        StringFormat format = new StringFormat();
                                        format.LineAlignment = StringAlignment.Center;
                                        format.Alignment = StringAlignment.Center;
                                        Brush bldr = Brushes.Black;
                                        G.DrawString(G1, F2, bldr, l1[0].X, l1[0].Y, format);
                                    }
                                }
                                // The next run starts after this point, at L[0].
                                fy = j + 1;
                            }
                        }
                        //
                        if (Set[conNum].LineWidth > 0 && NPTS - fy > 0)
                        {
                            // Draws what is left of the run after the last point; it is empty when
                            // the final segment was invisible, since fy is then NPTS.
                            PointF[] l1 = new PointF[NPTS - fy];
                            for (int jj = 0, loopTo2 = NPTS - fy - 1; jj <= loopTo2; jj++)
                                l1[jj] = L[jj];
                            Pen PP = new Pen(Set[conNum].Colour, Set[conNum].LineWidth);
                            PP.DashStyle = generics.GetDashStyle(Set[conNum].LineStyle);
                            G.DrawLines(PP, l1);
                            if (_labelIso)
                            {
                                string G1 = globals.IsoLabels.Substring(conNum, 1);
                                Font F2 = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);
                                StringFormat format = new StringFormat();
                                format.LineAlignment = StringAlignment.Center;
                                format.Alignment = StringAlignment.Center;
                                Brush bldr = Brushes.Black;
                                G.DrawString(G1, F2, bldr, l1[0].X, l1[0].Y, format);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the drawing of the remaining sections. It is passed to a new
                // fsexFlaresimException that is not thrown here, so the caller sees a normal
                // return.
                new fsexFlaresimException(ex.Message, ex);
            }
        }


        /// <summary>
        /// Builds one closed region per contour index 0..9 from the section paths PathGenerator
        /// links together, then fills them from the highest index down. Each lower region is filled
        /// only where it lies outside the region filled just before it, so each colour shows a
        /// band. Fills use Set colours with the FillTransparency alpha.
        /// </summary>
        public void FillContours(System.Drawing.Graphics G, contour Con, fswIsoPlotOptions.isoContour[] Set)
        {
            // PathGenerator works on the contour object; ExtractSummaries must run before
            // BuildPaths and the path queries below.
            PathGenerator P = new PathGenerator(Con);
            RectangleF PlotArea = new RectangleF(_PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax), (float)(_PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin)), (float)(_PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax)));
            P.ExtractSummaries();
            // C[I] holds the finished region for contour index I, or null when that contour adds
            // nothing.
            Region[] C = new Region[10];
            for (int I = 0; I < 10; I++)
            {
                // Builds paths for all ten indices before any are read.
                P.BuildPaths(I);
            }

            for (int I = 0; I < 10; I++)
            {
                // A negative contour number falls back to the index itself, so Set is then read at
                // I.
                int CN = P.GetContourNumber(I);
                if (CN < 0)
                {
                    CN = I;
                }
                if (CN >= 0)
                {
                    if (Set[CN].LineWidth > 0)
                    {
                        // Make a new path of all the lines in a close-curve
                        Region RContour = null;
                        Region RInside = null;
                        bool diamond = false;
                        // A contour may need several closed paths, for example separate islands or
                        // holes.
                        int NP = P.GetNumPaths(I);
                        if (NP > 0)
                        {
                            for (int II = 0; II < NP; II++)
                            {
                                var GP = new GraphicsPath();
                                // Section numbers are signed and 1-based: 0 ends the chain, a
                                // negative n adds section -n-1 reversed and a positive n adds
                                // section n-1 forwards. Example: -3 adds section 2 backwards.
                                var n = P.GetFirstSectionNumber(I, II);
                                while (n != 0)
                                {
                                    if (n < 0)
                                    {
                                        var CS = Con.GetSection(-n - 1);
                                        AddReverseSectionToPath(CS, GP);
                                    }
                                    else
                                    {
                                        var CS = Con.GetSection(n - 1);
                                        AddSectionToPath(CS, GP);
                                    }
                                    n = P.GetNextSectionNumber(I, II);
                                }
                                // Add in the extra points at the start and end if needed
                                AddExtraPointsToPath(P.GetExtraPoints(I, II), GP);
                                //
                                GP.CloseFigure();
                                // A path with no extra points closes on itself inside the plot, so
                                // CheckInterior decides whether it bounds the high side of the
                                // contour or a hole.
                                if (P.GetExtraPoints(I, II) is null)
                                {
                                    // A result of 0 means the path had no points; the whole method
                                    // returns at once and nothing is filled, including indices
                                    // already processed.
                                    int intTest = CheckInterior(Con, I, GP);
                                    if (intTest == 0)
                                    {
                                        // It can happen that the interior function can cause you to exit the class
                                        // This is a safeguard. Would error in ws version.
                                        return;
                                    }
                                    else if (intTest == -1)
                                    {
                                        // Holes are merged into RInside and removed from the
                                        // contour region afterwards.
                                        if (RInside is null)
                                            RInside = new Region(GP);
                                        else
                                            RInside.Union(GP);
                                    }
                                    else
                                    {
                                        // Paths enclosing values at or above the contour value are
                                        // merged into RContour.
                                        if (RContour is null)
                                            RContour = new Region(GP);
                                        else
                                            RContour.Union(GP);
                                    }
                                }
                                else if (RContour is null)
                                {
                                    // A path with extra points has been closed along the plot
                                    // boundary; the first one starts RContour, and three extra
                                    // points mark it as a diamond shape.
                                    RContour = new Region(GP);
                                    if (P.GetExtraPoints(I, II).Count == 3)
                                    {
                                        diamond = true;
                                    }
                                }
                                else if (P.GetExtraPoints(I, II).Count == 3 & diamond != false)
                                {
                                    // When a diamond has already been seen, another three-point
                                    // path is intersected rather than merged, keeping only the
                                    // area both paths share.
                                    RContour.Intersect(GP);
                                }
                                else
                                {
                                    // Other boundary-closed paths are merged, and a three-point
                                    // one here also sets the diamond flag.
                                    RContour.Union(GP);
                                    if (P.GetExtraPoints(I, II).Count == 3)
                                        diamond = true;
                                }
                            }
                            // Store the result in C
                            if (RContour != null)
                            {
                                // Holes are cut out before the region is stored; a clone is kept
                                // so later changes to RContour cannot alter it.
                                if (RInside != null)
                                    RContour.Exclude(RInside);
                                C[I] = RContour.Clone();
                            }
                            else if (RInside != null)
                            {
                                // With only holes and no outer path, the whole data rectangle
                                // minus the holes is filled.
                                C[I] = new Region(PlotArea);
                                C[I].Exclude(RInside);
                            }
                        }
                    }
                }
            }
            //
            // Step 2 done - time to plot
            Region RC = null;
            Region RC2 = null;
            int j = 10;
            // Finds the highest index with a region; j ends one below the index where the search
            // stopped.
            while (RC is null && j > 0)
            {
                j -= 1;
                RC = C[j];
            }
            //
            if (RC is null)
            {
                // No contours plotted
                return;
            }
            //
            int k = P.GetContourNumber(j);
            // FillTransparency is used as the alpha channel, 0 to 255, for every band.
            int TR = _opt.FillTransparency.Value;
            SolidBrush B = new SolidBrush(Color.FromArgb(TR, Set[k].Colour));
            // The drawn copy is clipped to the data rectangle, so regions built from the extra
            // points cannot spill into the margins.
            Region RD = RC.Clone();
            RD.Intersect(PlotArea);
            G.FillRegion(B, RD);
            // 
            bool done = false;
            int i = j;
            // Walks down from j; empty indices are skipped and each filled index becomes the new
            // upper neighbour.
            while (!done)
            {
                i -= 1;
                if (i < 0)
                    done = true;
                else
                {
                    RC2 = C[i];
                    if (RC2 != null)
                    {
                        Region TR2 = RC2.Clone();
                        // Removes only the region filled just before, so each lower band shows
                        // where it extends beyond that region. Example: with C[8] and C[5] set,
                        // C[8] is filled first, then C[5] minus C[8].
                        TR2.Exclude(RC);
                        TR2.Intersect(PlotArea);
                        k = P.GetContourNumber(i);
                        B = new SolidBrush(Color.FromArgb(TR, Set[k].Colour));
                        G.FillRegion(B, TR2);
                        // Keeps a copy of the full region, not the band, as the area the next
                        // lower index must exclude.
                        RC = RC2.Clone();
                        RC2 = null;
                        j = i;
                    }
                }
            }
        }

        /// <summary>
        /// Appends a section's points in stored order, mapped to device coordinates, with Axis2
        /// values across and Axis1 values up.
        /// </summary>
        private void AddSectionToPath(contour.conSection CS, GraphicsPath GP)
        {
            int NPTS = CS.Npts;
            PointF[] L = new PointF[NPTS];
            for (int j = 0, loopTo = NPTS - 1; j <= loopTo; j++)
            {
                float fx = _PA.SinkFX(CS.Axis2Values[j]);
                float fy = _PA.SinkFY(CS.Axis1Values[j]);
                L[j] = new PointF(fx, fy);
            }
            // AddLines joins these points to the current open figure, so consecutive sections form
            // one continuous outline.
            GP.AddLines(L);
        }
        /// <summary>
        /// Same as AddSectionToPath but reads the points from last to first, so a section can be
        /// joined from its far end.
        /// </summary>
        private void AddReverseSectionToPath(contour.conSection CS, GraphicsPath GP)
        {
            int NPTS = CS.Npts;
            PointF[] L = new PointF[NPTS];
            // js fills L from the front while j reads from the back.
            int js = 0;
            for (int j = NPTS - 1; j >= 0; j -= 1)
            {
                float fx = _PA.SinkFX(CS.Axis2Values[j]);
                float fy = _PA.SinkFY(CS.Axis1Values[j]);
                L[js] = new PointF(fx, fy);
                js += 1;
            }
            GP.AddLines(L);
        }

        // Function to add the extra points to the standard contours
        private void AddExtraPointsToPath(List<PointF> Points, GraphicsPath GP)
        {
            // A null list means the path needs no boundary points.
            if (Points is null)
                return; // do nothing if list is null
            int NPTS = Points.Count;
            // One extra slot is reserved so the added lines start from the path's current end.
            PointF[] L = new PointF[NPTS + 1];
            // On an empty path, the first extra point doubles as the start, giving a zero-length
            // first segment.
            if (GP.PointCount == 0)
                L[0] = new PointF(_PA.SinkFX(Points[0].X), _PA.SinkFY(Points[0].Y));
            else
                L[0] = GP.GetLastPoint();
            // Extra points are in source coordinates and are mapped like section points.
            for (int j = 0, loopTo = NPTS - 1; j <= loopTo; j++)
            {
                float fx = _PA.SinkFX(Points[j].X);
                float fy = _PA.SinkFY(Points[j].Y);
                L[j + 1] = new PointF(fx, fy);
            }
            GP.AddLines(L);
        }
        /// <summary>
        /// Decides which side of a closed contour path holds the higher field values by sampling
        /// the field at the centroid of the path points and just inside its four extreme points.
        /// Returns 1 when most samples are at or above the contour value, -1 otherwise, and 0 for a
        /// path with no points.
        /// </summary>
        private int CheckInterior(contour Con, int ConIdx, GraphicsPath GP)
        {
            // We are checking for geometries that would create areas outside the plot area
            double avx = 0.0;
            double avy = 0.0;
            // Sentinels start out of range, so the first point replaces each extreme.
            PointF minx = new PointF(1e38f, 0f);
            PointF maxx = new PointF(-1e38f, 0f);
            PointF miny = new PointF(0f, 1e38f);
            PointF maxy = new PointF(0f, -1e38f);

            int pts = 0;
            // Extremes and the centroid come from the flattened path points in device coordinates.
            foreach (PointF p in GP.PathPoints)
            {
                if (p.X < minx.X)
                    minx = p;
                if (p.X > maxx.X)
                    maxx = p;
                if (p.Y < miny.Y)
                    miny = p;
                if (p.Y > maxy.Y)
                    maxy = p;
                avx = avx + p.X;
                avy = avy + p.Y;
                pts += 1;
            }

            // FillContours treats 0 as a signal to stop filling.
            if (pts == 0)
            {
                return 0; // how did we get here?
            }
            else
            {
                // The centroid is the plain mean of the points, not an area-weighted centre.
                var c = new PointF((float)avx / pts, (float)avy / pts); // This is the centroid of the points from the region
                                                                            // The result is positive if the contour value is less than or equal to its value at a point
                int intOut = 0;
                // Five samples are taken in all, so a tie is impossible; 1 results when at least
                // three are at or above the contour value.
                int intIn = 0;
                double px, py, cx, cy, cval;

                cx = _PA.SourceX(c.X);
                cy = _PA.SourceY(c.Y);
                // ConIdx indexes the contour values directly, with the same index FillContours
                // passes in.
                cval = Con.ConValues[ConIdx];

                // Center point
                if (cval <= Con.GetValueAt(_PA.SourceX(c.X), _PA.SourceY(c.Y)))
                {
                    intOut += 1;
                }
                else
                {
                    intIn += 1;
                }

                // Point away from minx
                px = _PA.SourceX(minx.X);
                py = _PA.SourceY(minx.Y);
                cval = Con.ConValues[ConIdx];
                // Each extreme point is moved 1% of the way toward the centroid before sampling,
                // so the sample falls just inside the path. Example: px 100 and cx 50 give 99.5.
                if (cval <= Con.GetValueAt(px - (px - cx) * 0.01d, py - (py - cy) * 0.01d))
                {
                    intOut += 1;
                }
                else
                {
                    intIn += 1;
                }

                // Point away from maxx
                px = _PA.SourceX(maxx.X);
                py = _PA.SourceY(maxx.Y);
                cval = Con.ConValues[ConIdx];
                if (cval <= Con.GetValueAt(px - (px - cx) * 0.01d, py - (py - cy) * 0.01d))
                {
                    intOut += 1;
                }
                else
                {
                    intIn += 1;
                }

                // Point away from miny
                px = _PA.SourceX(miny.X);
                py = _PA.SourceY(miny.Y);
                cval = Con.ConValues[ConIdx];
                if (cval <= Con.GetValueAt(px - (px - cx) * 0.01d, py - (py - cy) * 0.01d))
                {
                    intOut += 1;
                }
                else
                {
                    intIn += 1;
                }

                // Point away from maxy
                px = _PA.SourceX(maxy.X);
                py = _PA.SourceY(maxy.Y);
                cval = Con.ConValues[ConIdx];
                if (cval <= Con.GetValueAt(px - (px - cx) * 0.01d, py - (py - cy) * 0.01d))
                {
                    intOut += 1;
                }
                else
                {
                    intIn += 1;
                }

                // Make the decision
                if (intIn <= intOut)
                {
                    // The area is inside the contour line
                    return 1;
                }
                else
                    return -1;

            }

            
        }
        /// <summary>
        /// For each active shield, asks it for the segments where it meets the plot plane and draws
        /// them clipped to the data frame. Exceptions are handled the same way as in PlotContours.
        /// </summary>
        private void PlotShields(System.Drawing.Graphics G)
        {
            try
            {
                float x1 = 0f, x2 = 1f,
                      y1 = 0f, y2 = 1f;
                //
                if (_opt.ShieldDisplay)
                {
                    var Q = _isoObj.GetCase();
                    foreach (fswShield S in Q.Shields)
                    {
                        var A = new List<fswXYZ>();
                        var B = new List<fswXYZ>();
                        //
                        if (S.IsActive)
                        {
                            //
                            // Now find the shield intercepts
                            IIsopleth I = (IIsopleth)this._isoObj;
                            // FindIntercepts fills A with start points and B with end points,
                            // pairing them by index, and returns how many pairs exist.
                            int nInter = S.FindIntercepts(I, A, B);
                            //
                            if (nInter > 0)
                            {
                                // Segment j runs from A[j] to B[j].
                                for (int j = 0, loopTo = nInter - 1; j <= loopTo; j++)
                                {
                                    fswXYZ P1 = A[j];
                                    fswXYZ P2 = B[j];
                                    //
                                    switch (I.GridOrientation)
                                    {
                                        // Same projection as stacks: XY and wind rose put world Y
                                        // across and world X up.
                                        case globals.fswGridOrientation.goXY:
                                        case globals.fswGridOrientation.goWR:
                                            {
                                                x1 = _PA.SinkFX(P1.Y.InterfaceValue);
                                                y1 = _PA.SinkFY(P1.X.InterfaceValue);
                                                x2 = _PA.SinkFX(P2.Y.InterfaceValue);
                                                y2 = _PA.SinkFY(P2.X.InterfaceValue);
                                                break;
                                            }

                                        case globals.fswGridOrientation.goXZ:
                                            {
                                                x1 = _PA.SinkFX(P1.X.InterfaceValue);
                                                y1 = _PA.SinkFY(P1.Z.InterfaceValue);
                                                x2 = _PA.SinkFX(P2.X.InterfaceValue);
                                                y2 = _PA.SinkFY(P2.Z.InterfaceValue);
                                                break;
                                            }

                                        case globals.fswGridOrientation.goYZ:
                                            {
                                                x1 = _PA.SinkFX(P1.Y.InterfaceValue);
                                                y1 = _PA.SinkFY(P1.Z.InterfaceValue);
                                                x2 = _PA.SinkFX(P2.Y.InterfaceValue);
                                                y2 = _PA.SinkFY(P2.Z.InterfaceValue);
                                                break;
                                            }

                                        case globals.fswGridOrientation.goDZ:
                                            {
                                                double xv = I.DownwindDistance(P1.AsFSEVector);
                                                x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                                y1 = _PA.SinkFY(P1.Z.InterfaceValue);
                                                xv = I.DownwindDistance(P2.AsFSEVector);
                                                x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, xv));
                                                y2 = _PA.SinkFY(P2.Z.InterfaceValue);
                                                break;
                                            }
                                    }
                                    //
                                    if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                                    {
                                        // Every shield segment uses the shield colour and
                                        // thickness.
                                        Pen P = new Pen(_opt.ShieldColour, (float)_opt.ShieldThick);
                                        G.DrawLine(P, x1, y1, x2, y2);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Wrapped in fsexFlaresimException and not rethrown; shields after the failure are
                // not drawn.
                new fsexFlaresimException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Draws a filled circle for each receptor point that ReceptorPointsInPlot accepts,
        /// coloured by the point's colour name.
        /// </summary>
        private void PlotRPoints(System.Drawing.Graphics G)
        {
            try
            {
                if (_opt.RPointsDisplay)
                {
                    float x1 = 0f, y1 = 0f;
                    int Q = 0;
                    Color C;
                    //
                    IIsopleth I = (IIsopleth)this._isoObj;
                    // ReceptorPointsInPlot already keeps only active points inside the range and
                    // near the offset plane, and repeats the RPointsDisplay check.
                    foreach (fswRPoint R in ReceptorPointsInPlot())
                    {

                        if (R.IsActive)
                        {
                            switch (I.GridOrientation)
                            {
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    {
                                        x1 = _PA.SinkFX(R.Location.AbsY.InterfaceValue);
                                        y1 = _PA.SinkFY(R.Location.AbsX.InterfaceValue);
                                        break;
                                    }

                                case globals.fswGridOrientation.goXZ:
                                    {
                                        x1 = _PA.SinkFX(R.Location.AbsX.InterfaceValue);
                                        y1 = _PA.SinkFY(R.Location.AbsZ.InterfaceValue);
                                        break;
                                    }

                                case globals.fswGridOrientation.goYZ:
                                    {
                                        x1 = _PA.SinkFX(R.Location.AbsY.InterfaceValue);
                                        y1 = _PA.SinkFY(R.Location.AbsZ.InterfaceValue);
                                        break;
                                    }
                            }

                            //
                            C = Color.FromName(R.ColourName);
                            Q += 1;
                            // RPointsThick is the circle diameter in device units, centred on the
                            // mapped location.
                            G.FillEllipse(new SolidBrush(C),
                            new RectangleF(x1 - _opt.RPointsThick / 2, y1 - _opt.RPointsThick / 2,
                            (float)_opt.RPointsThick, (float)_opt.RPointsThick));
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Same handling as the other item methods: the exception is wrapped and not
                // thrown.
                new fsexFlaresimException(ex.Message, ex);
            }

        }

        /// <summary>
        /// Returns the active receptor points lying inside the current axis range and within 0.1
        /// interface units of the offset plane. The list is empty when receptor display is off.
        /// Relies on the ranges set by UpdateScaling or GenPlotImage.
        /// </summary>
        public List<fswRPoint> ReceptorPointsInPlot()
        {
            var F = new List<fswRPoint>();
            if (_opt.RPointsDisplay)
            {
                double x1 = 0.0, y1 = 0.0, z1 = 0.0;
                IIsopleth I = (IIsopleth)this._isoObj;
                var Q = _isoObj.GetCase();
                foreach (fswRPoint R in Q.RPoints)
                {
                    if (R.IsActive)
                    {
                        // x1, y1 are the in-plane coordinates and z1 the coordinate normal to the
                        // plane, in the same orientation order as the drawing code.
                        switch (I.GridOrientation)
                        {
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                {
                                    x1 = R.Location.AbsY.InterfaceValue;
                                    y1 = R.Location.AbsX.InterfaceValue;
                                    z1 = R.Location.AbsZ.InterfaceValue;
                                    break;
                                }

                            case globals.fswGridOrientation.goXZ:
                                {
                                    x1 = R.Location.AbsX.InterfaceValue;
                                    y1 = R.Location.AbsZ.InterfaceValue;
                                    z1 = R.Location.AbsY.InterfaceValue;
                                    break;
                                }

                            case globals.fswGridOrientation.goYZ:
                                {
                                    x1 = R.Location.AbsY.InterfaceValue;
                                    y1 = R.Location.AbsZ.InterfaceValue;
                                    z1 = R.Location.AbsX.InterfaceValue;
                                    break;
                                }
                        }

                        //
                        // Is the point outside the plotting area?
                        if (x1 >= _Xmin && x1 <= _Xmax && y1 >= _Ymin && y1 <= _Ymax && z1 >= _offsetValue - 0.1d && z1 <= _offsetValue + 0.1d)
                        {
                            // Kept only when z1 is within ±0.1 of _offsetValue; with an offset of
                            // 50, z must lie in 49.9..50.1.
                            F.Add(R);
                        }
                    }
                }
            }

            // Returns a new list each call, so callers may change it.
            return F;
        }

        /// <summary>
        /// Rejects a segment whose two ends both lie beyond the same edge of the device bounds;
        /// otherwise moves each end lying on or beyond an edge onto that edge by linear
        /// interpolation and returns true. Clipped coordinates are truncated to whole device units.
        /// </summary>
        private bool ClipLine(ref float x1, ref float y1, ref float x2, ref float y2){
            // Each nested test passes when at least one end is on the inner side of that edge.
            if (x1 >= _minXpa || x2 >= _minXpa)
            {
                // The test fails if BOTH coordinates are to the left of the clip box minimum (x-direction)
                if (x1 <= _maxXpa || x2 <= _maxXpa)
                {
                    // The test fails if BOTH coordinates are to the right of the clip box maximum (x-direction)
                    if (y1 >= _minYpa || y2 >= _minYpa)
                    {
                        // The test fails if BOTH coordinates are below of the clip box minimum (y-direction)
                        if (y1 <= _maxYpa || y2 <= _maxYpa)
                        {
                            // The test fails if BOTH coordinates are above the clip box maximum (y-direction)
                            //
                            // We did not fail, so one or more of the points are in the cliping area and need to be plotted.
                            // But we need to clip the line segment to the visible area, a simple clipping algorithm
                            //  that handles only convex polygons (rectangles).
                            if (x1 <= _minXpa)
                            {
                                // Example: bounds x 10..110 and the segment (0,50)-(20,70) give y1
                                // = 50 + 10/20 * 20 = 60 and x1 = 10.
                                y1 = (int)(y1 + (_minXpa - x1) / (x2 - x1) * (y2 - y1));
                                // Casting to int drops the fraction, so a clipped point can move
                                // up to one unit inward or outward.
                                x1 = (int)_minXpa;
                            }
                            if (x2 <= _minXpa)
                            {
                                y2 = (int)(y2 + (_minXpa - x2) / (x1 - x2) * (y1 - y2));
                                x2 = (int)_minXpa;
                            }
                            if (x1 >= _maxXpa)
                            {
                                y1 = (int)(y1 + (_maxXpa - x1) / (x2 - x1) * (y2 - y1));
                                x1 = (int)_maxXpa;
                            }
                            if (x2 >= _maxXpa)
                            {
                                y2 = (int)(y2 + (_maxXpa - x2) / (x1 - x2) * (y1 - y2));
                                x2 = (int)_maxXpa;
                            }
                            // The Y tests use the X values already changed above, so an end beyond
                            // a corner is moved onto both edges in turn.
                            if (y1 <= _minYpa)
                            {
                                x1 = (int)(x1 + (_minYpa - y1) / (y2 - y1) * (x2 - x1));
                                y1 = (int)_minYpa;
                            }
                            if (y2 <= _minYpa)
                            {
                                x2 = (int)(x2 + (_minYpa - y2) / (y1 - y2) * (x1 - x2));
                                y2 = (int)_minYpa;
                            }
                            if (y1 >= _maxYpa)
                            {
                                x1 = (int)(x1 + (_maxYpa - y1) / (y2 - y1) * (x2 - x1));
                                y1 = (int)_maxYpa;
                            }
                            if (y2 >= _maxYpa)
                            {
                                x2 = (int)(x2 + (_maxYpa - y2) / (y1 - y2) * (x1 - x2));
                                y2 = (int)_maxYpa;
                            }

                            // OK we found something to draw ...
                            return true;
                        }
                        // At least one y-value is above the plot area
                        else
                            return false;
                    }
                    // At least one y-value is below the plot area
                    else
                        return false;
                }
                // At least one x-value is to the right of the plot area
                else
                    return false;
            }
            // At least one x-value is to the left of the plot area
            else
                return false;
        }


        /// <summary>
        /// Renders a margin-free PNG into Buf: the source extents equal the axis range exactly,
        /// then the overlay and, when FillContours is set in the options, the filled contours are
        /// drawn. Contour lines, axes and fixed items are not drawn. It overwrites the shared
        /// bounds, so UpdateScaling must run again before drawing a framed plot.
        /// </summary>
        public void GenPlotImage(MemoryStream Buf, contour Con, fswIsoPlotOptions.isoContour[] Set)
        {
            _Xmin = _plotAxis2.MinValue.InterfaceValue;
            _Xmax = _plotAxis2.MaxValue.InterfaceValue;
            _Ymin = _plotAxis1.MinValue.InterfaceValue;
            _Ymax = _plotAxis1.MaxValue.InterfaceValue;
            // Unlike UpdateScaling there is no padding or squaring, so the data fills the whole
            // mapped area.
            _PA.SetSourceExtents(_Xmin, _Ymin, _Xmax, _Ymax);
            // The bounds are widened by 0.1 device units so points exactly on the edge pass
            // ClipLine unchanged.
            _minXpa = _PA.SinkX(_Xmin) - 0.1d;
            _maxXpa = _PA.SinkX(_Xmax) + 0.1d;
            _minYpa = _PA.SinkY(_Ymin) - 0.1d;
            _maxYpa = _PA.SinkY(_Ymax) + 0.1d;
            double temp;
            // Same swap as UpdateScaling, so min is never above max after the padding.
            if (_minXpa > _maxXpa)
            {
                temp = _maxXpa;
                _maxXpa = _minXpa;
                _minXpa = temp;
            }
            if (_minYpa > _maxYpa)
            {
                temp = _maxYpa;
                _maxYpa = _minYpa;
                _minYpa = temp;
            }
            // The bitmap size is the truncated upper device bounds, so it covers the data only
            // when the mapper's device origin is at 0.
            var I = new Bitmap((int)_maxXpa, (int)_maxYpa);
            Graphics G = Graphics.FromImage(I);
            G.Clear(Color.White);
            // The overlay goes first so the semi-transparent fills lie over it.
            if (((IIsopleth)_isoObj).ShowOverlay.Value)
                AddOverlay(G);
            // if the plot is configured, then plot any Contour fills
            if (PlotOptions.FillContours)
                FillContours(G, Con, Set);
            // The image is written at the stream's current position; Buf stays open for the
            // caller.
            I.Save(Buf, ImageFormat.Png);
        }
        #endregion


    }
}
