/*
 * Draws a knock-out drum with GDI+: shell and heads, length and diameter dimensions, nozzles with
 * S-curved ends, flow arrows and labels, liquid level lines and a title, either onto a given
 * Graphics or into a PNG in a MemoryStream. DrawVessel runs ResetScale to fit the coordinate
 * mapper's source extents around the drum. It then caches sizes, builds pens, fonts and the arrow
 * cap in fields, and calls the vertical or horizontal drawer, which picks a nozzle drawer by
 * vessel type. Geometry is given in drum units and turned into pixels through SinkFX and SinkFY,
 * and DrumLayout must be set before a calculated drum is drawn.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Drum coordinates put the shell between x 0 and D and y 0 and L when vertical, or x 0 and L
    /// and y 0 and D when horizontal, with y measured up from the bottom tangent or shell bottom.
    /// Pixel offsets added to a SinkFY result move down the image and subtracted ones move up. This
    /// matches the sink extents DrawVesselImage sets, which put y 0 at the top.
    /// </summary>
    public class drawDrum
    {
        /// <summary>
        /// Source of every drawn value: calculated length and diameter, vessel and end type
        /// strings, nozzle diameters, mass flows, liquid heights and the name used as title.
        /// </summary>
        private fswKODrum _drumObj;
        /// <summary>
        /// Turns drum coordinates into pixels. ResetScale overwrites its source extents at the
        /// start of each DrawVessel call, and nothing here restores the sink extents that
        /// DrawVesselImage sets on it.
        /// </summary>
        private coordinateMapper _DM;
        /// <summary>
        /// Length of each nozzle stub as a multiple of its drawn diameter. Nozzle paths, the white
        /// masks under them, dimension rows and flow-arrow heights all scale with it; nothing in
        /// this class changes it from 1.
        /// </summary>
        private float _HM = 1.0F;
        /// <summary>
        /// These pens and the fonts and brushes below are created afresh from _layout every time
        /// DrawVessel draws a calculated drum, and the private drawers use them as they find them.
        /// </summary>
        Pen _vesselPen;
        Pen _dimPen;
        /// <summary>
        /// Display options read for colours, widths, fonts and the switches for labels, level lines
        /// and title; set only through DrumLayout.
        /// </summary>
        drumLayoutOpt _layout;


        /// <summary>
        /// One format shared by every text call in a drawing. Each call sets Alignment just before
        /// drawing because the previous call's value would otherwise carry over. LineAlignment is
        /// set to Center near the start of each vessel drawer and never changed after, so every
        /// string is centred vertically on its y.
        /// </summary>
        StringFormat _stringFormat;
        Font _dimFont;
        Font _titleFont;
        Font _labelFont;
        Brush _dimBrush;
        Pen _arrowPen;
        Pen _flowPen;
        /// <summary>
        /// Filled arrow head used as the start cap of both _arrowPen and _flowPen, so on every
        /// dimension or flow line the head sits at the first point passed to DrawLine.
        /// </summary>
        AdjustableArrowCap _dimArrow;
        /// <summary>
        /// Tangent-to-tangent length and diameter in interface length units, cached by DrawVessel
        /// for the drawers and CalculateNozzleOffset.
        /// </summary>
        double _len;
        double _diam;
        /// <summary>
        /// Pixel sizes of the diameter and length. Because ResetScale keeps the source aspect equal
        /// to the sink aspect, these x-based sizes also serve as vertical pixel distances, as in
        /// the head rectangles and label offsets.
        /// </summary>
        float _dimDiam;
        float _dimLen;

        /// <summary>
        /// Keeps the drum and mapper; no layout is set here, so DrumLayout has to be assigned
        /// before the first drawing of a calculated drum.
        /// </summary>
        public drawDrum(fswKODrum TheDrum, coordinateMapper TheMap)
        {
            this._drumObj = TheDrum;
            this._DM = TheMap;
        }

        /// <summary>
        /// Read by DrawVessel when it builds pens and fonts, and by the drawers for label,
        /// level-line and title switches and colours.
        /// </summary>
        public drumLayoutOpt DrumLayout
        {
            get { return _layout; }
            set { _layout = value; }
        }

        /// <summary>
        /// Draws the whole picture on G. ResetScale runs before the results check, then G is
        /// cleared to white. A drum whose ResultsOK is false gets only a centred message. Otherwise
        /// the sizes and drawing objects are cached in fields before the vertical or horizontal
        /// drawer runs, since both read them.
        /// </summary>
        public void DrawVessel(System.Drawing.Graphics G)
        {
            ResetScale();
            G.Clear(Color.White);
            if (_drumObj.ResultsOK())
            {
                //Assign some convenience variables
                _len = _drumObj.CalcLengthTanTan.InterfaceValue;
                _diam = _drumObj.CalcDiameter.InterfaceValue;
                // Each pixel size is a difference of two mapped points, so it stays correct
                // however far ResetScale's offsets shift the mapping's origin.
                _dimDiam = _DM.SinkFX(_diam) - _DM.SinkFX(0.0);
                _dimLen = _DM.SinkFX(_len) - _DM.SinkFX(0.0);

                //Objects used for drawing
                _vesselPen = new Pen(_layout.VesselColour, (float)_layout.VesselThick);
                // Same colour and width as the outline; only its start cap, set below, tells a
                // flow line apart from a plain pipe line.
                _flowPen = new Pen(_layout.VesselColour, (float)_layout.VesselThick);
                _dimPen = new Pen(_layout.DimensionColour, (float)_layout.DimensionThick);
                _stringFormat = new StringFormat();
                _dimFont = new Font(_layout.DimensionFont, (float)_layout.DimensionFontSize, generics.GetFontStyle(_layout.DimensionFontStyle));
                _dimBrush = new SolidBrush(_layout.DimensionColour);
                _titleFont = new Font(_layout.TitleTextFont, (float)_layout.TitleTextFontSize, generics.GetFontStyle(_layout.TitleTextFontStyle));
                _labelFont = new Font(_layout.LabelFont, (float)_layout.LabelFontSize, generics.GetFontStyle(_layout.LabelFontStyle));
                _arrowPen = new Pen(_layout.DimensionColour, (float)_layout.DimensionThick);
                // Filled head four pen widths wide and four long; a MiddleInset of 1 pulls the
                // base in toward the tip for a notched shape.
                _dimArrow = new AdjustableArrowCap(4.0f, 4.0f, true);
                _dimArrow.MiddleInset = 1.0f;
                // Start caps put the head at the first point of each line, so the drawers pass the
                // point the arrow should touch as _start: a nozzle edge or tangent for dimensions,
                // the vessel side for inlet flow and the far end for outlet flow.
                _arrowPen.CustomStartCap = _dimArrow;
                _flowPen.CustomStartCap = _dimArrow;

                // Only the exact string Vertical takes the vertical drawer; every other vessel
                // type, including unrecognised ones, is drawn horizontal.
                if (_drumObj.VesselType.Value == "Vertical")
                {
                    DrawVerticalVessel(G);
                }
                else
                {
                    DrawHorizontalVessel(G);
                }
            }
            else
            {
                // This branch builds its own format and font, shadowing the fields, because the
                // field objects are only created for calculated drums.
                StringFormat _stringFormat = new StringFormat();
                Font _textFont = new Font("Arial", 10);
                _stringFormat.Alignment = StringAlignment.Center;
                _stringFormat.LineAlignment = StringAlignment.Center;
                string _txt = "Vessel not calculated";
                G.DrawString(_txt, _textFont, Brushes.Black, G.ClipBounds.Width / 2.0f, G.ClipBounds.Height / 2.0f, _stringFormat);
            }
        }

        /// <summary>
        /// Renders the drum into an in-memory PNG one and a half times the current sink size in
        /// each direction, then writes it to Buf.
        /// </summary>
        public void DrawVesselImage(MemoryStream Buf)
        {
            double _xLeft = 0.0;
            double _yBot = 0.0;
            double _xRight = 0.0;
            double _yTop = 0.0;
            _DM.GetSinkExtents(ref _xLeft, ref _yBot, ref _xRight, ref _yTop);
            // Example: sink extents 0 to 400 across and 300 to 0 down give a 600 by 450 image; Abs
            // makes the height positive whichever way the y extents run.
            double _wd = (_xRight - _xLeft) * 1.5;
            double _ht = System.Math.Abs(_yTop - _yBot) * 1.5;

            // Sizes are truncated to whole pixels; a zero width or height makes the Bitmap
            // constructor throw ArgumentException.
            Bitmap _Image = new Bitmap((int)_wd, (int)_ht);
            Graphics _G = Graphics.FromImage(_Image);
            // The sink becomes the bitmap's pixel grid with y 0 at the top and the full height at
            // the bottom, so DrawVessel's ResetScale fits the drum to the enlarged area. These
            // extents stay set on the mapper after the call.
            _DM.SetSinkExtents(0.0, _ht, _wd, 0.0);
            _G.Clear(Color.White);
            DrawVessel(_G);

            // Writes the PNG bytes at Buf's current position and leaves the stream open for the
            // caller.
            _Image.Save(Buf, System.Drawing.Imaging.ImageFormat.Png);
        }

        /// <summary>
        /// Sets the mapper's source extents so the drum plus room for nozzles, arrows and labels
        /// fills the sink at the sink's own aspect ratio. A vertical drum gets its length plus one
        /// and a half diameters of margin at each end; a horizontal one gets three quarters of a
        /// diameter at each end. If that leaves the other direction too small, it is raised to four
        /// diameters wide (vertical) or two high (horizontal) and the first direction recomputed.
        /// </summary>
        private void ResetScale()
        {
            double _xLeft = 0.0;
            double _yBot = 0.0;
            double _xRight = 0.0;
            double _yTop = 0.0;
            _DM.GetSinkExtents(ref _xLeft, ref _yBot, ref _xRight, ref _yTop);
            double _xRange = _xRight - _xLeft;
            double _yRange = System.Math.Abs(_yTop - _yBot);

            double _width;
            double _height;
            double _hOffset;
            double _vOffset;

            // Sink width over height. Every branch below keeps _width / _height equal to this, so
            // one drum unit spans the same pixels on both axes; a sink of zero height gives an
            // infinite ratio.
            double _ar = _xRange / _yRange;

            if (_drumObj.VesselType.Value == "Vertical")
            {
                // Example: L 6 and D 2 on a 400 by 300 sink, ratio 1.33: height 6 + 6 = 12 and
                // width 16, which beats the 8 minimum, so it stands. A drum too slender to reach
                // 4D across is widened to 4D and its height recomputed from the ratio.
                _height = _drumObj.CalcLengthTanTan.InterfaceValue +  3.0 * _drumObj.CalcDiameter.InterfaceValue;
                _width = _height * _ar;
                if (_width < 4.0 * _drumObj.CalcDiameter.InterfaceValue)
                {
                    _width =  4.0 * _drumObj.CalcDiameter.InterfaceValue;
                    _height = _width / _ar;
                }

                // Centres the shell (x 0 to D) across the width and puts 1.5D below the bottom
                // tangent. The example gives offsets 7 and 3, so x runs from -7 to 9 and y from -3
                // to 9, leaving 1.5D above the top tangent too.
                _hOffset = (_width / 2.0) - (0.5 * _drumObj.CalcDiameter.InterfaceValue);
                _vOffset = 1.5 * _drumObj.CalcDiameter.InterfaceValue;
            }
            else
            {
                // Example: L 10 and D 2 on a 400 by 300 sink: width 10 + 3 = 13 and height 9.75,
                // above the 4 minimum. A drum long for the sink would come out shorter than 2D and
                // is instead given height 2D and a width from the ratio.
                _width = _drumObj.CalcLengthTanTan.InterfaceValue + 1.5 * _drumObj.CalcDiameter.InterfaceValue;
                _height = _width / _ar;
                if (_height < 2.0 * _drumObj.CalcDiameter.InterfaceValue)
                {
                    _height = 2.0 * _drumObj.CalcDiameter.InterfaceValue;
                    _width = _height * _ar;
                }
                // Puts 0.75D before the left tangent and centres the diameter vertically: the
                // example gives offsets 1.5 and 3.875, so x runs -1.5 to 11.5 and y -3.875 to
                // 5.875.
                _hOffset = 0.75 * _drumObj.CalcDiameter.InterfaceValue;
                _vOffset = (_height - _drumObj.CalcDiameter.InterfaceValue)/2.0;
            }

            // The four values follow the left, bottom, right, top order used for the sink extents;
            // the drawers then address the drum from its own origin at the bottom-left tangent
            // point.
            _DM.SetSourceExtents(0.0 - _hOffset, 0.0 - _vOffset, _width - _hOffset, _height - _vOffset);
        }

        /// <summary>
        /// Draws a vertical drum in this order: heads, shell walls, length and diameter dimensions,
        /// the inlet nozzle on the left wall with its flow, the top vapour outlet with its flow,
        /// the bottom liquid outlet with its flow, level lines, then the title. The white masks
        /// under nozzles only hide what was drawn before them, so this order decides what they
        /// cover.
        /// </summary>
        private void DrawVerticalVessel(System.Drawing.Graphics G)
        {
            string _txt;
            //Draw end curves
            if (_drumObj.EndType.Value == "Ellipsoidal")
            {
                // A 2:1 ellipsoidal head is half of an ellipse D wide and D/2 tall, centred on the
                // tangent line, so its rectangle starts a quarter diameter above the top tangent.
                // Angles 180 to 360 run clockwise through 270, the upper half on a y-down surface;
                // 0 to 180 below gives the lower half.
                RectangleF _arcRect = new RectangleF(_DM.SinkFX(0.0), _DM.SinkFY(_len + 0.25 * _diam), _dimDiam, 0.5f * _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 180.0F, 180.0F);
                _arcRect = new RectangleF(_DM.SinkFX(0.0), _DM.SinkFY(0.0 + 0.25 * _diam), _dimDiam, 0.5f * _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 0.0F, 180.0F);
            }
            else if (_drumObj.EndType.Value == "Hemispherical")
            {
                // Hemispherical heads use a D by D circle centred on each tangent line, so the
                // rectangle starts half a diameter above the tangent.
                RectangleF _arcRect = new RectangleF(_DM.SinkFX(0.0), _DM.SinkFY(_len + 0.5 * _diam), _dimDiam, _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 180.0F, 180.0f);
                _arcRect = new RectangleF(_DM.SinkFX(0.0), _DM.SinkFY(0.0 + 0.5 * _diam), _dimDiam, _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 0.0F, 180.0f);
            }
            else if (_drumObj.EndType.Value == "Flat")
            {
                // Flat ends close the shell with straight lines at each tangent; an end type
                // matching none of the three strings leaves the ends open.
                G.DrawLine(_vesselPen, _DM.SinkFX(0.0), _DM.SinkFY(0.0), _DM.SinkFX(_diam), _DM.SinkFY(0.0));
                G.DrawLine(_vesselPen, _DM.SinkFX(0.0), _DM.SinkFY(_len), _DM.SinkFX(_diam), _DM.SinkFY(_len));
            }

            //Drawing lines
            G.DrawLine(_vesselPen, _DM.SinkFX(0.0), _DM.SinkFY(0.0), _DM.SinkFX(0.0), _DM.SinkFY(_len));
            // Both walls stop at the tangent lines, where the heads above take over.
            G.DrawLine(_vesselPen, _DM.SinkFX(_diam), _DM.SinkFY(0.0), _DM.SinkFX(_diam), _DM.SinkFY(_len));

            //Dimensions - Start with length lines
            _txt = string.Format("L = {0} {1}", generics.ExtendedFormatDbl(_len, "sigfig"), fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
            _stringFormat.Alignment = StringAlignment.Center;
            _stringFormat.LineAlignment = StringAlignment.Center;
            // The label may wrap at twice the diameter's pixel width. Its measured width sets the
            // dimension offset: a 60 px wide label gives _hOffset 33 px, so the label is centred
            // 33 px right of the wall and the extension lines reach 49.5 px out.
            SizeF _txtSize = G.MeasureString(_txt, _dimFont, (int)(2 * _dimDiam), _stringFormat);
            float _hOffset = (float)(1.1 * _txtSize.Width / 2.0);
            G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(_diam) + _hOffset, _DM.SinkFY(_len / 2.0), _stringFormat);



            //Extension line for Length dimension
            PointF _start = new PointF(_DM.SinkFX(_diam), _DM.SinkFY(_len));
            // Extension lines run out from the right wall at both tangents, one and a half offsets
            // long, so they pass the dimension line drawn at one offset.
            PointF _end = new PointF(_DM.SinkFX(_diam) + 1.5F * _hOffset, _DM.SinkFY(_len));
            G.DrawLine(_dimPen, _start, _end);
            _start = new PointF(_DM.SinkFX(_diam), _DM.SinkFY(0.0));
            _end = new PointF(_DM.SinkFX(_diam) + 1.5F * _hOffset, _DM.SinkFY(0.0));
            G.DrawLine(_dimPen, _start, _end);
            // Dimension lines start at each tangent, where the arrow head sits, and stop one label
            // height short of the mid-height label, leaving a gap for the text.
            _start = new PointF(_DM.SinkFX(_diam) + _hOffset, _DM.SinkFY(_len));
            _end = new PointF(_DM.SinkFX(_diam) + _hOffset, _DM.SinkFY(_len * 0.5) - _txtSize.Height);
            G.DrawLine(_arrowPen, _start, _end);
            _start = new PointF(_DM.SinkFX(_diam) + _hOffset, _DM.SinkFY(0.0));
            _end = new PointF(_DM.SinkFX(_diam) + _hOffset, _DM.SinkFY(_len * 0.5) + _txtSize.Height);
            G.DrawLine(_arrowPen, _start, _end);

            //Dimensions - Continue with diameter lines. First the text.
            _txt = string.Format("D = {0} {1}", generics.ExtendedFormatDbl(_diam, "sigfig"), fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
            // Far alignment makes the diameter label end at x -0.6D, left of the vessel, on the
            // row 0.6D below the bottom tangent where the diameter arrows are.
            _stringFormat.Alignment = StringAlignment.Far;
            _stringFormat.LineAlignment = StringAlignment.Center;
            SizeF _size = G.MeasureString(_txt, _dimFont, (int)_dimLen, _stringFormat);
            _hOffset = (float)(1.1 * _size.Width / 2.0);
            G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(0.0 - 0.6 * _diam), _DM.SinkFY(0.0 - 0.6 * _diam), _stringFormat);

            //Extension lines
            _start = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0));
            // Extension lines go down from both bottom corners to 0.7D below the tangent, a tenth
            // of a diameter past the arrow row.
            _end = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0 - 0.7 * _diam));
            G.DrawLine(_dimPen, _start, _end);
            _start = new PointF(_DM.SinkFX(_diam), _DM.SinkFY(0.0));
            _end = new PointF(_DM.SinkFX(_diam), _DM.SinkFY(0.0 - 0.7 * _diam));
            G.DrawLine(_dimPen, _start, _end);
            // The diameter is marked by arrows outside the shell pointing in: heads on each wall,
            // tails half a diameter outward.
            _start = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0 - 0.6 * _diam));
            _end = new PointF(_DM.SinkFX(0.0 - 0.5 * _diam), _DM.SinkFY(0.0 - 0.6 * _diam));
            G.DrawLine(_arrowPen, _start, _end);
            _start = new PointF(_DM.SinkFX(_diam), _DM.SinkFY(0.0 - 0.6 * _diam));
            _end = new PointF(_DM.SinkFX(1.5*_diam), _DM.SinkFY(0.0 - 0.6 * _diam));
            G.DrawLine(_arrowPen, _start, _end);

            //Loop inlet
            double _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.InNozzleIntDiameter.Value);
            // The inlet ID is converted from Value into the interface length unit so it shares the
            // unit of _len and _diam, while the label below shows InterfaceValue with the
            // SmallLength symbol. _txtWidth is then its width in pixels.
            float _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // The leftward stub's upper edge sits half a nozzle diameter below the top tangent, so
            // the nozzle spans len - 0.5d down to len - 1.5d on the left wall.
            PointF _startDim = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(_len - 0.5 * _tmp));
            // White rectangle over the left wall where the nozzle joins: from one stub length left
            // of the wall to 0.2 widths inside it, one nozzle width tall, so the wall looks open
            // under the stub.
            G.FillRectangle(Brushes.White, new RectangleF(_DM.SinkFX(0.0) - _HM * _txtWidth, 
                            _DM.SinkFY(_len - 0.5 * _tmp), 1.2F * _HM * _txtWidth, _txtWidth));
            // IsVertical false with IsLeft true builds the stub leftward from its upper edge,
            // ending in an S-curve.
            GraphicsPath _nozzle = CreateNozzle(_startDim, _tmp, false, true);
            G.DrawPath(_vesselPen, _nozzle);
            //Dimensions
            _hOffset = _DM.SinkFX(0.0) - 0.5F * _HM * _txtWidth;
            // The ID dimension is a vertical pair of arrows halfway along the stub: heads on the
            // upper and lower nozzle edges, each tail 0.15D away from the nozzle.
            _start = new PointF(_hOffset, _DM.SinkFY(_len - 0.5 * _tmp));
            _end = new PointF(_hOffset, _DM.SinkFY(_len - 0.5 * _tmp + 0.15 * _diam));
            G.DrawLine(_arrowPen, _start, _end);
            _start = new PointF(_hOffset, _DM.SinkFY(_len - 1.5 * _tmp));
            _end = new PointF(_hOffset, _DM.SinkFY(_len - 1.5 * _tmp - 0.15 * _diam));
            G.DrawLine(_arrowPen, _start, _end);

            // Nozzle IDs use the ###0.0 pattern, while the vessel length and diameter use sigfig.
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.InNozzleIntDiameter.InterfaceValue, "###0.0")
                , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
            _stringFormat.Alignment = StringAlignment.Far;
            _size = G.MeasureString(_txt, _dimFont, (int)_dimLen, _stringFormat);
            // Right-aligned so the text ends at the arrows' x, placed 0.8 label heights below the
            // tail of the lower arrow.
            G.DrawString(_txt, _dimFont, _dimBrush, _hOffset,
                _DM.SinkFY(_len - 1.5 * _tmp - 0.15 * _diam) + 0.8f * _size.Height, _stringFormat);

            //Flow arrow
            _start = new PointF(_DM.SinkFX(0.0 - 1.2f * _HM * _tmp), _DM.SinkFY(_len - _tmp));
            // Flow arrow on the nozzle centreline: head 1.2 stub lengths left of the wall, just
            // past the stub end, tail out at -D, so it points into the nozzle.
            _end = new PointF(_DM.SinkFX(0.0 - _diam), _DM.SinkFY(_len - _tmp));
            G.DrawLine(_flowPen, _start, _end);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = StringAlignment.Far;
                // Inlet flow is gas plus liquid mass flow, converted from Value into the interface
                // mass-flow unit.
                double _flow = _drumObj.GasMassFlow.Value + _drumObj.LiquidMassFlow.Value;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                _size = G.MeasureString(_flowTxt, _labelFont, (int)_dimLen, _stringFormat);
                // Right-aligned to end at -0.45D and centred one label height above the arrow
                // line.
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(0.0 - 0.45 * _diam), _DM.SinkFY(_len - _tmp) - _size.Height, _stringFormat);
            }

            //Full vapour outlet
            _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.OutNozzleIntDiameter.Value);
            // The outlet ID goes through the same unit conversion as the inlet before being turned
            // into pixels.
            _txtWidth = _DM.SinkFX(_tmp) - _DM.SinkFX(0.0);
            // Head height above the top tangent at the nozzle's edges, so the stub starts on the
            // head curve rather than on the tangent line.
            double _offset = CalculateNozzleOffset(_tmp);
            // Centred on the axis: its left edge is at (D - d)/2 and it rises from len + offset.
            _startDim = new PointF(_DM.SinkFX((_diam - _tmp) * 0.5), _DM.SinkFY(_len + _offset));
            // Masks the head arc inside the nozzle opening, from one stub length above the start
            // to a tenth of a width below it.
            G.FillRectangle(Brushes.White, _DM.SinkFX((_diam - _tmp) * 0.5), _DM.SinkFY(_len + _offset) - _HM * _txtWidth, _txtWidth, 1.1F * _HM * _txtWidth);
            _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);
            //Dimensions
            float _vOffset = _DM.SinkFY(_len + _offset) - 0.5f * _HM * _txtWidth;
            // Horizontal ID arrows at half stub height, heads on each nozzle edge and tails 0.15D
            // outward.
            _start = new PointF(_DM.SinkFX((_diam-_tmp) / 2.0), _vOffset);
            _end = new PointF(_DM.SinkFX((_diam-_tmp) / 2.0 - 0.15 * _diam), _vOffset);
            G.DrawLine(_arrowPen, _start, _end);
            _start = new PointF(_DM.SinkFX((_diam + _tmp) / 2.0), _vOffset);
            _end = new PointF(_DM.SinkFX((_diam + _tmp) / 2.0 + 0.15 * _diam), _vOffset);
            G.DrawLine(_arrowPen, _start, _end);

            //Dimensions
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.OutNozzleIntDiameter.InterfaceValue, "###0.0")
                , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
            _stringFormat.Alignment = StringAlignment.Near;
            // Left-aligned label starting 0.01D past the right arrow's tail.
            G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX((_diam+_tmp) / 2.0 + 0.16*_diam), _vOffset, _stringFormat);
            
            //Flow arrow
            _start = new PointF(_DM.SinkFX(_diam / 2.0), _DM.SinkFY(_len + _offset) - 1.2F*_HM*_txtWidth);
            // Plain pipe from 1.2 stub lengths above the nozzle start up to one diameter above the
            // top tangent, where the flow line turns right.
            _end = new PointF(_DM.SinkFX(_diam / 2.0), _DM.SinkFY(_len + _diam));
            G.DrawLine(_vesselPen, _start, _end);
            // Outlet flow line runs from 2.5D back to the pipe at D/2, so the head at 2.5D points
            // away from the drum.
            _start = new PointF(_DM.SinkFX(2.5 * _diam), _DM.SinkFY(_len + _diam));
            _end = new PointF(_DM.SinkFX(_diam / 2.0), _DM.SinkFY(_len + _diam));
            G.DrawLine(_flowPen, _start, _end);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = StringAlignment.Near;
                // The vapour outlet label shows the gas mass flow only.
                double _flow = _drumObj.GasMassFlow.Value;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                _size = G.MeasureString(_flowTxt, _labelFont, (int)_dimLen, _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(1.5 * _diam), _DM.SinkFY(_len + _diam) - _size.Height, _stringFormat);
            }

            //Liquid outlet
            //Nozzle
            double _off = 0.0;
            // Depth of the bottom head below the tangent at the axis: a quarter diameter for
            // ellipsoidal, half for hemispherical, zero for flat or any other end type. The drain
            // pipe therefore starts at the head's lowest point.
            _off = _drumObj.EndType.Value == "Ellipsoidal" ? -0.25 * _diam : _off;
            _off = _drumObj.EndType.Value == "Hemispherical" ? -0.5 * _diam : _off;
            // Drain pipe runs straight down the axis to one diameter below the bottom tangent,
            // where the outgoing flow line starts.
            _start = new PointF(_DM.SinkFX(_diam / 2.0), _DM.SinkFY(_off));
            _end = new PointF(_DM.SinkFX(_diam / 2.0), _DM.SinkFY(0.0-_diam));
            G.DrawLine(_vesselPen, _start, _end);

            //Flow arrow
            _start = new PointF(_DM.SinkFX(2.5 * _diam), _DM.SinkFY(0.0 - _diam));
            // Same shape as the vapour outlet arrow, with the head at 2.5D pointing away.
            _end = new PointF(_DM.SinkFX(_diam / 2.0), _DM.SinkFY(0.0 -_diam));
            G.DrawLine(_flowPen, _start, _end);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = StringAlignment.Near;
                double _flow;
                // Liquid label shows the pump-out mass flow only when IncludePumpOutFlow is set;
                // otherwise it shows zero.
                if (_drumObj.IncludePumpOutFlow.Value==true)
                {
                    _flow = _drumObj.PumpOutMassFlow.Value;
                }
                else
                {
                    _flow = 0.0;
                }
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                _size = G.MeasureString(_flowTxt, _labelFont, (int)_dimLen, _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(1.5 * _diam), _DM.SinkFY(0.0 - _diam) - _size.Height, _stringFormat);
            }

            //Liquid level lines
            if (_layout.MinLLDisplay == true)
            {
                // Each level line spans the middle 40 percent of the diameter, 0.3D to 0.7D, at
                // its liquid height above the bottom tangent; MinLL uses the slop liquid height.
                Pen _tmpPen = new Pen(_layout.MinLLColour, _layout.MinLLThick);
                // Liquid heights use InterfaceValue, the same unit as _len, so SinkFY places them
                // on the same scale as the shell.
                float _hOff = _DM.SinkFY(_drumObj.CalcSlopLiquidHeight.InterfaceValue);
                Brush _tmpBrush = new SolidBrush(_layout.MinLLColour);
                G.DrawLine(_tmpPen, new PointF(_DM.SinkFX(_diam * 0.3), _hOff)
                            , new PointF(_DM.SinkFX(_diam * 0.7), _hOff));
                _stringFormat.Alignment = StringAlignment.Center;
                // Labels may wrap at just under half the diameter's pixel width; the MinLL label
                // sits 0.6 heights below its line.
                _size = G.MeasureString("MinLL", _labelFont, (int)(_dimDiam * 0.49), _stringFormat);
                G.DrawString("MinLL", _labelFont, _tmpBrush, _DM.SinkFX(_diam * 0.5), _hOff + 0.6f * _size.Height, _stringFormat);
            }
            if (_layout.MaxLLDisplay == true)
            {
                Pen _tmpPen = new Pen(_layout.MaxLLColour, _layout.MaxLLThick);
                // MaxLL follows the MinLL pattern with the maximum liquid height and puts its
                // label above the line instead.
                float _hOff = _DM.SinkFY(_drumObj.CalcMaxLiquidHeight.InterfaceValue);
                Brush _tmpBrush = new SolidBrush(_layout.MaxLLColour);
                G.DrawLine(_tmpPen, new PointF(_DM.SinkFX(_diam * 0.3), _hOff)
                            , new PointF(_DM.SinkFX(_diam * 0.7), _hOff));
                _stringFormat.Alignment = StringAlignment.Center;
                _size = G.MeasureString("MinLL", _labelFont, (int)(_dimDiam * 0.49), _stringFormat);
                G.DrawString("MaxLL", _labelFont, _tmpBrush, _DM.SinkFX(_diam * 0.5), _hOff - 0.6f * _size.Height, _stringFormat);
            }
            if (_layout.NormLLDisplay == true)
            {
                Pen _tmpPen = new Pen(_layout.NormLLColour, _layout.NormLLThick);
                float _hOff = _DM.SinkFY(_drumObj.CalcLiquidHeight.InterfaceValue);
                Brush _tmpBrush = new SolidBrush(_layout.NormLLColour);
                G.DrawLine(_tmpPen, new PointF(_DM.SinkFX(_diam * 0.3), _hOff)
                            , new PointF(_DM.SinkFX(_diam * 0.7), _hOff));
                _stringFormat.Alignment = StringAlignment.Center;
                _size = G.MeasureString("MinLL", _labelFont, (int)(_dimDiam * 0.49), _stringFormat);
                //Check if there is room above for the text, if not, write it below
                if (_hOff-_size.Height > _DM.SinkFX(_drumObj.CalcSlopLiquidHeight.InterfaceValue))
                {
                    G.DrawString("NormLL", _labelFont, _tmpBrush, _DM.SinkFX(_diam * 0.5), _hOff - 0.6f * _size.Height, _stringFormat);
                }
                else
                {
                    G.DrawString("NormLL", _labelFont, _tmpBrush, _DM.SinkFX(_diam * 0.5), _hOff + 0.6f * _size.Height, _stringFormat);
                }
            }

            //Write Title
            if (_layout.TitleDisplay == true)
            {
                // Title is centred on the vessel axis at a y of one title-line height in pixels, a
                // position independent of the drum mapping, so it sits a fixed distance from pixel
                // row 0 whatever the drum's size.
                _stringFormat.Alignment = StringAlignment.Center;
                _size = G.MeasureString(_drumObj.Name, _titleFont);
                G.DrawString(_drumObj.Name, _titleFont, Brushes.Black, _DM.SinkFX(_diam * 0.5), _size.Height, _stringFormat);
            }
 
        }

        /// <summary>
        /// Draws a horizontal drum in this order: heads, shell lines, length and diameter
        /// dimensions, the liquid outlet under the right end, level lines, title, then the top
        /// nozzles for the configuration. The nozzle masks come last, so they erase the top shell
        /// line under each nozzle.
        /// </summary>
        private void DrawHorizontalVessel(System.Drawing.Graphics G)
        {
            //Draw end curves
            if (_drumObj.EndType.Value == "Ellipsoidal")
            {
                // Ellipsoidal heads are half ellipses D/2 wide and D tall, centred on each
                // tangent. The sweep from 90 to 270 runs clockwise through 180 for the left half;
                // 270 to 450 runs through 0 for the right.
                RectangleF _arcRect = new RectangleF(_DM.SinkFX(-0.25 * _diam), _DM.SinkFY(_diam), 0.5f * _dimDiam, _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 90.0F, 180.0F);
                _arcRect = new RectangleF(_DM.SinkFX(_len - 0.25 * _diam), _DM.SinkFY(_diam), 0.5f * _dimDiam, _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 270.0F, 180.0F);

            }
            else if (_drumObj.EndType.Value == "Hemispherical")
            {
                // Hemispheres use a D by D circle centred on each tangent.
                RectangleF _arcRect = new RectangleF(_DM.SinkFX(-0.5 * _diam), _DM.SinkFY(_diam), _dimDiam, _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 90.0F, 180.0F);
                _arcRect = new RectangleF(_DM.SinkFX(_len - 0.5 * _diam), _DM.SinkFY(_diam), _dimDiam, _dimDiam);
                G.DrawArc(_vesselPen, _arcRect, 270.0F, 180.0F);
            }
            else if (_drumObj.EndType.Value == "Flat")
            {
                // Flat ends are vertical lines at x 0 and L; other end types leave the ends open.
                G.DrawLine(_vesselPen, _DM.SinkFX(0.0), _DM.SinkFY(0.0), _DM.SinkFX(0.0), _DM.SinkFY(_diam));
                G.DrawLine(_vesselPen, _DM.SinkFX(_len), _DM.SinkFY(0.0), _DM.SinkFX(_len), _DM.SinkFY(_diam));
            }

            //Drawing lines
            G.DrawLine(_vesselPen, _DM.SinkFX(0.0), _DM.SinkFY(0.0), _DM.SinkFX(_len), _DM.SinkFY(0.0));
            G.DrawLine(_vesselPen, _DM.SinkFX(0.0), _DM.SinkFY(_diam), _DM.SinkFX(_len), _DM.SinkFY(_diam));

            //Dimensions - Start with length lines
            //Extension lines
            PointF _start = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0));
            // Extension lines drop 0.3 diameter-pixels below the bottom shell line at both
            // tangents.
            PointF _end = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0) + 0.3F * _dimDiam);
            G.DrawLine(_dimPen, _start, _end);
            _start = new PointF(_DM.SinkFX(_len), _DM.SinkFY(0.0));
            _end = new PointF(_DM.SinkFX(_len), _DM.SinkFY(0.0) + 0.3F * _dimDiam);
            G.DrawLine(_dimPen, _start, _end);

            string _txt = string.Format("L = {0} {1}", generics.ExtendedFormatDbl(_len, "sigfig"), fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
            _start = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0) + 0.2F * _dimDiam);
            _end = new PointF(_DM.SinkFX(_len*0.2), _DM.SinkFY(0.0) + 0.2F * _dimDiam);
            _stringFormat.Alignment = StringAlignment.Center;
            _stringFormat.LineAlignment = StringAlignment.Center;
            SizeF _txtSize = G.MeasureString(_txt, _dimFont, (int)(_dimLen*0.8), _stringFormat);
            // Arrow length on each side is half of (0.9 times the length in pixels minus the label
            // width). Example: a 500 px length and an 80 px label give 185 px each, leaving a 130
            // px gap around the centred label. A label wider than 0.9 of the length makes this
            // negative, and the lines then point outward from the tangents.
            float _dim = (float)((0.9 * _dimLen - _txtSize.Width) / 2.0);
            // Label centred at mid length on the dimension row 0.2 diameter-pixels under the
            // shell.
            G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(_len/2.0), _DM.SinkFY(0.0) + 0.2F * _dimDiam, _stringFormat);
            _start = new PointF(_DM.SinkFX(0.0), _DM.SinkFY(0.0)+0.2f*_dimDiam);
            _end = new PointF(_DM.SinkFX(0.0) + _dim, _DM.SinkFY(0.0) + 0.2F * _dimDiam);
            // Heads at the tangents, with the lines running inward toward the label.
            G.DrawLine(_arrowPen, _start, _end);
            _start = new PointF(_DM.SinkFX(_len), _DM.SinkFY(0.0) + 0.2F * _dimDiam);
            _end = new PointF(_DM.SinkFX(_len)-_dim, _DM.SinkFY(0.0) + 0.2F * _dimDiam);
            G.DrawLine(_arrowPen, _start, _end);

            //For diameter - start with the text
            _txt = string.Format("D = {0} {1}", generics.ExtendedFormatDbl(_diam, "sigfig"), fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
            // Near alignment: the diameter label starts at the chosen x and is centred on the
            // shell's mid-height.
            _stringFormat.Alignment = StringAlignment.Near;
            _txtSize = G.MeasureString(_txt, _dimFont, (int)(_dimLen*0.8), _stringFormat);
            double _tmp;

            // Picks the ID of the nozzle at the left end of the top row, an outlet for 1in-2out
            // and an inlet otherwise. The diameter dimension then sits at a quarter of that ID,
            // left of where that nozzle starts at half its ID.
            if (_drumObj.VesselType.Value == "Horizontal 1in-2out")
            {
                _tmp = _drumObj.OutNozzleIntDiameter.Value;
            }
            else
            {
                _tmp = _drumObj.InNozzleIntDiameter.Value;
            }
            double _nd = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_tmp);
            _dim = _DM.SinkFX(_nd / 4.0);

            G.DrawString(_txt, _dimFont, _dimBrush, _dim, _DM.SinkFY(_diam / 2.0), _stringFormat);

            _start = new PointF(_dim, _DM.SinkFY(0.0));
            // Vertical arrows with heads on the bottom and top shell lines, stopping 0.6 label
            // heights from the label's centre.
            _end = new PointF(_dim, _DM.SinkFY(_diam / 2.0) + 0.6f * _txtSize.Height);
            G.DrawLine(_arrowPen, _start, _end);
            _start = new PointF(_dim, _DM.SinkFY(_diam));
            _end = new PointF(_dim, _DM.SinkFY(_diam / 2.0) - 0.6f * _txtSize.Height);
            G.DrawLine(_arrowPen, _start, _end);

            //Outlet line - Draw liquid line first
            _nd = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.OutNozzleIntDiameter.Value);
            // Liquid outlet pipe drops 0.6D from the bottom shell at one outlet-nozzle ID in from
            // the right tangent.
            _start = new PointF(_DM.SinkFX(_len - 1.0 * _nd), _DM.SinkFY(0.0));
            _end = new PointF(_DM.SinkFX(_len - 1.0 * _nd), _DM.SinkFY(0.0 - _diam * 0.6));
            G.DrawLine(_vesselPen, _start, _end);
            // Flow line from 0.5D past the right tangent back to the pipe; the head at the far end
            // points out.
            _start = new PointF(_DM.SinkFX(_len + 0.5*_diam), _DM.SinkFY(0.0 - _diam * 0.6));
            _end = new PointF(_DM.SinkFX(_len - 1.0 * _nd), _DM.SinkFY(0.0 - _diam * 0.6));
            G.DrawLine(_flowPen, _start, _end);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                // Short drums, L/D under 3.5, left-align the label at the pipe; longer ones centre
                // it on the pipe.
                _stringFormat.Alignment = _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Near : StringAlignment.Center;
                double _flow;
                if (_drumObj.IncludePumpOutFlow.Value == true)
                {
                    _flow = _drumObj.PumpOutMassFlow.Value;
                }
                else
                {
                    _flow = 0.0;
                }
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                // Label row 0.75D under the bottom tangent, just below the flow line at 0.6D.
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(_len - 1.0 * _nd), _DM.SinkFY(0.0 - _diam * 0.75), _stringFormat);
            }

            //Now add slop, max, norm lines after to over write overlaps
            if (_layout.MinLLDisplay == true)
            {
                Pen _tmpPen = new Pen(_layout.MinLLColour, _layout.MinLLThick);
                // Level lines run from 0.6L to 0.8L at each liquid height above the shell bottom.
                // MinLL and MaxLL labels end at 0.58L, left of the lines, while NormLL starts at
                // 0.82L on the right, which keeps it apart from the other two when the levels lie
                // close together.
                float _hOff = _DM.SinkFY(_drumObj.CalcSlopLiquidHeight.InterfaceValue);
                Brush _tmpBrush = new SolidBrush(_layout.MinLLColour);
                G.DrawLine(_tmpPen, new PointF(_DM.SinkFX(_len * 0.6), _hOff)
                            , new PointF(_DM.SinkFX(_len * 0.8), _hOff));
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString("MinLL", _labelFont, _tmpBrush, _DM.SinkFX(_len * 0.58), _hOff, _stringFormat);
            }
            if (_layout.MaxLLDisplay == true)
            {
                Pen _tmpPen = new Pen(_layout.MaxLLColour, _layout.MaxLLThick);
                float _hOff = _DM.SinkFY(_drumObj.CalcMaxLiquidHeight.InterfaceValue);
                Brush _tmpBrush = new SolidBrush(_layout.MaxLLColour);
                G.DrawLine(_tmpPen, new PointF(_DM.SinkFX(_len * 0.6), _hOff)
                            , new PointF(_DM.SinkFX(_len * 0.8), _hOff));
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString("MaxLL", _labelFont, _tmpBrush, _DM.SinkFX(_len * 0.58), _hOff, _stringFormat);
            }
            if (_layout.NormLLDisplay == true)
            {
                Pen _tmpPen = new Pen(_layout.NormLLColour, _layout.NormLLThick);
                float _hOff = _DM.SinkFY(_drumObj.CalcLiquidHeight.InterfaceValue);
                Brush _tmpBrush = new SolidBrush(_layout.NormLLColour);
                G.DrawLine(_tmpPen, new PointF(_DM.SinkFX(_len * 0.6), _hOff)
                            , new PointF(_DM.SinkFX(_len * 0.8), _hOff));
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString("NormLL", _labelFont, _tmpBrush, _DM.SinkFX(_len*0.82), _hOff, _stringFormat);
            }

            //Write Title
            if (_layout.TitleDisplay == true)
            {
                _stringFormat.Alignment = StringAlignment.Center;
                // Title centred over mid length at one title-line height from pixel row 0.
                _txtSize = G.MeasureString(_drumObj.Name, _titleFont);
                G.DrawString(_drumObj.Name, _titleFont, Brushes.Black, _DM.SinkFX(_len*0.5), _txtSize.Height, _stringFormat);
            }

            //Now add nozzle detail and flow for appropriate drum configuration.
            if (_drumObj.VesselType.Value == "Horizontal")
            {
                DrawHorizontalVesselNozzles(G);
            }
            else if (_drumObj.VesselType.Value == "Horizontal 1in-2out")
            {
                DrawHorizontal1In2OutVesselNozzles(G);
            }
            else if (_drumObj.VesselType.Value == "Horizontal 2in-1out")
            {
                // A horizontal type matching none of these three strings gets no top nozzles,
                // nozzle flows or flow labels.
                DrawHorizontal2In1OutVesselNozzles(G);
            }
        }

        /// <summary>
        /// Plain horizontal layout: an inlet at the left end and a vapour outlet at the right end
        /// of the top shell line. Each nozzle is masked, drawn, dimensioned at half stub height,
        /// then given an L-shaped flow path whose vertical leg rises from 1.2 to 2 stub lengths
        /// above the shell, with a flow label above it.
        /// </summary>
        private void DrawHorizontalVesselNozzles(System.Drawing.Graphics G)
        {
            //Loop inlet
            double _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.InNozzleIntDiameter.Value);
            // The ID is converted into the interface length unit, then into pixels as a difference
            // of two mapped points.
            float _txtWidth = _DM.SinkFX(_tmp) - _DM.SinkFX(0.0);
            // Inlet nozzle spans x 0.5d to 1.5d, so its centre is one d from the left tangent.
            PointF _startDim = new PointF(_DM.SinkFX(0.5*_tmp), _DM.SinkFY(_diam));
            // Erases the top shell line under the opening: from one stub length above the shell to
            // 0.2 widths below it.
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            // IsVertical true builds an upward stub from the left corner of its base.
            GraphicsPath _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);
            //Dimensions
            string _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.InNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
            // Dimension row at half stub height above the shell.
            float _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            // Short drums put the ID label outside the left tangent, right-aligned at -0.01L.
            // Longer ones start it just past the right arrow's tail, at 2d plus 0.01L.
            if (_drumObj.CalcLDRatio.Value < 3.5)
            {
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(0.0 - 0.01 * _len), _vOffset, _stringFormat);
            }
            else
            {
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString(_txt, _dimFont, _dimBrush,_DM.SinkFX(2.0 * _tmp + 0.01 * _len),  _vOffset,_stringFormat);
            }


            // Arrows outside the nozzle: heads on its edges at 0.5d and 1.5d, tails reaching 0 and
            // 2d.
            _startDim = new PointF(_DM.SinkFX(0.5 * _tmp), _vOffset);
            PointF _endDim = new PointF(_DM.SinkFX(0.0), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(1.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(2.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            //Flow arrows
            _vOffset = _DM.SinkFY(_diam) - 2.0f * _HM * _txtWidth;
            // Vertical leg with its head 1.2 stub lengths above the shell, just over the nozzle
            // end, pointing down into it; the plain horizontal leg comes in from -0.5D.
            _startDim = new PointF(_DM.SinkFX(1.0 * _tmp), _DM.SinkFY(_diam) - 1.2f * _HM * _txtWidth);
            _endDim = new PointF(_DM.SinkFX(1.0 * _tmp), _vOffset);
            G.DrawLine(_flowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(0.0 - 0.5 * _diam), _vOffset);
            _endDim = new PointF(_DM.SinkFX(1.0 * _tmp), _vOffset);
            G.DrawLine(_vesselPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                // Label above the top of the flow path showing gas plus liquid flow, right-aligned
                // at the nozzle centre for short drums and centred over it otherwise.
                _stringFormat.Alignment = _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Far : StringAlignment.Center;
                double _flow = _drumObj.GasMassFlow.Value + _drumObj.LiquidMassFlow.Value;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                SizeF _size = G.MeasureString(_flowTxt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(1.0 * _tmp), _vOffset - 0.8f * _size.Height, _stringFormat);
            }

            //Vapour outlet
            _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.OutNozzleIntDiameter.Value);
            _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // Outlet spans L - 1.5d to L - 0.5d, mirroring the inlet about mid length.
            _startDim = new PointF(_DM.SinkFX(_len -1.5* _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);

            //Dimensions
            _vOffset = _DM.SinkFY(_diam) - 0.5f*_HM*_txtWidth;
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.OutNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);

            // Mirrors the inlet: short drums put the label outside the right tangent at 1.01L,
            // longer ones right-align it to end at L - 2d - 0.01L.
            if (_drumObj.CalcLDRatio.Value < 3.5)
            {
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(1.01 * _len), 
                            _vOffset , _stringFormat);
            }
            else
            {
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString(_txt, _dimFont, _dimBrush, 
                            _DM.SinkFX(_len-2.0*_tmp - 0.01*_len), 
                            _vOffset, _stringFormat);
            }

            _startDim = new PointF(_DM.SinkFX(_len - 0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len - 1.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len -2.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            //Flow arrow
            _vOffset = _DM.SinkFY(_diam) - 2.0f * _HM * _txtWidth;
            // Here the vertical leg is plain and the horizontal leg carries the head at L + 0.5D,
            // so the flow points out of the drum.
            _startDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _DM.SinkFY(_diam) - 1.2f * _HM * _txtWidth);
            _endDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _vOffset);
            G.DrawLine(_vesselPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len + 0.5 * _diam), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _vOffset);
            G.DrawLine(_flowPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment =  _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Near : StringAlignment.Center;
                // Vapour outlet label shows gas mass flow.
                double _flow = _drumObj.GasMassFlow.Value;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                SizeF _size = G.MeasureString(_flowTxt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(_len - 1.0 * _tmp), _vOffset - 0.8f * _size.Height, _stringFormat);
            }
        }

        /// <summary>
        /// 1in-2out layout: one inlet at mid length and a vapour outlet at each end. Each piece
        /// follows the plain layout's pattern, and the gas flow is split evenly between the two
        /// outlet labels.
        /// </summary>
        private void DrawHorizontal1In2OutVesselNozzles(System.Drawing.Graphics G)
        {
            //Loop inlet
            double _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.InNozzleIntDiameter.Value);
            float _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // Inlet centred on mid length: its left edge is at L/2 - d/2.
            PointF _startDim = new PointF(_DM.SinkFX(_len*0.5 - 0.5 * _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            GraphicsPath _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);
            //Dimensions
            float _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            string _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.InNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
            SizeF _size = G.MeasureString(_txt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
            _stringFormat.Alignment = StringAlignment.Near;
            // ID label starts just right of the nozzle, a tenth of a label height past its right
            // edge, at stub-top height.
            G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(_len*0.5f+0.5f* _tmp)+0.1f*_size.Height, _DM.SinkFY(_diam)-_HM*_txtWidth, _stringFormat);

            // Arrows with heads on the nozzle edges and tails half an ID outward.
            _startDim = new PointF(_DM.SinkFX(_len*0.5 - 0.5 * _tmp), _vOffset);
            PointF _endDim = new PointF(_DM.SinkFX(_len*0.5 - 1.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len*0.5 + 0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len * 0.5 + 1.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            // A short dimPen tick at the right arrow's tail, from half to three quarters of a stub
            // length above the shell; the - + works as a plain subtraction.
            _startDim = new PointF(_DM.SinkFX(_len * 0.5 + 1.0 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len * 0.5 + 1.0 * _tmp), _DM.SinkFY(_diam) - +0.75f * _HM * _txtWidth);
            G.DrawLine(_dimPen, _startDim, _endDim);

            //Flow arrows
            _startDim = new PointF(_DM.SinkFX(_len*0.5), _DM.SinkFY(_diam) -1.1f * _HM * _txtWidth);
            // Head at 1.1 stub lengths above the shell, tail at 1.8, so the arrow points down into
            // the inlet; the label is centred at 2 stub lengths.
            _endDim = new PointF(_DM.SinkFX(_len*0.5), _DM.SinkFY(_diam) - 1.8f * _HM * _txtWidth);
            G.DrawLine(_flowPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = StringAlignment.Center;
                // Inlet label carries the total gas plus liquid flow.
                double _flow = _drumObj.GasMassFlow.Value + _drumObj.LiquidMassFlow.Value;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(_len * 0.5), _DM.SinkFY(_diam) - 2.0f * _HM * _txtWidth, _stringFormat);
            }

            //Vapour outlet 1/2
            _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.OutNozzleIntDiameter.Value);
            _txtWidth = _DM.SinkFX(_tmp) - _DM.SinkFX(0.0);
            // First outlet at the left end, placed exactly like the plain layout's inlet; only the
            // ID and which leg carries the head differ.
            _startDim = new PointF(_DM.SinkFX(0.5 * _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);

            //Dimensions
            _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.OutNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);

            if (_drumObj.CalcLDRatio.Value < 3.5)
            {
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(0.0 - 0.01 * _len),
                            _vOffset, _stringFormat);
            }
            else
            {
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString(_txt, _dimFont, _dimBrush,
                            _DM.SinkFX(2.0 * _tmp + 0.01 * _len),
                            _vOffset, _stringFormat);
            }

            _startDim = new PointF(_DM.SinkFX(0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(0.0), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(1.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(2.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            //Flow arrow
            _vOffset = _DM.SinkFY(_diam) - 1.8f * _HM * _txtWidth;
            // Vertical leg plain, horizontal leg headed at -0.5D pointing out to the left; the
            // path tops out at 1.8 stub lengths rather than the plain layout's 2.
            _startDim = new PointF(_DM.SinkFX(1.0 * _tmp), _DM.SinkFY(_diam) - 1.2f * _HM * _txtWidth);
            _endDim = new PointF(_DM.SinkFX(1.0 * _tmp), _vOffset);
            G.DrawLine(_vesselPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(0.0 - 0.5 * _diam), _vOffset);
            _endDim = new PointF(_DM.SinkFX(1.0 * _tmp), _vOffset);
            G.DrawLine(_flowPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Far : StringAlignment.Center;
                // Each outlet label shows half the gas mass flow.
                double _flow = _drumObj.GasMassFlow.Value / 2.0;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                _size = G.MeasureString(_flowTxt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(1.0 * _tmp), _vOffset - 0.8f * _size.Height, _stringFormat);
            }

            //Vapour outlet 2/2
            _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.OutNozzleIntDiameter.Value);
            _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // Second outlet at the right end, mirroring the first.
            _startDim = new PointF(_DM.SinkFX(_len - 1.5 * _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);

            //Dimensions
            _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.OutNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);

            if (_drumObj.CalcLDRatio.Value < 3.5)
            {
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(1.01 * _len),
                            _vOffset, _stringFormat);
            }
            else
            {
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString(_txt, _dimFont, _dimBrush,
                            _DM.SinkFX(_len - 2.0 * _tmp - 0.01 * _len),
                            _vOffset, _stringFormat);
            }

            _startDim = new PointF(_DM.SinkFX(_len - 0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len - 1.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len - 2.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            //Flow arrow
            _vOffset = _DM.SinkFY(_diam) - 1.8f * _HM * _txtWidth;
            _startDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _DM.SinkFY(_diam) - 1.2f * _HM * _txtWidth);
            _endDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _vOffset);
            G.DrawLine(_vesselPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len + 0.5 * _diam), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _vOffset);
            G.DrawLine(_flowPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Near : StringAlignment.Center;
                double _flow = _drumObj.GasMassFlow.Value / 2.0;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                _size = G.MeasureString(_flowTxt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(_len - 1.0 * _tmp), _vOffset - 0.8f * _size.Height, _stringFormat);
            }
        }

        /// <summary>
        /// 2in-1out layout: the vapour outlet sits at mid length and a feed inlet at each end,
        /// drawn like the 1in-2out layout with the flow directions reversed.
        /// </summary>
        private void DrawHorizontal2In1OutVesselNozzles(System.Drawing.Graphics G)
        {
            //Vapour outlet
            double _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.OutNozzleIntDiameter.Value);
            float _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // Outlet centred at mid length; its ID label starts at the nozzle's right edge at
            // stub-top height.
            PointF _startDim = new PointF(_DM.SinkFX(_len*0.5 - 0.5 * _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            GraphicsPath _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);
            //Dimensions
            float _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            string _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.OutNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
            _stringFormat.Alignment = StringAlignment.Near;
            G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(_len*0.5f + 0.5f * _tmp), _DM.SinkFY(_diam) - _HM * _txtWidth, _stringFormat);

            _startDim = new PointF(_DM.SinkFX(_len * 0.5 - 0.5 * _tmp), _vOffset);
            PointF _endDim = new PointF(_DM.SinkFX(_len * 0.5 - 1.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len * 0.5 + 0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len * 0.5 + 1.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            _startDim = new PointF(_DM.SinkFX(_len * 0.5 + 1.0 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len * 0.5 + 1.0 * _tmp), _DM.SinkFY(_diam) - +0.75f * _HM * _txtWidth);
            G.DrawLine(_dimPen, _startDim, _endDim);

            //Flow arrows
            _startDim = new PointF(_DM.SinkFX(_len * 0.5), _DM.SinkFY(_diam) - 1.8f * _HM * _txtWidth);
            // Head at 1.8 stub lengths, tail at 1.1, so the arrow points up out of the outlet; the
            // label shows gas mass flow.
            _endDim = new PointF(_DM.SinkFX(_len * 0.5), _DM.SinkFY(_diam) - 1.1f * _HM * _txtWidth);
            G.DrawLine(_flowPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = StringAlignment.Center;
                double _flow = _drumObj.GasMassFlow.Value;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(_len * 0.5), _DM.SinkFY(_diam) - 2.0f * _HM * _txtWidth, _stringFormat);
            }

            //Feed inlet 1/2
            _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.InNozzleIntDiameter.Value);
            _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // First feed inlet at the left end: the vertical leg carries the head pointing down
            // into it, and the horizontal leg from -0.5D is plain.
            _startDim = new PointF(_DM.SinkFX(0.5 * _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            _nozzle = CreateNozzle(_startDim, _tmp, true, false);
            G.DrawPath(_vesselPen, _nozzle);

            //Dimensions
            _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.InNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);

            if (_drumObj.CalcLDRatio.Value < 3.5)
            {
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(0.0 - 0.01 * _len),
                            _vOffset, _stringFormat);
            }
            else
            {
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString(_txt, _dimFont, _dimBrush,
                            _DM.SinkFX(2.0 * _tmp + 0.01 * _len),
                            _vOffset, _stringFormat);
            }

            _startDim = new PointF(_DM.SinkFX(0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(0.0), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(1.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(2.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            //Flow arrow
            _vOffset = _DM.SinkFY(_diam) - 1.8f * _HM * _txtWidth;
            _startDim = new PointF(_DM.SinkFX(1.0 * _tmp), _DM.SinkFY(_diam) - 1.2f * _HM * _txtWidth);
            _endDim = new PointF(_DM.SinkFX(1.0 * _tmp), _vOffset);
            G.DrawLine(_flowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(0.0 - 0.5 * _diam), _vOffset);
            _endDim = new PointF(_DM.SinkFX(1.0 * _tmp), _vOffset);
            G.DrawLine(_vesselPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Far : StringAlignment.Center;
                // Each feed label shows half of the gas plus liquid flow.
                double _flow = (_drumObj.GasMassFlow.Value+_drumObj.LiquidMassFlow.Value) / 2.0;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                SizeF _size = G.MeasureString(_flowTxt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(1.0 * _tmp), _vOffset - 0.8f * _size.Height, _stringFormat);
            }

            //Feed inlet 2/2
            _tmp = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_drumObj.InNozzleIntDiameter.Value);
            _txtWidth = _DM.SinkFX(_tmp) -_DM.SinkFX(0.0);
            // Second feed inlet at the right end, mirroring the first.
            _startDim = new PointF(_DM.SinkFX(_len - 1.5 * _tmp), _DM.SinkFY(_diam));
            G.FillRectangle(Brushes.White, new RectangleF(_startDim.X, _startDim.Y - _HM * _txtWidth,
                             _txtWidth, 1.2f * _HM * _txtWidth));
            _nozzle = CreateNozzle(_startDim, _tmp,true,false);
            G.DrawPath(_vesselPen, _nozzle);
            //Dimensions
            _vOffset = _DM.SinkFY(_diam) - 0.5f * _HM * _txtWidth;
            _txt = string.Format("ID = {0} {1}", generics.ExtendedFormatDbl(_drumObj.InNozzleIntDiameter.InterfaceValue, "###0.0")
                    , fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);

            if (_drumObj.CalcLDRatio.Value < 3.5)
            {
                _stringFormat.Alignment = StringAlignment.Near;
                G.DrawString(_txt, _dimFont, _dimBrush, _DM.SinkFX(1.01 * _len),
                            _vOffset, _stringFormat);
            }
            else
            {
                _stringFormat.Alignment = StringAlignment.Far;
                G.DrawString(_txt, _dimFont, _dimBrush,
                            _DM.SinkFX(_len - 2.0 * _tmp - 0.01 * _len),
                            _vOffset, _stringFormat);
            }

            _startDim = new PointF(_DM.SinkFX(_len - 0.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len - 1.5 * _tmp), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len - 2.0 * _tmp), _vOffset);
            G.DrawLine(_arrowPen, _startDim, _endDim);

            //Flow arrow
            _vOffset = _DM.SinkFY(_diam) - 1.8f * _HM * _txtWidth;
            _startDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _DM.SinkFY(_diam) - 1.2f * _HM * _txtWidth);
            _endDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _vOffset);
            G.DrawLine(_flowPen, _startDim, _endDim);
            _startDim = new PointF(_DM.SinkFX(_len + 0.5 * _diam), _vOffset);
            _endDim = new PointF(_DM.SinkFX(_len - 1.0 * _tmp), _vOffset);
            G.DrawLine(_vesselPen, _startDim, _endDim);

            //Write flowrate
            if (_layout.LabelDisplay == true)
            {
                _stringFormat.Alignment = _drumObj.CalcLDRatio.Value < 3.5 ? StringAlignment.Near : StringAlignment.Center;
                double _flow = (_drumObj.GasMassFlow.Value+_drumObj.LiquidMassFlow.Value) / 2.0;
                string _flowTxt = "Flow = " + generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(_flow), "sigfig") + " " +
                                  fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
                SizeF _size = G.MeasureString(_flowTxt, _dimFont, (int)(_dimDiam * 2), _stringFormat);
                G.DrawString(_flowTxt, _labelFont, Brushes.Black, _DM.SinkFX(_len - 1.0 * _tmp), _vOffset - 0.8f * _size.Height, _stringFormat);
            }
        }

        /// <summary>
        /// Height of the top head above the tangent line at the edge of a centred nozzle of
        /// diameter NozzleDiam, so a vertical outlet can start where it meets the head. Flat and
        /// unrecognised end types return 0. A nozzle wider than the vessel gives NaN for both
        /// curved heads.
        /// </summary>
        private double CalculateNozzleOffset(double NozzleDiam)
        {
            if (_drumObj.EndType.Value == "Ellipsoidal")
            {
                // Ellipse with half-width D/2 and half-height D/4: its height at x = d/2 is D/4
                // times the square root of 1 - d²/D², and _r holds D² for that ratio. Example: D 2
                // and d 1 give sqrt(0.25 x 0.75) = 0.433.
                double _r = _diam * _diam;
                return System.Math.Sqrt(_diam / 4.0 * (_diam / 4.0) * (1 - NozzleDiam * NozzleDiam / _r));
            }
            else if (_drumObj.EndType.Value == "Hemispherical")
            {
                double _r = _diam / 2.0;
                // Circle of radius D/2: cos(asin(x/r)) times r equals sqrt(r² - x²) with x = d/2.
                // Example: D 2 and d 1 give r 1, asin 0.5 = 30 degrees and cos 30 = 0.866.
                return System.Math.Cos(System.Math.Asin(NozzleDiam / 2.0 / _r)) * _r;
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Builds an open path for a nozzle stub: two parallel sides HM nozzle widths long, joined
        /// at the free end by an S-shaped pair of arcs. Start is the base corner: the left corner
        /// for an upward stub, the upper corner for a sideways one. The path is returned undrawn
        /// and unclosed, so the base stays open where the stub meets the shell.
        /// </summary>
        private GraphicsPath CreateNozzle(PointF Start, double NozDiam, bool IsVertical,bool IsLeft)
        {
            GraphicsPath _nozzle = new GraphicsPath();
            // Nozzle width in pixels, taken from the x scale and used in both directions.
            float _fNozD = _DM.SinkFX(NozDiam) - _DM.SinkFX(0.0);
            float _radius;
            float _centre;
            if (IsVertical == true)
            {
                // Left side, drawn up from the base.
                _nozzle.AddLine(Start.X, Start.Y, Start.X, Start.Y - _HM*_fNozD);
                float _offset = _fNozD / 2.0f;
                float _dim = _fNozD / 10.0f;
                // Each arc is a circular segment across half the end, with chord c = width/2 and
                // bulge s = width/10, so r = c²/(8s) + s/2. Example: a 20 px nozzle gives c 10, s
                // 2, r 7.25 px and a sweep of 2 asin(10 / 14.5), about 87 degrees. The ratios are
                // fixed, so every stub has the same shape; a zero width gives 0/0 and a NaN
                // radius.
                _radius = 0.5f * (_offset * _offset / (4.0F * _dim) + _dim);
                float _sweepAngle = (float)(2.0 * System.Math.Asin(_offset / (2.0f * _radius)) * 180.0 / System.Math.PI);
                _centre = Start.X + _fNozD / 2.0f;
                // The left-half arc's circle sits below the stub end, so its top, centred on 270
                // degrees, bulges a tenth of a width above the end.
                RectangleF _arcBox = new RectangleF(_centre - _fNozD / 4.0f - _radius, Start.Y - _HM*_fNozD - _dim,
                                                    2.0f * _radius, 2.0f * _radius);
                _nozzle.AddArc(_arcBox, 270.0f - _sweepAngle / 2.0f, _sweepAngle);
                _arcBox = new RectangleF(_centre + _fNozD / 4.0f - _radius, Start.Y - _HM*_fNozD + _dim - 2.0f * _radius,
                                        2.0f * _radius, 2.0f * _radius);
                // The right-half arc's circle sits above the end, and its lowest point bulges a
                // tenth of a width below. Sweeping backwards from 90 plus half the sweep keeps the
                // path moving left to right, so it joins the first arc.
                _nozzle.AddArc(_arcBox, 90.0f + _sweepAngle / 2.0f, -_sweepAngle);
                // Right side, back down to the base.
                _nozzle.AddLine(Start.X + _fNozD, Start.Y - _HM*_fNozD, Start.X + _fNozD, Start.Y);
                return _nozzle;
            }
            else if (IsLeft == true)
            {
                // Sideways stub to the left: the top side runs out from the wall, then come the
                // same two arcs turned a quarter turn, the upper one bulging back toward the wall
                // and the lower one away from it, then the bottom side returns to Start.X one
                // width lower.
                _nozzle.AddLine(Start.X, Start.Y, Start.X - _HM*_fNozD, Start.Y);
                float _offset = _fNozD / 2.0f;
                float _dim = _fNozD / 10.0f;
                _radius = 0.5f * (_offset * _offset / (4.0F * _dim) + _dim);
                float _sweepAngle = (float)(2.0 * System.Math.Asin(_offset / (2.0f * _radius)) * 180.0 / System.Math.PI);
                _centre = Start.Y + _fNozD / 2.0f;
                RectangleF _arcBox = new RectangleF(Start.X - _HM*_fNozD + _dim - 2.0000f * _radius, _centre - _fNozD / 4.0f - _radius, 
                                                    2.0f * _radius, 2.0f * _radius);

                _nozzle.AddArc(_arcBox, 360.0f - _sweepAngle / 2.0f, _sweepAngle);
                _arcBox = new RectangleF(Start.X - _HM*_fNozD - _dim, _centre + _fNozD / 4.0f - _radius,
                                        2.0f * _radius, 2.0f * _radius);
                _nozzle.AddArc(_arcBox, 180.0f + _sweepAngle / 2.0f, -_sweepAngle);
                _nozzle.AddLine(Start.X - _HM*_fNozD, Start.Y + _fNozD, Start.X, Start.Y + _fNozD);
                return _nozzle;
            }
            else
            {
                _nozzle.AddLine(Start.X, Start.Y, Start.X + 2.0F*_fNozD, Start.Y);
                float _offset = _fNozD / 2.0f;
                float _dim = _fNozD / 10.0f;
                _radius = 0.5f * (_offset * _offset / (4.0F * _dim) + _dim);
                float _sweepAngle = (float)(2.0 * System.Math.Asin(_offset / (2.0f * _radius)) * 180.0 / System.Math.PI);
                _centre = Start.Y + _fNozD / 2.0f;
                RectangleF _arcBox = new RectangleF(Start.X + _HM*_fNozD + _dim - 2.0000f * _radius, _centre - _fNozD / 4.0f - _radius,
                                                    2.0f * _radius, 2.0f * _radius);

                _nozzle.AddArc(_arcBox, 360.0f - _sweepAngle / 2.0f, _sweepAngle);
                _arcBox = new RectangleF(Start.X + _HM*_fNozD - _dim, _centre + _fNozD / 4.0f - _radius,
                                        2.0f * _radius, 2.0f * _radius);
                _nozzle.AddArc(_arcBox, 180.0f + _sweepAngle / 2.0f, -_sweepAngle);
                _nozzle.AddLine(Start.X + _HM*_fNozD, Start.Y + _fNozD, Start.X, Start.Y + _fNozD);
                return _nozzle;
            }
        }


    }
}
