/*
 * Lays out an isopleth plot and draws it into an fswDxfModel. UpdateScaling reads the two axes:
 * Axis2 gives the horizontal range and Axis1 the vertical. From them it sets the data rectangle, a
 * padded square source extent on the coordinate mapper, and the ordered clip bounds. DrawAxes,
 * ClipLine and ReceptorPointsInPlot all read those fields, so UpdateScaling must run after the
 * axes and PlotOptions are set and before PlotFixedItems or PlotContours. Every flare, tip, flame,
 * shield and contour segment passes through ClipLine, which trims it to the data rectangle before
 * it is drawn.
 */
using Flaresim.ErrorHandling;

using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

using WW.Cad;


namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Holds the source isopleth object, the display options, the axis titles and units, and the
    /// extents derived from the axes for one plot.
    /// </summary>
    public class isoplot2dxf
    {
        /// <summary>
        /// Cast to IIsopleth wherever the grid orientation or downwind distance is needed; its
        /// GetCase() supplies the tips, shields and receptor points that get drawn.
        /// </summary>
        private fswObj _isoObj;
        private string _title;
        private string _desc;
        private string _offsetText;
        private string _isoUnit;
        private string _lenUnit;
        private double _offsetValue;
        private fswGridAxis _plotAxis1;
        private fswGridAxis _plotAxis2;
        private bool _plotFlame;
        /// <summary>
        /// Set true at the end of DrawAxes; cleared through AxesOK or whenever LabelIso is
        /// assigned.
        /// </summary>
        private bool _axesOk;
        /// <summary>
        /// Receives the padded source extents in UpdateScaling and is exposed as IsoMap.
        /// </summary>
        private coordinateMapper _PA;
        private fswIsoPlotOptions _opt;
        private bool _labelIso;

        // variables below need to updated on axis changes
        private double _Xmin;
        private double _Xmax;
        private double _Ymin;
        private double _Ymax;
        /// <summary>
        /// Span of the data rectangle along each axis; DrawAxes divides these into grid intervals.
        /// </summary>
        private double _rangeX;
        private double _rangeY;
        /// <summary>
        /// The smaller of the two spans, used as the length unit for every margin and label offset,
        /// so layout scales with the data.
        /// </summary>
        private double _minRange;
        /// <summary>
        /// Clip bounds: the same values as the data limits, but swapped so that min &lt;= max even
        /// when an axis runs from high to low. ClipLine depends on that ordering.
        /// </summary>
        private double _minXpa;
        private double _maxXpa;
        private double _minYpa;
        private double _maxYpa;
        /// <summary>
        /// Ratio rangeX / rangeY, raised to 1 when smaller, so it only ever enlarges the label
        /// offsets it multiplies.
        /// </summary>
        private double _plotaspect;

        // constructor
        public isoplot2dxf(fswObj IsoObject, coordinateMapper PlotArea)
        {
            _PA = PlotArea;
            _isoObj = IsoObject;
            // New plots start with no cached axes, no contour letters, and flames shown.
            _axesOk = false;
            _labelIso = false;
            _plotFlame = true;
        }

        // setting and getting variables
        public string TitleString { get { return _title; } set { _title = value; } }
        public string DescString { get { return _desc; } set { _desc = value; } }
        public string OffsetString { get { return _offsetText; } set { _offsetText = value; } }
        public string IsoUnitString { get { return _isoUnit; } set { _isoUnit = value; } }
        public string LengthUnitString { get { return _lenUnit; } set { _lenUnit = value; } }
        public double OffsetValue { get { return _offsetValue; } set { _offsetValue = value; } }
        /// <summary>
        /// Must be assigned before UpdateScaling or any drawing, since those methods read it
        /// without a null check.
        /// </summary>
        public fswIsoPlotOptions PlotOptions { get { return _opt; } set { _opt = value; } }
        /// <summary>
        /// Axis1 drives the vertical extent and Axis2 the horizontal one.
        /// </summary>
        public fswGridAxis Axis1 { get { return _plotAxis1; } set { _plotAxis1 = value; } }
        public fswGridAxis Axis2 { get { return _plotAxis2; } set { _plotAxis2 = value; } }
        public bool PlotFlame { get { return _plotFlame; } set { _plotFlame = value; } }
        /// <summary>
        /// Either branch stores the given value, so this behaves as a plain assignment.
        /// </summary>
        public bool AxesOK { get { return _axesOk; } set { if(!value) { _axesOk = false; } else { _axesOk = value; } } }
        /// <summary>
        /// Assigning LabelIso clears AxesOK, whatever value is given.
        /// </summary>
        public bool LabelIso { get { return _labelIso; } set { _labelIso = value; AxesOK = false; } }

        // public get variables only
        public double MinRange { get { return _minRange; } }
        /// <summary>
        /// The mapper whose source extents UpdateScaling sets.
        /// </summary>
        public coordinateMapper IsoMap { get { return _PA; } }

        // update scaling variables
        public void UpdateScaling()
        {
            // see if the title and description areas are required
            double titlearea = 0.05;
            // Space settings are percentages turned into fractions of _minRange. For example,
            // TitleSpace 10 and DescSpace 5 with both shown give 0.05 + 0.10 + 0.05 = 0.20.
            if (_opt.TitleDisplay) titlearea += _opt.TitleSpace / 100.0;
            if (_opt.DescDisplay) titlearea += _opt.DescSpace / 100.0;

            // Axis2 is horizontal and Axis1 vertical here, matching the X/Y swap the drawing
            // methods apply for the XY orientation.
            _Xmin = _plotAxis2.MinValue.InterfaceValue;
            _Xmax = _plotAxis2.MaxValue.InterfaceValue;
            _Ymin = _plotAxis1.MinValue.InterfaceValue;
            _Ymax = _plotAxis1.MaxValue.InterfaceValue;
            var XminPlot = _Xmin;
            var YminPlot = _Ymin;
            var XmaxPlot = _Xmax;
            var YmaxPlot = _Ymax;
            _rangeX = _Xmax - _Xmin;
            _rangeY = _Ymax - _Ymin;

            double adjXmin, adjXmax, adjYmin, adjYmax;
            double rwidth, tbwidth, xexpand, yexpand;

            // A zero span would divide by zero in the aspect ratio. Returning here leaves
            // _minRange, _plotaspect, the mapper extents and the clip bounds at their previous
            // values, even though _Xmin.._Ymax and the ranges were already updated.
            if (generics.IsZero(_rangeX) || generics.IsZero(_rangeY)) { return; }
            _plotaspect = _rangeX / _rangeY;
            _minRange = System.Math.Min(_rangeX, _rangeY);

            // see what tick labels are required
            double rightarea = _opt.YAxisDisplay ? 0.1 + _opt.YAxisSpace / 100.0 : 0.1;
            // rightarea pads the low-X side, where the vertical axis labels sit, and leftarea pads
            // the high-X side (see how adjXmin and adjXmax use them).
            double leftarea = 0.04;
            double topbotarea = titlearea;
            // The bottom margin holds the X tick labels plus, if shown, the X axis title space.
            double bottomarea = _opt.XAxisDisplay ? 0.05 + _opt.XAxisSpace / 100.0 : 0.05;

            // adjust these for aspect ratio
            if (_plotaspect > 1.0)
            {
                // A wide plot gets its label margins scaled up. For example, rangeX 200 and rangeY
                // 100 give aspect 2, so a 0.1 right margin becomes 0.2. The left margin is not
                // scaled.
                rightarea *= _plotaspect;
                topbotarea *= _plotaspect;
                bottomarea *= _plotaspect;
            }
            else if (_plotaspect < 1)
            {
                // Tall plots keep margins unscaled; the clamp also stops later label offsets from
                // shrinking.
                _plotaspect = 1.0;
            }

            // figure out how to expand the plot
            rwidth = rightarea + leftarea;
            // The side with the smaller total margin is enlarged by the difference, so horizontal
            // and vertical padding come out equal. For example, rwidth 0.14 and tbwidth 0.10 give
            // yexpand 0.04, split half to the bottom and half to the top.
            tbwidth = topbotarea + bottomarea;
            xexpand = (tbwidth > rwidth) ? tbwidth - rwidth : 0.0;
            yexpand = (rwidth > tbwidth) ? rwidth - tbwidth : 0.0;

            // expand to match the aspect ratio while still showing the original areas
            if (_rangeY < _rangeX)
            {
                // The shorter axis is padded equally on both sides to match the longer one. For
                // example, X 0..200 and Y 0..100 become plotted Y -50..150.
                YminPlot = _Ymin - (_rangeX - _rangeY) * 0.5;
                YmaxPlot = _Ymax + (_rangeX - _rangeY) * 0.5;
            }
            else if (_rangeY > _rangeX)
            {
                XminPlot = _Xmin - (_rangeY - _rangeX) * 0.5;
                XmaxPlot = _Xmax + (_rangeY - _rangeX) * 0.5;
            }

            // x and y extents
            adjXmin = XminPlot - (rightarea + 0.5 * xexpand) * _minRange;
            adjXmax = XmaxPlot + (leftarea + 0.5 * xexpand) * _minRange;
            adjYmin = YminPlot - (bottomarea + 0.5 * yexpand) * _minRange;
            adjYmax = YmaxPlot + (topbotarea + 0.5 * yexpand) * _minRange;

            // Width and height of these extents are both max(rangeX, rangeY) + max(rwidth,
            // tbwidth) * _minRange, so the source area handed to the mapper is always square.
            _PA.SetSourceExtents(adjXmin, adjYmin, adjXmax, adjYmax);

            // Clip bounds use the unpadded data limits, so anything drawn in the margins by
            // ClipLine's callers is trimmed away.
            _minXpa = _Xmin;
            _maxXpa = _Xmax;
            _minYpa = _Ymin;
            _maxYpa = _Ymax;
            double tvar;
            if (_minXpa > _maxXpa)
            {
                tvar = _maxXpa;
                _maxXpa = _minXpa;
                _minXpa = tvar;
            }
            if (_minYpa > _maxYpa)
            {
                tvar = _maxYpa;
                _maxYpa = _minYpa;
                _minYpa = tvar;
            }
        }

        // draw the axes area, annotation and lables
        private void DrawAxes(fswDxfModel FM)
        {
            // Frame, grid and all annotation go on the background layer.
            FM.SetActiveLayer("FS-BKGRND");

            // draw rectangle
            FM.DrawRectangle(_Xmin, _Ymin, _Xmax, _Ymax);

            // text parameters
            var frmt = new System.Drawing.StringFormat();
            string s1;

            // set up grid lines if they are visible
            if (_opt.GridDisplay)
            {

                // labelling numbers
                double Xlspace = this._rangeX / (_opt.GridLines + 1);
                // GridLines interior lines split each span into GridLines + 1 equal intervals. For
                // example, 4 lines over 0..100 give spacing 20, with lines at 20, 40, 60 and 80.
                double Ylspace = this._rangeY / (_opt.GridLines + 1);

                // draw grid
                for (int ii = 1; ii <= (_opt.GridLines); ii++)
                {
                    // Only interior lines are drawn here; the rectangle above supplies the
                    // borders.
                    FM.DrawLine(_Xmin, _Ymin + ii * Ylspace, _Xmax, _Ymin + ii * Ylspace, DashStyle.Dot);
                    FM.DrawLine(_Xmin + ii * Xlspace, _Ymin, _Xmin + ii * Xlspace, _Ymax, DashStyle.Dot);
                }

                // grid lbl vtxt
                frmt.Alignment = StringAlignment.Far;
                // Labels run from 0 to GridLines + 1, so both edges are labelled. Y labels are
                // right-aligned at 1% of _minRange left of the frame.
                frmt.LineAlignment = StringAlignment.Center;
                for (int ii = 0; ii <= (_opt.GridLines + 1); ii++)
                {
                    string lbl = generics.ExtendedFormatDbl(_Ymin + ii * Ylspace, "sigfig");
                    FM.DrawString(lbl, _opt.ScaleFontSize, _Xmin - _minRange * 0.01, _Ymin + ii * Ylspace, frmt);
                }

                // grid lbl ctxt
                frmt.Alignment = StringAlignment.Center;
                // X tick labels are centred on each grid position and anchored 1% of _minRange
                // below _Ymin.
                frmt.LineAlignment = StringAlignment.Far;
                for (int ii = 0; ii <= (_opt.GridLines + 1); ii++)
                {
                    string lbl = generics.ExtendedFormatDbl(_Xmin + ii * Xlspace, "sigfig");
                    FM.DrawString(lbl, _opt.ScaleFontSize, _Xmin + ii * Xlspace, _Ymin - 0.01 * _minRange, frmt);
                }
            }

            // draw the axis labels
            if (_opt.XAxisDisplay)
            {
                frmt.Alignment = StringAlignment.Center;
                frmt.LineAlignment = StringAlignment.Center;
                // Both axis titles use the length unit. The offset lies inside the bottom margin
                // reserved in UpdateScaling, which was also multiplied by the aspect.
                s1 = _plotAxis2.Title + " [" + _lenUnit + "]";
                FM.DrawString(s1, _opt.XAxisFontSize, (_Xmin + _Xmax) / 2.0,
                              _Ymin - (0.05 + _opt.XAxisSpace / 200.0) * _minRange * _plotaspect, frmt);
            }

            if (_opt.YAxisDisplay)
            {
                // Alignment is not reset here, so it keeps whatever the earlier blocks left; that
                // is the StringFormat default when neither the grid nor the X title was drawn.
                frmt.LineAlignment = StringAlignment.Far;
                s1 = _plotAxis1.Title + " [" + _lenUnit + "]";
                // Rotated title placed 0.08 + YAxisSpace/100 of _minRange (times aspect) left of
                // the frame, inside the 0.1 + YAxisSpace/100 low-X margin.
                FM.DrawStringV(s1, _opt.YAxisFontSize, _Xmin - (0.08 + _opt.YAxisSpace / 100.0) * _minRange * _plotaspect,
                               (_Ymax + _Ymin) / 2.0, frmt);
            }

            // draw title and description lines
            frmt.Alignment = StringAlignment.Center;
            frmt.LineAlignment = StringAlignment.Far;
            if (_opt.TitleDisplay && _opt.DescDisplay)
            {
                // With a description present, the title is lifted by the full description share so
                // the two lines do not overlap.
                FM.DrawString(_title, _opt.TitleFontSize, (_Xmin + _Xmax) / 2.0,
                              _Ymax + (0.05 + _opt.TitleSpace / 200.0 + _opt.DescSpace / 100.0) * _minRange * _plotaspect, frmt);
            }
            else if (_opt.TitleDisplay)
            {
                // Without a description, the title sits a full TitleSpace share above the frame.
                FM.DrawString(_title, _opt.TitleFontSize, (_Xmin + _Xmax) / 2.0,
                              _Ymax + (0.05 + _opt.TitleSpace / 100.0) * _minRange * _plotaspect, frmt);
            }
            
            if (_opt.DescDisplay)
            {
                // The description carries the isopleth unit, while axis titles and the offset
                // carry the length unit.
                s1 = _desc + " [" + _isoUnit + "]";
                FM.DrawString(s1, _opt.DescFontSize, (_Xmin + _Xmax) / 2.0,
                              _Ymax + (0.05 + _opt.DescSpace / 200.0) * _minRange * _plotaspect, frmt);
            }

            // The offset line is always drawn, whatever the display options, at 0.025 of _minRange
            // above the frame, below the title and description lines.
            string OffsetLabel = _offsetText + " = " + generics.ExtendedFormatDbl(_offsetValue, "sigfig") + " [" + _lenUnit + "]";
            FM.DrawString(OffsetLabel, _opt.ScaleFontSize, (_Xmin + _Xmax) / 2.0, _Ymax + (0.025) * _minRange * _plotaspect, frmt);

            // Records that the frame and annotation now exist in the model.
            _axesOk = true;

        }

        // plot flares, shields and location points
        public void PlotFixedItems(fswDxfModel FM)
        {
            // The axes are drawn first and read the extents from UpdateScaling; flares, shields
            // and receptor points follow in that order.
            DrawAxes(FM);

            // plot flares
            PlotFlares(FM);

            // plot shields
            PlotShields(FM);

            // plot receptor locations
            PlotRPoints(FM);

        }

        // plot the flare stacks, tips and, if required, flame lengths, to the bitmap
        private void PlotFlares(fswDxfModel FM)
        {
            // These starting values only last until the orientation switch assigns all four; an
            // orientation with no case would reuse them or the previous segment's values.
            float X1 = 0.0f;
            float X2 = 1.0f;
            float Y1 = 0.0f;
            float Y2 = 1.0f;

            // The flame layer is added even when flares are hidden.
            FM.AddLayer("FS-FLAME", _opt.FlameColour);

            if (_opt.FlareDisplay)
            {

                foreach (fswTip T in _isoObj.GetCase().Tips)
                {
                    // Only active tips with a stack whose base and end have a known Y get drawn.
                    if (T.IsActiveForCalc)
                    {
                        fswStack S = T.OnStack;
                        if (S != null)
                        {
                            if ((!S.BaseLocation.AbsY.IsUnknown) && (!S.EndOfStack.AbsY.IsUnknown))
                            {
                                var Iso = (IIsopleth)_isoObj;

                                // XY and WR put the model Y on the horizontal axis and X on the
                                // vertical. XZ and YZ use Z vertically. DZ converts the downwind
                                // distance of each point into interface length units for the
                                // horizontal coordinate.
                                switch (Iso.GridOrientation)
                                {
                                    case globals.fswGridOrientation.goXY:
                                    case globals.fswGridOrientation.goWR:
                                        X1 = (float)S.BaseLocation.AbsY.InterfaceValue;
                                        Y1 = (float)S.BaseLocation.AbsX.InterfaceValue;
                                        X2 = (float)S.EndOfStack.AbsY.InterfaceValue;
                                        Y2 = (float)S.EndOfStack.AbsX.InterfaceValue;
                                        break;
                                    case globals.fswGridOrientation.goXZ:
                                        X1 = (float)S.BaseLocation.AbsX.InterfaceValue;
                                        Y1 = (float)S.BaseLocation.AbsZ.InterfaceValue;
                                        X2 = (float)S.EndOfStack.AbsX.InterfaceValue;
                                        Y2 = (float)S.EndOfStack.AbsZ.InterfaceValue;
                                        break;
                                    case globals.fswGridOrientation.goYZ:
                                        X1 = (float)S.BaseLocation.AbsY.InterfaceValue;
                                        Y1 = (float)S.BaseLocation.AbsZ.InterfaceValue;
                                        X2 = (float)S.EndOfStack.AbsY.InterfaceValue;
                                        Y2 = (float)S.EndOfStack.AbsZ.InterfaceValue;
                                        break;
                                    case globals.fswGridOrientation.goDZ:
                                        double dd = Iso.DownwindDistance(S.BaseLocation.AsFSEVector);
                                        X1 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                        Y1 = (float)S.BaseLocation.AbsZ.InterfaceValue;
                                        dd = Iso.DownwindDistance(S.EndOfStack.AsFSEVector);
                                        X2 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                        Y2 = (float)S.EndOfStack.AbsZ.InterfaceValue;
                                        break;
                                }

                                // ClipLine trims the coordinates in place, so only the visible
                                // part of the stack is drawn.
                                if (ClipLine(ref X1, ref Y1, ref X2, ref Y2))
                                {
                                    FM.SetActiveLayer("FS-BKGRND");
                                    // The stack uses the stack colour but the shield thickness
                                    // setting.
                                    FM.DrawLine(X1, Y1, X2, Y2, DashStyle.Solid, _opt.StackColour, _opt.ShieldThick);
                                }

                                // tip
                                if ((!T.TipEndY.IsUnknown) && (!S.EndOfStack.AbsY.IsUnknown))
                                {
                                    switch (Iso.GridOrientation)
                                    {
                                        case globals.fswGridOrientation.goXY:
                                        case globals.fswGridOrientation.goWR:
                                            X1 = (float)S.EndOfStack.AbsY.InterfaceValue;
                                            Y1 = (float)S.EndOfStack.AbsX.InterfaceValue;
                                            X2 = (float)T.TipEndY.InterfaceValue;
                                            Y2 = (float)T.TipEndX.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goXZ:
                                            X1 = (float)S.EndOfStack.AbsX.InterfaceValue;
                                            Y1 = (float)S.EndOfStack.AbsZ.InterfaceValue;
                                            X2 = (float)T.TipEndX.InterfaceValue;
                                            Y2 = (float)T.TipEndZ.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goYZ:
                                            X1 = (float)S.EndOfStack.AbsY.InterfaceValue;
                                            Y1 = (float)S.EndOfStack.AbsZ.InterfaceValue;
                                            X2 = (float)T.TipEndY.InterfaceValue;
                                            Y2 = (float)T.TipEndZ.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goDZ:
                                            double dd = Iso.DownwindDistance(S.EndOfStack.AsFSEVector);
                                            X1 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                            Y1 = (float)S.EndOfStack.AbsZ.InterfaceValue;
                                            dd = Iso.DownwindDistance(T.EndOfTip.AsFSEVector);
                                            X2 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                            Y2 = (float)T.EndOfTip.AbsZ.InterfaceValue;
                                            break;
                                    }

                                    if (ClipLine(ref X1, ref Y1, ref X2, ref Y2))
                                    {
                                        FM.SetActiveLayer("FS-BKGRND");
                                        FM.DrawLine(X1, Y1, X2, Y2, DashStyle.Solid, _opt.TipColour, _opt.TipThick);
                                    }
                                }

                                // flame
                                if ((T.GetFlameY(0) != null) && (!T.GetFlameY(0).IsUnknown) && (_plotFlame) && (Iso.GridOrientation != globals.fswGridOrientation.goWR))
                                {
                                    // Each pass joins consecutive flame-shape points, so
                                    // FlameShapeSize points give FlameShapeSize - 1 segments; with
                                    // one point or none, nothing is drawn.
                                    for (int FSidx = 0; FSidx < T.FlameShapeSize - 1; FSidx++)
                                    {
                                        switch (Iso.GridOrientation)
                                        {
                                            case globals.fswGridOrientation.goXY:
                                            case globals.fswGridOrientation.goWR:
                                                X1 = (float)T.GetFlameY(FSidx).InterfaceValue;
                                                Y1 = (float)T.GetFlameX(FSidx).InterfaceValue;
                                                X2 = (float)T.GetFlameY(FSidx + 1).InterfaceValue;
                                                Y2 = (float)T.GetFlameX(FSidx + 1).InterfaceValue;
                                                break;
                                            case globals.fswGridOrientation.goXZ:
                                                X1 = (float)T.GetFlameX(FSidx).InterfaceValue;
                                                Y1 = (float)T.GetFlameZ(FSidx).InterfaceValue;
                                                X2 = (float)T.GetFlameX(FSidx + 1).InterfaceValue;
                                                Y2 = (float)T.GetFlameZ(FSidx + 1).InterfaceValue;
                                                break;
                                            case globals.fswGridOrientation.goYZ:
                                                X1 = (float)T.GetFlameY(FSidx).InterfaceValue;
                                                Y1 = (float)T.GetFlameZ(FSidx).InterfaceValue;
                                                X2 = (float)T.GetFlameY(FSidx + 1).InterfaceValue;
                                                Y2 = (float)T.GetFlameZ(FSidx + 1).InterfaceValue;
                                                break;
                                            case globals.fswGridOrientation.goDZ:
                                                double dd = Iso.DownwindDistance(T.FlameShape[FSidx].AsFSEVector);
                                                X1 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                                Y1 = (float)T.GetFlameZ(FSidx).InterfaceValue;
                                                dd = Iso.DownwindDistance(T.FlameShape[FSidx + 1].AsFSEVector);
                                                X2 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                                Y2 = (float)T.GetFlameZ(FSidx + 1).InterfaceValue;
                                                break;
                                        }

                                        if (ClipLine(ref X1, ref Y1, ref X2, ref Y2))
                                        {
                                            // Flame segments get no explicit colour and are placed
                                            // on FS-FLAME, which was added with the flame colour.
                                            FM.SetActiveLayer("FS-FLAME");
                                            FM.DrawLine(X1, Y1, X2, Y2, DashStyle.Solid, _opt.FlameThick);
                                        }
                                    }
                                }

                            }

                            S = null;
                        }
                    }
                }

            }
        }

        // plot the contours to the bitmap
        public void PlotContours(fswDxfModel FM, contour Con, fswIsoPlotOptions.isoContour[] Set)
        {
            try
            {
                contour.conSection Sec = Con.FirstSection;
                float X1, X2, Y1, Y2;
                float Xlast = 0, Ylast = 0;
                int ID;

                // Scratch buffer sized to the largest section and reused for every section. A
                // point's slot is ii - startId, its position within the current visible run.
                PointF[] Ptarr = new PointF[Con.MaxPoints];

                while (Sec != null)
                {

                    int NI = Sec.Npts;
                    ID = Sec.ContourNum;

                    // Set is indexed by the section's contour number. Empty sections and levels
                    // with zero line width are skipped.
                    if (NI > 0 && Set[ID].LineWidth > 0)
                    {

                        // Each contour number gets its own layer in its configured colour.
                        FM.AddLayer(string.Format("FS-Contour{0}", ID), Set[ID].Colour);

                        // startId is subtracted from ii to give the slot index, so ii - startId
                        // counts the points collected in the current run.
                        int startId = 0;
                        bool visible = true;
                        for (int ii = 0; ii < NI; ii++)
                        {
                            if (ii > 0)
                            {
                                // Each segment starts from the previous raw point, not its clipped
                                // copy, so clipping one segment never distorts the next.
                                X1 = Xlast;
                                Y1 = Ylast;
                                X2 = (float)Sec.Axis2Values[ii];
                                Y2 = (float)Sec.Axis1Values[ii];
                                // Saved before ClipLine can move X2 and Y2 onto a bound.
                                Xlast = X2;
                                Ylast = Y2;

                                // when a segment re-enters the plot area, its clipped start point begins the new polyline
                                if (!visible)
                                {
                                    visible = ClipLine(ref X1, ref Y1, ref X2, ref Y2);
                                    if(visible)
                                    {
                                        // The clipped entry point takes the slot the current point
                                        // would use, and startId is lowered by one so the current
                                        // point lands in the next slot. For example, with startId
                                        // 5 at ii 5, the entry goes to Ptarr[0] and the point to
                                        // Ptarr[1].
                                        Ptarr[ii - startId].X = X1;
                                        Ptarr[ii - startId].Y = Y1;
                                        startId--;
                                    }
                                }
                                else
                                {
                                    visible = ClipLine(ref X1, ref Y1, ref X2, ref Y2);
                                }
                            }
                            else
                            {
                                X2 = (float)Sec.Axis2Values[ii];
                                Y2 = (float)Sec.Axis1Values[ii];
                                Xlast = X2;
                                Ylast = Y2;
                                // The first point is clipped as a zero-length segment. ClipLine's
                                // prelim checks then reject it only if it lies outside the bounds,
                                // and the interpolation is skipped because the ends are equal.
                                visible = ClipLine(ref X2, ref Y2, ref X2, ref Y2);
                            }

                            if (visible)
                            {
                                // Stores the possibly clipped end of the segment as the next point
                                // of the run.
                                Ptarr[ii - startId].X = X2;
                                Ptarr[ii - startId].Y = Y2;
                            }
                            else
                            { 
                                // When a segment is rejected, the points gathered so far (ii -
                                // startId of them) are drawn as one polyline.
                                if (ii != startId && Set[ID].LineWidth > 0)
                                {
                                    PointF[] Segmentarr = new PointF[ii - startId];
                                    for (int jj = 0; jj < (ii - startId); jj++)
                                    {
                                        Segmentarr[jj] = Ptarr[jj];
                                    }
                                    FM.DrawPolyLine(Segmentarr, generics.GetDashStyle(Set[ID].LineStyle), Set[ID].LineWidth);
                                    // plot the labels
                                    if (_labelIso)
                                    {
                                        // One letter from globals.IsoLabels, chosen by contour
                                        // number, marks the first point of each run. An ID past
                                        // the string's end throws and ends the method through the
                                        // catch below.
                                        string s1 = globals.IsoLabels.Substring(ID, 1);
                                        var frmt = new StringFormat();
                                        frmt.LineAlignment = StringAlignment.Center;
                                        frmt.Alignment = StringAlignment.Center;
                                        FM.DrawString(s1, _opt.ScaleFontSize, Segmentarr[0].X, Segmentarr[0].Y, frmt);
                                    }
                                }
                                // The next run starts after the rejected point, at slot 0.
                                startId = ii + 1;
                            }
                        }
                        // Flushes the run still open when the section ends.
                        if (Set[ID].LineWidth > 0 && (NI - startId) > 0)
                        {
                            PointF[] Segmentarr = new PointF[NI - startId];
                            for (int jj = 0; jj < (NI - startId); jj++)
                            {
                                Segmentarr[jj] = Ptarr[jj];
                            }
                            FM.DrawPolyLine(Segmentarr, generics.GetDashStyle(Set[ID].LineStyle), Set[ID].LineWidth);
                            // plot the labels
                            if (_labelIso)
                            {
                                string s1 = globals.IsoLabels.Substring(ID, 1);
                                var frmt = new StringFormat();
                                frmt.LineAlignment = StringAlignment.Center;
                                frmt.Alignment = StringAlignment.Center;
                                FM.DrawString(s1, _opt.ScaleFontSize, Segmentarr[0].X, Segmentarr[0].Y, frmt);
                            }
                        }
                    }

                    // Con tracks the section cursor itself; the loop ends when it yields null.
                    Sec = Con.NextSection;
                }

            }
            catch (Exception ex)
            {
                // The error is wrapped in a new fsexFlaresimException, which this method does not
                // rethrow; remaining sections are not drawn and the method returns normally.
                fsexFlaresimException fsex = new fsexFlaresimException(ex.Message, ex);
            }
        }

        // plot the shields to the bitmap
        private void PlotShields(fswDxfModel FM)   
        {
            try
            {
                float X1 = 0.0f;
                float X2 = 1.0f;
                float Y1 = 0.0f;
                float Y2 = 1.0f;

                if (_opt.ShieldDisplay)
                {
                    // The shield layer is added only when shields are shown; the lines below set
                    // no layer or colour of their own.
                    FM.AddLayer("FS-SHIELD", _opt.ShieldColour);
                    foreach (fswShield S in _isoObj.GetCase().Shields)
                    {
                        var xyz1 = new List<fswXYZ>();
                        var xyz2 = new List<fswXYZ>();

                        if (S.IsActive)
                        {
                            var Iso = (IIsopleth)_isoObj;

                            // FindIntercepts fills the two lists with matching end points, one
                            // pair per segment, and returns how many pairs there are. The lists
                            // are new for each shield.
                            int ni = S.FindIntercepts(Iso, xyz1, xyz2);
                            if (ni > 0)
                            {
                                for (int ii = 0; ii < ni; ii++)
                                {
                                    fswXYZ x1 = xyz1[ii];
                                    fswXYZ x2 = xyz2[ii];

                                    // Uses the same orientation mapping as the flares, with
                                    // downwind distance for DZ.
                                    switch (Iso.GridOrientation)
                                    {
                                        case globals.fswGridOrientation.goXY:
                                        case globals.fswGridOrientation.goWR:
                                            X1 = (float)x1.Y.InterfaceValue;
                                            Y1 = (float)x1.X.InterfaceValue;
                                            X2 = (float)x2.Y.InterfaceValue;
                                            Y2 = (float)x2.X.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goXZ:
                                            X1 = (float)x1.X.InterfaceValue;
                                            Y1 = (float)x1.Z.InterfaceValue;
                                            X2 = (float)x2.X.InterfaceValue;
                                            Y2 = (float)x2.Z.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goYZ:
                                            X1 = (float)x1.Y.InterfaceValue;
                                            Y1 = (float)x1.Z.InterfaceValue;
                                            X2 = (float)x2.Y.InterfaceValue;
                                            Y2 = (float)x2.Z.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goDZ:
                                            double dd = Iso.DownwindDistance(x1.AsFSEVector);
                                            X1 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                            Y1 = (float)x1.Z.InterfaceValue;
                                            dd = Iso.DownwindDistance(x2.AsFSEVector);
                                            X2 = (float)dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, dd);
                                            Y2 = (float)x2.Z.InterfaceValue;
                                            break;
                                    }

                                    if (ClipLine(ref X1, ref Y1, ref X2, ref Y2))
                                    {
                                        // Each shield segment is trimmed and drawn with the shield
                                        // thickness.
                                        FM.DrawLine(X1, Y1, X2, Y2, DashStyle.Solid, _opt.ShieldThick);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Same handling as in PlotContours: the first failure stops the remaining shields
                // and returns without rethrowing.
                fsexFlaresimException fsex = new fsexFlaresimException(ex.Message, ex);
            }
        }

        // plot the receptor to the bitmap
        private void PlotRPoints(fswDxfModel FM)
        {
            try
            {
                if (_opt.RPointsDisplay)
                {
                    float X1 = 0;
                    float Y1 = 0;
                    int NR = 0;
                    Color col;

                    var Iso = (IIsopleth)_isoObj;

                    FM.AddLayer("FS-RPOINTS", _opt.RPointsColour);

                    // Iterates only the points that ReceptorPointsInPlot kept, then checks
                    // IsActive again.
                    foreach (fswRPoint R in ReceptorPointsInPlot())
                    {
                        if (R.IsActive)
                        {
                            // There is no goDZ case, so in that orientation X1 and Y1 keep the
                            // previous point's values (0 for the first).
                            switch (Iso.GridOrientation)
                            {
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    X1 = (float)R.Location.AbsY.InterfaceValue;
                                    Y1 = (float)R.Location.AbsX.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goXZ:
                                    X1 = (float)R.Location.AbsX.InterfaceValue;
                                    Y1 = (float)R.Location.AbsZ.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goYZ:
                                    X1 = (float)R.Location.AbsY.InterfaceValue;
                                    Y1 = (float)R.Location.AbsZ.InterfaceValue;
                                    break;
                            }

                            // The colour comes from the point's own colour name, not from the
                            // receptor-point option colour.
                            col = Color.FromName(R.ColourName);
                            NR++;

                            WW.Math.Point2D P= new WW.Math.Point2D((double)X1, (double) Y1);
                            // Points were already tested against the rectangle, so the circle of
                            // radius 0.5 source units is drawn without clipping.
                            FM.DrawCircle(P, 0.5, DashStyle.Solid, _opt.RPointsThick, col);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                fsexFlaresimException fsex = new fsexFlaresimException(ex.Message, ex);
            }
        }

        // return a list of receptor points within the plot
        public List<fswRPoint> ReceptorPointsInPlot()
        {
            // Returns an empty list when receptor points are hidden.
            var outlist = new List<fswRPoint>();
            if (_opt.RPointsDisplay)
            {
                double rpx = 0D, rpy = 0D, rpz = 0D;

                var Iso = (IIsopleth)_isoObj;

                foreach (fswRPoint R in _isoObj.GetCase().RPoints)
                {
                    if (R.IsActive)
                    {
                        // rpx and rpy use the same axis mapping as the drawing code. rpz is the
                        // coordinate across the plot plane, compared with the offset value.
                        switch (Iso.GridOrientation)
                        {
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                rpx = R.Location.AbsY.InterfaceValue;
                                rpy = R.Location.AbsX.InterfaceValue;
                                rpz = R.Location.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goXZ:
                                rpx = R.Location.AbsX.InterfaceValue;
                                rpy = R.Location.AbsZ.InterfaceValue;
                                rpz = R.Location.AbsY.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goYZ:
                                rpx = R.Location.AbsY.InterfaceValue;
                                rpy = R.Location.AbsZ.InterfaceValue;
                                rpz = R.Location.AbsX.InterfaceValue;
                                break;
                        }

                        // test for inclusion
                        if ((rpx >= _Xmin) && (rpx <= _Xmax) && (rpy >= _Ymin) && (rpy <= _Ymax) && (rpz >= (_offsetValue - 0.1)) && (rpz <= (_offsetValue + 0.1)))
                        {
                            // A point is kept when it lies inside _Xmin.._Xmax and _Ymin.._Ymax
                            // and within 0.1 interface units of the offset. For example, offset 50
                            // keeps rpz between 49.9 and 50.1.
                            outlist.Add(R);
                        }
                    }
                }
            }
            return outlist;
        }

        // clip a line to the plot area
        private bool ClipLine(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // prelim check
            if ((x1 < _minXpa) && (x2 < _minXpa)) { return false; }
            // Returns false only when both ends lie beyond the same bound. Otherwise it returns
            // true after moving each end that lies on or beyond a bound onto that bound along the
            // segment.
            if ((x1 > _maxXpa) && (x2 > _maxXpa)) { return false; }
            if ((y1 < _minYpa) && (y2 < _minYpa)) { return false; }
            if ((y1 > _maxYpa) && (y2 > _maxYpa)) { return false; }

            //X
            if ((x1 <= _minXpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1,y2)))
            {
                // Slides the end along the segment to the bound. For example, with _minXpa 0,
                // (-10,0)-(10,20) gives y1 = 0 + 10/20 * 20 = 10, so x1 = 0 and y1 = 10. The
                // IsDifferent tests skip axis-parallel segments, which avoids a zero divisor; such
                // segments are left unmoved.
                y1 = (float)(y1 + ((_minXpa - x1) / (x2 - x1) * (y2 - y1)));
                x1 = (float)_minXpa;
            }
            if ((x2 <= _minXpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                y2 = (float)(y2 + ((_minXpa - x2) / (x1 - x2) * (y1 - y2)));
                x2 = (float)_minXpa;
            }
            if ((x1 >= _maxXpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                y1 = (float)(y1 + ((_maxXpa - x1) / (x2 - x1) * (y2 - y1)));
                x1 = (float)_maxXpa;
            }
            if ((x2 >= _maxXpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                y2 = (float)(y2 + ((_maxXpa - x2) / (x1 - x2) * (y1 - y2)));
                x2 = (float)_maxXpa;
            }

            //Y
            if ((y1 <= _minYpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                // The Y pass runs after the X pass and works on ends the X pass may already have
                // moved.
                x1 = (float)(x1 + ((_minYpa - y1) / (y2 - y1) * (x2 - x1)));
                y1 = (float)_minYpa;
            }
            if ((y2 <= _minYpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                x2 = (float)(x2 + ((_minYpa - y2) / (y1 - y2) * (x1 - x2)));
                y2 = (float)_minYpa;
            }
            if ((y1 >= _maxYpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                x1 = (float)(x1 + ((_maxYpa - y1) / (y2 - y1) * (x2 - x1)));
                y1 = (float)_maxYpa;
            }
            if ((y2 >= _maxYpa) && (generics.IsDifferent(x1, x2)) && (generics.IsDifferent(y1, y2)))
            {
                x2 = (float)(x2 + ((_maxYpa - y2) / (y1 - y2) * (x1 - x2)));
                y2 = (float)_maxYpa;
            }

            // Reached whenever no prelim check rejected the segment, whether or not any end was
            // moved.
            return true;
        }


    }
}
