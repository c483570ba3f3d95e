using WebSupergoo.ABCpdf13;
using WebSupergoo.ABCpdf13.Drawing;
using WebSupergoo.ABCpdf13.Drawing.Drawing2D;
using System.Collections.Generic;
using Flaresim.ErrorHandling;
using RectangleF = System.Drawing.RectangleF;
using PointF = System.Drawing.PointF;
using StringAlignment = System.Drawing.StringAlignment;

namespace Flaresim.FlaresimImage
{
    /// <summary>Class for generating a PDF file from the Isopleth object.</summary>
    /// <remarks>Note: does nothing if x-axis range is zero or y range is zero.</remarks>
    public class isoplot2pdf
    {
        private fswObj _isoObj;     //reference to the Isopleth object
        private string _title;      //title string for plot
        private string _desc;       //description string for isopleths
        private string _offsetText; //description text for offset
        private string _isoUnit;    //units for isopleths
        private string _lenUnit;    //units for lengths
        private double _offsetValue;//value corresponding to offset
        private fswGridAxis _plotAxis1;  //the axis programmed for the PDF image y values
        private fswGridAxis _plotAxis2;  //the axis programmed for the PDF image x values
        private bool _plotFlame;    // flame plot, yes/no
        private bool _axesOk;       //indicates whether everything is OK with plot axes and scaling
        private coordinateMapper _PA; //recipient of locations on plot area coordinates; primary display resides here
        private fswIsoPlotOptions _opt; //plotting options

        private bool _labelIso; //label each isopleth with a capital letter
        private double _Xmin;   //extents of axes in family units [lengths], min value
        private double _Xmax;   //extents of axes in family units [lengths], max value
        private double _Ymin;   //extents of axes in family units [lengths], min value
        private double _Ymax;   //extents of axes in family units [lengths], max value
        private double _rangeX; //x-axis extent
        private double _rangeY; //y-axis extent
        private double _minRange; //minimum of x and y axes extents
        private double _minXpa; //view limit; some points off the drawing will be in view
        private double _maxXpa;
        private double _minYpa;
        private double _maxYpa;
        private double _plotaspect; //x-axis range/y-axis range
        private Pen _blackPen, _finePen;

        /// <summary>Initializer for isoplot2pdf class object.</summary>
        /// <param name="IsoObject">Isopleth object for results to be plotted.</param>
        /// <param name="PlotArea">Coordinate mapper for plot area drawing position.</param>
        public isoplot2pdf(fswObj IsoObject, coordinateMapper PlotArea)
        {
            _PA = PlotArea;
            _isoObj = IsoObject;
            _axesOk = false;
            _labelIso = false;  //default: no capital letter labels
            _plotFlame = true; //default: yes, plot flames
            // The 2-point pen draws the frame. The 0.5-point pen draws the grid and is switched to
            // dashes in DrawAxes.
            _blackPen = new Pen(Color.Black, 2.0);
            _finePen = new Pen(Color.Black, 0.5);
        }
        //get/set plot title string-------------------
        /// <summary>Title string displayed in plot.</summary>
        public string TitleString
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>Description string displayed in plot, ie "Isopleths are for Net Heat Flux (BTU/hr/ft^2)" or "Isopleths are for Pressure (psig)"</summary>
        public string DescString
        {
            get { return _desc; }
            set { _desc = value; }
        }
        /// <summary>Displayed string defining the offset value, ie "z/hstack(0) = 0.5", "z = 15.0 ft" etc</summary>
        public string OffsetString
        {
            get { return _offsetText; }
            set { _offsetText = value; }
        }
        /// <summary>Units for Isopleth in string format, ie "BTU/hr/ft^2" or "psig" etc.</summary>
        public string IsoUnitString //the units for the Isopleth in string format
        {
            get { return _isoUnit; }
            set { _isoUnit = value; }
        }
        /// <summary>Units for length, string format, referring to X and Y axes, ie "ft" or "m".</summary>
        public string LengthUnitString
        {
            get { return _lenUnit; }
            set { _lenUnit = value; }
        }
        /// <summary>Value of the offset axis which identifies the location of the X and Y plane in a 2D isopleth; ie z = hstack(0) will be a Double number equal to the flame height.</summary>
        public double OffsetValue
        {
            get { return _offsetValue; }
            set { _offsetValue = value; }
        }
        /// <summary>The Isoplot2PDF generator for 2d plots is governed by the fswIsoPlotOptions class object for the 2D plotting.</summary>
        public fswIsoPlotOptions PlotOptions
        {
            get { return _opt; }
            set { _opt = value; }
        }
        /// <summary>Axis1 variable is the Grid Axis providing the Y values / labels&amp;ranges of the Contour &amp; Axis plotting.</summary>
        public fswGridAxis Axis1 //the grid axis class object defining axis 1
        {
            get { return _plotAxis1; }
            set { _plotAxis1 = value; }
        }
        /// <summary>Axis2 variable is the Grid Axis providing the X values / labels&amp;ranges of the Contour &amp; Axis plotting.</summary>
        public fswGridAxis Axis2
        {
            get { return _plotAxis2; }
            set { _plotAxis2 = value; }
        }
        /// <summary>PDF plotting displays the flames, if PlotFlame is true. </summary>
        public bool PlotFlame
        {  //yes, plot the flames, if applicable
            get { return _plotFlame; }
            set { _plotFlame = value; }
        }
        /// <summary>Indicates whether the plot axes and scaling are OK for the PDF file generation.</summary>
        public bool AxesOK
        {
            get { return _axesOk; }
            // Stores whatever value is given, so AxesOK can be set true or false from outside.
            set
            {
                if (!value)
                    _axesOk = false;
                else
                    _axesOk = value;
            }
        }
        /// <summary>Labels each isopleth with a Capital Letter (A..Z in alphabetical order, from the list of isopleths in the plot options class object).</summary>
        public bool LabelIso
        {
            get { return _labelIso; }
            // Changing labels invalidates the axes flag, so DrawAxes must run again to set it
            // true.
            set { _labelIso = value; AxesOK = false; }
        }
        //-----------------------------------------------------------
        //PUBLIC METHODS:
        //-----------------------------------------------------------

        //update axes so scaling is correct!
        /// <summary>Method for updating plot axes based on values, range selections in Plot Options.</summary>
        /// <remarks>Called when plot options change or fswObj option in coordinate mapper changes.</remarks>
        public void UpdateScaling()
        {
            double BorderSpace = 0.05;
            // TitleSpace, DescSpace and the axis spaces are percentages, so dividing by 100 turns
            // them into fractions added to the base 0.05 margin.
            if (_opt.TitleDisplay) BorderSpace += _opt.TitleSpace / 100;
            if (_opt.DescDisplay) BorderSpace += _opt.DescSpace / 100;
            //set plot area extents (from coordinateMapper):
            _Xmin = _plotAxis2.MinValue.InterfaceValue;
            _Xmax = _plotAxis2.MaxValue.InterfaceValue;
            _Ymin = _plotAxis1.MinValue.InterfaceValue;
            _Ymax = _plotAxis1.MaxValue.InterfaceValue;
            double V_Xmin, V_Xmax, V_Ymin, V_Ymax;
            V_Xmin = _Xmin; V_Ymin = _Ymin; V_Xmax = _Xmax; V_Ymax = _Ymax; //initial view is identical
            _rangeX = _Xmax - _Xmin;
            _rangeY = _Ymax - _Ymin;
            // A zero extent on either axis returns before any scaling, so _PA keeps its previous
            // source extents and the plot-area limits keep their old values.
            if (generics.IsZero(_rangeX) || generics.IsZero(_rangeY)) return;  //show nothing, UI: NaN
            _plotaspect = _rangeX / _rangeY;
            _minRange = System.Math.Min(_rangeX, _rangeY);

            //things to be scaled by PA from our perspective:
            double XaxisBorder, YaxisBorder, TitleBorder, TextBorder;
            YaxisBorder = _opt.YAxisDisplay ? 0.1 + _opt.YAxisSpace / 100 : 0.1; //in meters from edge
            TitleBorder = BorderSpace; //in meters from edge
            TextBorder = 0.04;
            XaxisBorder = _opt.XAxisDisplay ? 0.05 + _opt.XAxisSpace / 100 : 0.05; //in meters from edge

            //adjust aspect if 1,1 or x/y is not 1,1:
            if (_plotaspect > 1)
            {
                YaxisBorder *= _plotaspect;
                TitleBorder *= _plotaspect;
                XaxisBorder *= _plotaspect;
            }
            else if (_plotaspect < 1) _plotaspect = 1; //don't allow expansion if below 1,1 isoplethrange...

            //expand smaller axis to fit aspect ratio range (UI: ignores plot area aspect ratio):
            //initial drawing area:
            double DriftY = XaxisBorder + TitleBorder;
            double DriftX = YaxisBorder + TextBorder;
            double RangeExpand = DriftY > DriftX ? DriftY - DriftX : 0;
            double RangeExpandY = DriftX > DriftY ? DriftX - DriftY : 0;

            // Centres the shorter data range inside a span equal to the longer one. The axis
            // values themselves (_Xmin.._Ymax) stay unchanged, so only the view is widened.
            if (_rangeY < _rangeX)
            {
                V_Ymin = _Ymin - 0.5 * (_rangeX - _rangeY);
                V_Ymax = _Ymax + 0.5 * (_rangeX - _rangeY);
            }
            else if (_rangeY > _rangeX)
            {
                V_Xmin = _Xmin - 0.5 * (_rangeY - _rangeX);
                V_Xmax = _Xmax + 0.5 * (_rangeY - _rangeX);
            }
            //expand one direction evenly:
            double Xbox = V_Xmin - (YaxisBorder + 0.5 * RangeExpand) * _minRange;
            double Xinit = V_Xmax + (TextBorder + 0.5 * RangeExpand) * _minRange;
            double Ybox = V_Ymin - (XaxisBorder + 0.5 * RangeExpandY) * _minRange;
            double Yinit = V_Ymax + (TitleBorder + 0.5 * RangeExpandY) * _minRange;

            // The limits below are the data box in sink coordinates. ClipLine and PlotContours
            // compare every drawn point against them, so this method must run before any plotting.
            _PA.SetSourceExtents(Xbox, Ybox, Xinit, Yinit);
            _minXpa = _PA.SinkX(_Xmin);
            _maxXpa = _PA.SinkX(_Xmax);
            _minYpa = _PA.SinkY(_Ymin);//min y is max graph position
            _maxYpa = _PA.SinkY(_Ymax); //max y is min graph position

            double Swap;
            if (_minXpa > _maxXpa)
            { Swap = _maxXpa; _maxXpa = _minXpa; _minXpa = Swap; }
            if (_minYpa > _maxYpa)
            { Swap = _maxYpa; _maxYpa = _minYpa; _minYpa = Swap; }
        }
        //-------------------------------------------------------
        /// <summary>Draws the contours and colour fill between as an PDF image.</summary>
        /// <param name="G">The graphics object we are using as a surface to draw on.</param>
        /// <param name="Con">The contour class object created with whatever isopleth, calc cycle results desired.</param>
        /// <param name="Set">An array of isoContour class objects with data as to colour, colour fill, etc. for each isopleth.</param>
        public void DrawPlotImage(Graphics G, contour Con, fswIsoPlotOptions.isoContour[] Set)
        { //create the PDF image file for export purposes
            coordinateMapper PA = new coordinateMapper();
            RectangleF R = new RectangleF(_PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax), _PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin), (_PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax)));
            PA.SetSinkExtents(0, R.Height* 2, R.Width * 2, 0);
            isoplot2 ISO2PDF = new isoplot2(_isoObj, PA);
            ISO2PDF.PlotOptions = PlotOptions;
            ISO2PDF.Axis1 = Axis1;
            ISO2PDF.Axis2 = Axis2;
            // GenPlotImage writes into this stream, and FromStream reads it back as an ABCpdf
            // image placed over the data box.
            System.IO.MemoryStream p = new System.IO.MemoryStream();
            ISO2PDF.GenPlotImage(p, Con, Set);
            //since everything else is pdf:
            WebSupergoo.ABCpdf13.Drawing.Image I = WebSupergoo.ABCpdf13.Drawing.Image.FromStream(p);
            double R_L = _PA.SinkFX(_Xmin);
            double R_T = _PA.SinkFY(_Ymax);
            double R_W = _PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin);
            double R_H = (_PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax));
            G.DrawImage(I, R_L, R_T, R_W, R_H);
        }
        /// <summary>Draws the plot area axes and scaling to the class object's coordinateMapper's surface, if valid.</summary>
        /// <param name="G">The graphics object we are using as a surface to draw on.</param>
        private void DrawAxes(Graphics G)
        {
            RectangleF R = new RectangleF(_PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax), _PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin), (_PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax)));
            G.DrawRectangle(_blackPen, (double)R.Left, (double)R.Top, (double)R.Width, (double)R.Height);
            Brush B = new SolidBrush(Color.Black);
            StringFormat SF = new StringFormat();
            Font SFont = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);

            string s;
            if (_opt.GridDisplay)
            {
                //make grid lines
                double rX = _rangeX / (_opt.GridLines + 1);
                double rY = _rangeY / (_opt.GridLines + 1);
                _finePen.DashStyle = DashStyle.Dash;
                for (int i = 1; i <= _opt.GridLines; i++)
                {
                    G.DrawLine(_finePen, _PA.SinkFX(_Xmin), _PA.SinkFY(_Ymin + i * rY), _PA.SinkFX(_Xmax), _PA.SinkFY(_Ymin + i * rY));
                    G.DrawLine(_finePen, _PA.SinkFX(_Xmin + i * rX), _PA.SinkFY(_Ymin), _PA.SinkFX(_Xmin + i * rX), _PA.SinkFY(_Ymax));
                }
                //y axis scale
                SF.Alignment = StringAlignment.Far;
                SF.LineAlignment = StringAlignment.Center;
                // Scale values run from i = 0 to GridLines + 1, so both frame edges are labelled
                // as well as every grid line, giving GridLines + 2 labels per axis.
                for (int i = 0; i <= _opt.GridLines + 1; i++)
                {
                    s = generics.ExtendedFormatDbl(_Ymin + i * rY, "sigfig");
                    // Far alignment right-justifies each y value against a point 1% of _minRange
                    // left of the frame.
                    G.DrawString(s, SFont, B, _PA.SinkFX(_Xmin - _minRange* 0.01), _PA.SinkFY(_Ymin + i * rY), SF);
                }
                //x axis scale:
                SF.Alignment = StringAlignment.Center;
                SF.LineAlignment = StringAlignment.Near;
                for (int i = 0; i <= _opt.GridLines + 1; i++)
                {
                    s = generics.ExtendedFormatDbl(_Xmin + i * rX, "sigfig");
                    G.DrawString(s, SFont, B, _PA.SinkFX(_Xmin + i * rX), _PA.SinkFY(_Ymin - 0.01 * _minRange), SF);
                }
            }
            if (_opt.XAxisDisplay)
            { //x axis title here
                SF.Alignment = StringAlignment.Center;
                SF.LineAlignment = StringAlignment.Center;
                Font SFont1 = new Font(_opt.XAxisFont, (float)_opt.XAxisFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.XAxisFontStyle)));
                s = _plotAxis2.Title + " [" + _lenUnit + "]";
                // The x title is centred halfway into the X-axis margin reserved in UpdateScaling,
                // using XAxisSpace / 200, which is half of XAxisSpace / 100.
                G.DrawString(s, SFont1, B, _PA.SinkFX((_Xmin + _Xmax) / 2), _PA.SinkFY(_Ymin - (0.05 + _opt.XAxisSpace / 200) * _minRange * _plotaspect), SF);
            }
            if (_opt.YAxisDisplay)
            { //y axis title here
                SF.LineAlignment = StringAlignment.Far;
                s = _plotAxis1.Title + " [" + _lenUnit + "]";
                Font SFont1 = new Font(_opt.YAxisFont, (float)_opt.YAxisFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.YAxisFontStyle)));
                // The y axis title is drawn vertically, 0.08 plus YAxisSpace / 100 of the scaled
                // range left of the frame, centred on the y range.
                G.DrawStringV(s, SFont1, new Pen(B.Color), B, _PA.SinkFX(_Xmin - (0.08 + _opt.YAxisSpace / 100) * _minRange * _plotaspect), _PA.SinkFY((_Ymax + _Ymin) / 2));
            }
            SF.Alignment = StringAlignment.Center;
            SF.LineAlignment = StringAlignment.Center;
            // With both title and description shown, the title is lifted past the whole
            // description space, so the description sits between the title and the frame.
            if (_opt.TitleDisplay && _opt.DescDisplay)
            {
                Font SFont1 = new Font(_opt.TitleFont, (float)_opt.TitleFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.TitleFontStyle)));
                G.DrawString(_title, SFont1, B, _PA.SinkFX((_Xmin + _Xmax) / 2), _PA.SinkIY(_Ymax + (0.05 + _opt.TitleSpace / 200 + _opt.DescSpace / 100) * _minRange * _plotaspect), SF);
            }
            else if (_opt.TitleDisplay)
            { //title above plot limit
                Font SFont1 = new Font(_opt.TitleFont, (float)_opt.TitleFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.TitleFontStyle)));
                G.DrawString(_title, SFont1, B, _PA.SinkFX((_Xmin + _Xmax) / 2), _PA.SinkFY(_Ymax + (0.05 + _opt.TitleSpace / 100) * _minRange * _plotaspect), SF);
            }
            if (_opt.DescDisplay)
            { //value(s) above plot limits
                Font SFont1 = new Font(_opt.DescFont, (float)_opt.DescFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.DescFontStyle)));
                s = _desc + " [" + _isoUnit + "]";
                G.DrawString(s, SFont1, B, _PA.SinkFX((_Xmin + _Xmax) / 2), _PA.SinkFY(_Ymax + (0.05 + _opt.DescSpace / 200) * _minRange * _plotaspect), SF);
            }
            //Offset Value String just above plot limits
            s = _offsetText + " = " + generics.ExtendedFormatDbl(_offsetValue, "sigfig") + " [" + _lenUnit + "]";
            G.DrawString(s, SFont, B, _PA.SinkFX((_Xmin + _Xmax) / 2), _PA.SinkFY(_Ymax + 0.025 * _minRange * _plotaspect), SF);

            // Only a completed DrawAxes sets the flag true. Setting LabelIso clears it.
            _axesOk = true;
        }
        
        /// <summary>Draws the plot area fixed items (axes, scaling, flames, stacks, shields and receptors) on the class' coordinateMapper class object's surface.</summary>
        /// <param name="G">The graphics object we are using as a surface to draw on.</param>
        public void PlotFixedItems(Graphics G)
        {
            DrawAxes(G);
            PlotFlares(G);
            PlotShields(G);
            PlotRPoints(G);
        }
        
        //-------------------------------------------------------
        //Draws the stacks and flame shapes, if within plot ranges:
        private void PlotFlares(Graphics G)
        {
            float x1 = 0;
            float x2 = 1;
            float y1 = 0;
            float y2 = 1;
            if (_opt.FlareDisplay)
            { //generate stacks####################
                foreach (fswTip T in _isoObj.GetCase().Tips)
                { //all tips->get their stacks
                    if (!T.IsActiveForCalc) continue;
                    fswStack st = T.OnStack;
                    if (st == null) continue;
                    if (!st.BaseLocation.AbsY.IsUnknown && !st.EndOfStack.AbsY.IsUnknown)
                    { 
                        //draw stacks first:
                        IIsopleth Is = (IIsopleth)_isoObj; // as Isopleth;
                        // In goXY and goWR the model Y coordinate is the horizontal plot axis and
                        // X the vertical one. In goDZ the horizontal position is the downwind
                        // distance from the isopleth, converted to interface length units so that
                        // it matches the axis values.
                        switch (Is.GridOrientation)
                        { //so what if this fails?
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                x1 = _PA.SinkFX(st.BaseLocation.AbsY.InterfaceValue);
                                y1 = _PA.SinkFY(st.BaseLocation.AbsX.InterfaceValue);
                                x2 = _PA.SinkFX(st.EndOfStack.AbsY.InterfaceValue);
                                y2 = _PA.SinkFY(st.EndOfStack.AbsX.InterfaceValue);
                                break;
                            case globals.fswGridOrientation.goXZ:
                                x1 = _PA.SinkFX(st.BaseLocation.AbsX.InterfaceValue);
                                y1 = _PA.SinkFY(st.BaseLocation.AbsZ.InterfaceValue);
                                x2 = _PA.SinkFX(st.EndOfStack.AbsX.InterfaceValue);
                                y2 = _PA.SinkFY(st.EndOfStack.AbsZ.InterfaceValue);
                                break;
                            case globals.fswGridOrientation.goYZ:
                                x1 = _PA.SinkFX(st.BaseLocation.AbsY.InterfaceValue);
                                y1 = _PA.SinkFY(st.BaseLocation.AbsZ.InterfaceValue);
                                x2 = _PA.SinkFX(st.EndOfStack.AbsY.InterfaceValue);
                                y2 = _PA.SinkFY(st.EndOfStack.AbsZ.InterfaceValue);
                                break;
                            case globals.fswGridOrientation.goDZ:
                                double distance = Is.DownwindDistance(st.BaseLocation.AsFSEVector);
                                x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                y1 = _PA.SinkFY(st.BaseLocation.AbsZ.InterfaceValue);
                                distance = Is.DownwindDistance(st.EndOfStack.AsFSEVector);
                                x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                y2 = _PA.SinkFY(st.EndOfStack.AbsZ.InterfaceValue);
                                break;
                        }
                        if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                        {
                           Pen P = new Pen(Color.FromArgb(_opt.StackColour.ToArgb()), _opt.StackThick);
                           G.DrawLine(P, x1, y1, x2, y2);
                        }
                        if (T.GetFlameY(0) != null)
                        {
                            // Flames are skipped in goWR even though that orientation shares the
                            // goXY mapping, and also when the first flame point is unknown or
                            // PlotFlame is false.
                            if (!T.GetFlameY(0).IsUnknown && _plotFlame && (Is.GridOrientation != globals.fswGridOrientation.goWR))
                            {
                                // FlameShapeSize points give FlameShapeSize - 1 segments. Each
                                // segment reads points i and i + 1 and is clipped separately, so a
                                // flame that leaves and re-enters the view is drawn in pieces.
                                for (int i = 0; i < T.FlameShapeSize - 1; i++)
                                {
                                    switch (Is.GridOrientation)
                                    { //so what if this fails?
                                        case globals.fswGridOrientation.goXY:
                                        case globals.fswGridOrientation.goWR:
                                            x1 = _PA.SinkFX(T.GetFlameY(i).InterfaceValue);
                                            y1 = _PA.SinkFY(T.GetFlameX(i).InterfaceValue);
                                            x2 = _PA.SinkFX(T.GetFlameY(i + 1).InterfaceValue);
                                            y2 = _PA.SinkFY(T.GetFlameX(i + 1).InterfaceValue);
                                            break;
                                        case globals.fswGridOrientation.goXZ:
                                            x1 = _PA.SinkFX(T.GetFlameX(i).InterfaceValue);
                                            y1 = _PA.SinkFY(T.GetFlameZ(i).InterfaceValue);
                                            x2 = _PA.SinkFX(T.GetFlameX(i + 1).InterfaceValue);
                                            y2 = _PA.SinkFY(T.GetFlameZ(i + 1).InterfaceValue);
                                            break;
                                        case globals.fswGridOrientation.goYZ:
                                            x1 = _PA.SinkFX(T.GetFlameY(i).InterfaceValue);
                                            y1 = _PA.SinkFY(T.GetFlameZ(i).InterfaceValue);
                                            x2 = _PA.SinkFX(T.GetFlameY(i + 1).InterfaceValue);
                                            y2 = _PA.SinkFY(T.GetFlameZ(i + 1).InterfaceValue);
                                            break;
                                        case globals.fswGridOrientation.goDZ:
                                            double distance = Is.DownwindDistance(T.FlameShape[i].AsFSEVector);
                                            x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                            y1 = _PA.SinkFY(T.GetFlameZ(i).InterfaceValue);
                                            distance = Is.DownwindDistance(T.FlameShape[i + 1].AsFSEVector);
                                            x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                            y2 = _PA.SinkFY(T.GetFlameZ(i + 1).InterfaceValue);
                                            break;
                                    }
                                    if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                                    {
                                        Pen P = new Pen(Color.FromArgb(_opt.FlameColour.ToArgb()), _opt.FlameThick);
                                        G.DrawLine(P, x1, y1, x2, y2);
                                    }
                                }
                            }
                        }
                        if (!T.TipEndY.IsUnknown && !st.EndOfStack.AbsY.IsUnknown)
                        {
                            switch (Is.GridOrientation)
                            { //so what if this fails?
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    x1 = _PA.SinkFX(st.EndOfStack.AbsY.InterfaceValue);
                                    y1 = _PA.SinkFY(st.EndOfStack.AbsX.InterfaceValue);
                                    x2 = _PA.SinkFX(T.TipEndY.InterfaceValue);
                                    y2 = _PA.SinkFY(T.TipEndX.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goXZ:
                                    x1 = _PA.SinkFX(st.EndOfStack.AbsX.InterfaceValue);
                                    y1 = _PA.SinkFY(st.EndOfStack.AbsZ.InterfaceValue);
                                    x2 = _PA.SinkFX(T.TipEndX.InterfaceValue);
                                    y2 = _PA.SinkFY(T.TipEndZ.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goYZ:
                                    x1 = _PA.SinkFX(st.EndOfStack.AbsY.InterfaceValue);
                                    y1 = _PA.SinkFY(st.EndOfStack.AbsZ.InterfaceValue);
                                    x2 = _PA.SinkFX(T.TipEndY.InterfaceValue);
                                    y2 = _PA.SinkFY(T.TipEndZ.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goDZ:
                                    double distance = Is.DownwindDistance(st.EndOfStack.AsFSEVector);
                                    x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                    y1 = _PA.SinkFY(st.EndOfStack.AbsZ.InterfaceValue);
                                    distance = Is.DownwindDistance(T.EndOfTip.AsFSEVector);
                                    x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                    y2 = _PA.SinkFY(T.EndOfTip.AbsZ.InterfaceValue);
                                    break;
                            }
                            if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                            {
                                // When the clipped tip segment is shorter than the tip thickness
                                // in both directions, a line would barely show, so a filled circle
                                // of diameter TipThick is drawn at its midpoint instead.
                                if (System.Math.Abs(x1 - x2) < _opt.TipThick && System.Math.Abs(y1 - y2) < _opt.TipThick)
                                {
                                  RectangleF R = new RectangleF((x1 + x2) / 2 - _opt.TipThick / 2,
                                      (y1 + y2) / 2 - _opt.TipThick / 2,
                                      _opt.TipThick, _opt.TipThick);
                                  G.FillEllipse(new SolidBrush(Color.FromArgb(_opt.TipColour.ToArgb())), R);
                                }
                                else
                                {
                                  Pen P = new Pen(Color.FromArgb(_opt.TipColour.ToArgb()), _opt.TipThick);
                                  G.DrawLine(P, x1, y1, x2, y2);
                                }
                            }
                        }
                    } 
                    st = null;
                }
            } //end if PlotFlares (sub stacks)
        }
        //------------------------------------------------------
        /// <summary>Draws the plot contours (isopleths), label for each isopleth (capital letters, if turned on), on the class' coordinateMapper class object's surface.</summary>
        /// <param name="G">The graphics object we are using as a surface to draw on.</param>
        /// <param name="Con">The contour class object generated by the Console.</param>
        /// <param name="Set">The array of isoContour class objects representing the isopleths from Console plot options.</param>
        public void PlotContours(Graphics G, contour Con, fswIsoPlotOptions.isoContour[] Set)
        {
            try
            {
                contour.conSection Sect;
                Sect = Con.FirstSection;
                float x1, x2, y1, y2;
                float prevX = 0;
                float prevY = 0;
                int i;
                PointF[] pStr = new PointF[Con.MaxPoints];
                while (Sect != null)
                {
                    int pN = Sect.Npts;
                    // ContourNum picks both the style entry in Set and the label letter, so Set
                    // and IsoLabels need at least ContourNum + 1 entries.
                    i = Sect.ContourNum;
                    if (pN > 0)
                    {
                        int StartIndex = 0;
                        bool L = true;
                        for (int j = 0; j < pN; j++)
                        {
                            if (j > 0)
                            {
                                x1 = prevX;
                                y1 = prevY;
                                x2 = _PA.SinkFX(Sect.Axis2Values[j]);
                                y2 = _PA.SinkFY(Sect.Axis1Values[j]);
                                prevX = x2;
                                prevY = y2;
                                // The previous segment ended out of view. If this segment clips
                                // into view, its clipped entry point becomes the first stored
                                // point. Decrementing StartIndex shifts the slot so the current
                                // point lands right after it.
                                if (!L)
                                { //last points were out of view, assigned struct's last point to prev values:
                                    L = ClipLine(ref x1, ref y1, ref x2, ref y2);
                                    if (L)
                                    { //if that clipped line DOES go into view, let's assign its first value:
                                        pStr[j - StartIndex].X = x1;
                                        pStr[j - StartIndex].Y = y1;
                                        StartIndex -= 1; //adjust since we DID need that point!
                                    }
                                }
                                else L = ClipLine(ref x1, ref y1, ref x2, ref y2);
                                //Origin X,Y is last point here; x2, y2 is the current point (we will always show it)
                            }
                            else
                            {
                                x2 = _PA.SinkFX(Sect.Axis2Values[j]);
                                y2 = _PA.SinkFY(Sect.Axis1Values[j]);
                                prevX = x2;
                                prevY = y2;
                                // Clipping a zero-length segment works as a point-in-view test for
                                // the first vertex.
                                L = ClipLine(ref x2, ref y2, ref x2, ref y2); //always assume the same point
                            }
                            if (L)
                            { //assure points are in view:
                                pStr[j - StartIndex].X = x2;
                                pStr[j - StartIndex].Y = y2;
                            }
                            else
                            { //current points are out of view, and not the first iteration of the loop: plot previous points
                                if (j != StartIndex && Set[i].LineWidth > 0)
                                {
                                    PointF[] pCur = new PointF[j - StartIndex];
                                    for (int k = 0; k < (j - StartIndex); k++)
                                    {
                                        pCur[k] = pStr[k];
                                    }
                                    Pen P = new Pen(Color.FromArgb(Set[i].Colour.ToArgb()), Set[i].LineWidth);
                                    P.DashStyle = generics.GetDashStyle(Set[i].LineStyle);
                                    G.DrawLines(P, pCur);
                                    if (_labelIso)
                                    { //plot the capital letter label:
                                        string s = globals.IsoLabels.Substring(i, 1);
                                        Font SFont = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);
                                        StringFormat SF = new StringFormat();
                                        SF.LineAlignment = StringAlignment.Center;
                                        SF.Alignment = StringAlignment.Center;
                                        Brush B = new SolidBrush(Color.Black);
                                        G.DrawString(s, SFont, B, pCur[0].X, pCur[0].Y, SF);
                                    }
                                }
                                StartIndex = j + 1;
                            }
                        }
                        //plot the last portion of the contour not plotted above:
                        if (Set[i].LineWidth > 0 && pN - StartIndex > 0)
                        { 
                            PointF[] pRem = new PointF[pN - StartIndex];
                            for (int k = 0; k < (pN - StartIndex); k++)
                            {
                                pRem[k] = pStr[k];
                            }
                            Pen P = new Pen(Color.FromArgb(Set[i].Colour.ToArgb()), Set[i].LineWidth);
                            P.DashStyle = generics.GetDashStyle(Set[i].LineStyle);
                            G.DrawLines(P, pRem);
                            if (_labelIso)
                            { //plot the capital letter label:
                                // Substring(i, 1) takes the i-th letter, so the label matches the
                                // contour's position in the options list.
                                string s = globals.IsoLabels.Substring(i, 1);
                                Font SFont = new Font(_opt.ScaleFont, (float)_opt.ScaleFontSize);
                                StringFormat SF = new StringFormat();
                                SF.LineAlignment = StringAlignment.Center;
                                SF.Alignment = StringAlignment.Center;
                                Brush B = new SolidBrush(Color.Black);
                                G.DrawString(s, SFont, B, pRem[0].X, pRem[0].Y, SF);
                            }
                        }
                    }
                    //get next section recipient from list:
                    Sect = Con.NextSection;
                }
            }
            catch (System.Exception e) { new fsexFlaresimException(e.Message, e); }
        }

        //-----------------------
        /// <summary>Draws the protective shields on the class' coordinateMapper class object's surface.</summary>
        /// <param name="G">The graphics object we are using as a surface to draw on.</param>
        private void PlotShields(Graphics G)
        {
            try
            {
                float x1 = 0;
                float x2 = 1;
                float y1 = 0;
                float y2 = 1;
                if (_opt.ShieldDisplay)
                { //generate shields####################
                    foreach (fswShield S in _isoObj.GetCase().Shields)
                    {
                        List<fswXYZ> StartPts = new List<fswXYZ>();
                        List<fswXYZ> EndPts = new List<fswXYZ>();
                        if (!S.IsActive) continue;
                        IIsopleth Is = (IIsopleth)_isoObj; // as Isopleth;
                        int nLines = S.FindIntercepts(Is, StartPts, EndPts);
                        // A shield that does not cross the plane gives no intercepts and is
                        // skipped.
                        if (nLines < 1) continue;
                        for (int Index = 0; Index < nLines; Index++)
                        {
                            fswXYZ StartPt = StartPts[Index];
                            fswXYZ EndPt = EndPts[Index];
                            switch (Is.GridOrientation)
                            { //so what if this fails?
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    x1 = _PA.SinkFX(StartPt.Y.InterfaceValue);
                                    y1 = _PA.SinkFY(StartPt.X.InterfaceValue);
                                    x2 = _PA.SinkFX(EndPt.Y.InterfaceValue);
                                    y2 = _PA.SinkFY(EndPt.X.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goXZ:
                                    x1 = _PA.SinkFX(StartPt.X.InterfaceValue);
                                    y1 = _PA.SinkFY(StartPt.Z.InterfaceValue);
                                    x2 = _PA.SinkFX(EndPt.X.InterfaceValue);
                                    y2 = _PA.SinkFY(EndPt.Z.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goYZ:
                                    x1 = _PA.SinkFX(StartPt.Y.InterfaceValue);
                                    y1 = _PA.SinkFY(StartPt.Z.InterfaceValue);
                                    x2 = _PA.SinkFX(EndPt.Y.InterfaceValue);
                                    y2 = _PA.SinkFY(EndPt.Z.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goDZ:
                                    double distance = Is.DownwindDistance(StartPt.AsFSEVector);
                                    x1 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                    y1 = _PA.SinkFY(StartPt.Z.InterfaceValue);
                                    distance = Is.DownwindDistance(EndPt.AsFSEVector);
                                    x2 = _PA.SinkFX(dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, distance));
                                    y2 = _PA.SinkFY(EndPt.Z.InterfaceValue);
                                    break;
                            }
                            if (ClipLine(ref x1, ref y1, ref x2, ref y2))
                            {
                                Pen P = new Pen(Color.FromArgb(_opt.ShieldColour.ToArgb()), _opt.ShieldThick);
                                G.DrawLine(P, x1, y1, x2, y2);
                            }
                        }
                    }
                } 
            }
            catch (System.Exception e) { new fsexFlaresimException(e.Message, e); }
        }
        //-------------------------------------------
        //Draws the receptor points, if within range and option is set:
        /// <summary>Draws the receptor points with their representative colour on the class' coordinateMapper class object's surface.</summary>
        /// <param name="G">The graphics object we are using as a surface to draw on.</param>
        private void PlotRPoints(Graphics G)
        {
            try
            {
                if (_opt.RPointsDisplay)
                {
                    float x1 = 0;
                    float y1 = 0;
                    int j = 0;
                    System.Drawing.Color C;
                    IIsopleth Is = (IIsopleth)_isoObj;  //as Isopleth;
                    // Only points returned by ReceptorPointsInPlot are drawn, so the in-range and
                    // offset-plane filters there also apply here.
                    foreach (fswRPoint RP in ReceptorPointsInPlot())
                    {
                        if (RP.IsActive)
                        {
                            switch (Is.GridOrientation)
                            { //so what if this fails?
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    x1 = _PA.SinkFX(RP.Location.AbsY.InterfaceValue);
                                    y1 = _PA.SinkFY(RP.Location.AbsX.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goXZ:
                                    x1 = _PA.SinkFX(RP.Location.AbsX.InterfaceValue);
                                    y1 = _PA.SinkFY(RP.Location.AbsZ.InterfaceValue);
                                    break;
                                case globals.fswGridOrientation.goYZ:
                                    x1 = _PA.SinkFX(RP.Location.AbsY.InterfaceValue);
                                    y1 = _PA.SinkFY(RP.Location.AbsZ.InterfaceValue);
                                    break;
                            }
                            // Colour comes from a colour name string. A name that does not match a
                            // known colour still yields a Color value, which is passed through
                            // ToArgb.
                            C = System.Drawing.Color.FromName(RP.ColourName);
                            j += 1;
                            // Each receptor is a filled circle of diameter RPointsThick centred on
                            // its mapped position.
                            G.FillEllipse(new SolidBrush(Color.FromArgb(C.ToArgb())), new RectangleF(x1 - _opt.RPointsThick / 2, y1 - _opt.RPointsThick / 2, _opt.RPointsThick, _opt.RPointsThick));
                        }
                    }
                } 
            }
            catch (System.Exception e) { new fsexFlaresimException(e.Message, e); }
        }
        /// <summary>Method for getting all the receptor points within the plot area.</summary>
        /// <returns>List of fswRPoint class objects from the Flaresim Console.</returns>
        public List<fswRPoint> ReceptorPointsInPlot()
        {
            List<fswRPoint> L = new List<fswRPoint>();
            if (_opt.RPointsDisplay)
            {
                double ax = 0d;
                double ay = 0d;
                double az = 0d;
                IIsopleth Is = (IIsopleth)_isoObj; //as Isopleth;
                foreach (fswRPoint RP in _isoObj.GetCase().RPoints)
                {
                    if (RP.IsActive)
                    {
                        // ax and ay follow the same axis mapping as the drawing code. az is the
                        // coordinate normal to the plot plane and is compared with the offset.
                        switch (Is.GridOrientation)
                        { //so what if this fails?
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                ax = RP.Location.AbsY.InterfaceValue;
                                ay = RP.Location.AbsX.InterfaceValue;
                                az = RP.Location.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goXZ:
                                ax = RP.Location.AbsX.InterfaceValue;
                                ay = RP.Location.AbsZ.InterfaceValue;
                                az = RP.Location.AbsY.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goYZ:
                                ax = RP.Location.AbsY.InterfaceValue;
                                ay = RP.Location.AbsZ.InterfaceValue;
                                az = RP.Location.AbsX.InterfaceValue;
                                break;
                        }
                        // Bounds are inclusive, so points exactly on the frame or at OffsetValue ±
                        // 0.1 are kept.
                        if (ax >= _Xmin && ax <= _Xmax && ay >= _Ymin && ay <= _Ymax && az >= (_offsetValue - 0.1) && az <= (_offsetValue + 0.1))
                            L.Add(RP);
                    }
                }
            }
            return L;
        }
        //----------------------------------------------
        private bool ClipLine(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            //returns false if both x1<pamin or x2<pamin, or both x>pa max, or both value<min or >max.
            if (x1 >= _minXpa || x2 >= _minXpa)
            { //x axis min limits: contours may be displayed in the rest of the image
                if (x1 <= _maxXpa || x2 <= _maxXpa)
                { //x axis max limits: contours may be displayed in the rest of the image
                    if (y1 >= _minYpa || y2 >= _minYpa)
                    { //pixel min limits: contours may be displayed in the rest of the image
                        if (y1 <= _maxYpa || y2 <= _maxYpa)
                        { //pixel max limits: contours may be displayed in the rest of the image
                            //if 1 or 2 is less than the range, we need an intermediate point between the two ranges we discarded!
                            if (x1 <= _minXpa)
                            {
                                y1 = (int)(y1 + (_minXpa - x1) / (x2 - x1) * (y2 - y1));
                                x1 = (int)(_minXpa);
                            }
                            if (x2 <= _minXpa)
                            {
                                y2 = (int)(y2 + (_minXpa - x2) / (x1 - x2) * (y1 - y2));
                                x2 = (int)(_minXpa);
                            }
                            //and vice-versa for too high:
                            if (x1 >= _maxXpa)
                            {
                                y1 = (int)(y1 + (_maxXpa - x1) / (x2 - x1) * (y2 - y1));
                                x1 = (int)(_maxXpa);
                            }
                            if (x2 >= _maxXpa)
                            {
                                y2 = (int)(y2 + (_maxXpa - x2) / (x1 - x2) * (y1 - y2));
                                x2 = (int)(_maxXpa);
                            }
                            // The y edges are applied after the x edges, so a point clamped on x
                            // can be moved again along the same segment to meet a y edge.
                            if (y1 <= _minYpa)
                            {
                                x1 = (int)(x1 + (_minYpa - y1) / (y2 - y1) * (x2 - x1));
                                y1 = (int)(_minYpa);
                            }
                            if (y2 <= _minYpa)
                            {
                                x2 = (int)(x2 + (_minYpa - y2) / (y1 - y2) * (x1 - x2));
                                y2 = (int)(_minYpa);
                            }
                            //and vice-versa for too high:
                            if (y1 >= _maxYpa)
                            {
                                x1 = (int)(x1 + (_maxYpa - y1) / (y2 - y1) * (x2 - x1));
                                y1 = (int)(_maxYpa);
                            }
                            if (y2 >= _maxYpa)
                            {
                                x2 = (int)(x2 + (_maxYpa - y2) / (y1 - y2) * (x1 - x2));
                                y2 = (int)(_maxYpa);
                            }
                            return true;
                        }
                        else return false;
                    }
                    else return false;
                }
                else return false;
            }
            else return false;
        }
  }
}
