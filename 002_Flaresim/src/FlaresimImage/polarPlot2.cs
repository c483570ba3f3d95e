using System;
using System.Drawing;

using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
	/// <summary>
	/// This draws a polar plot of radiation against wind direction. The plot is centred on the
	/// origin of the data space, with north up and directions running clockwise.
	/// </summary>
	internal class polarPlot2
	{
        private string  _radUnit;
        private string  _speedUnit;
        private bool    _axesOk;                //  Determines if plot axes have been initialised
        private coordinateMapper _PA;
        private fswIsoPlotOptions _opt;
        private fswRPoint _rPnt;
        private double  _Xmin;             //  Ordinal data bounds
        private double  _Xmax;
        private double  _Ymin;
        private double  _Ymax;
        private double  _rangeX;           //  Range of data
        private double  _rangeY;
        private double  _spacey;
        private double  _plotXMin;         //  Boundaries of Cartesian plot cube after allowing for
        private double  _plotXMax;         //  extra space for plot title and scale
        private double  _plotYMin;
        private double  _plotYMax;

		public polarPlot2 (fswRPoint Point, coordinateMapper PlotArea)
		{
            _rPnt = Point;
            _PA = PlotArea;
            _opt = _rPnt.PlotOption;

			_axesOk = false;	//axes needs to be constructed first
		}

        public string RadiationUnitString
        {
            get{return _radUnit;}
            set{_radUnit = value;}
        }

        public string SpeedUnitString
        {
            get{return _speedUnit;}
            set{_speedUnit = value;}
        }

        /// <summary>
        /// Both true and false are stored.
        /// </summary>
        public bool AxesOK
        {
            get {return _axesOk;}
            set
            {
                if(!value)
                    _axesOk = false;
                else 
                    _axesOk = value;
            }

        }

        /// <summary>
        /// Scaling must run before drawing, because DrawAxes depends on the bounds and extents set
        /// in UpdateScaling.
        /// </summary>
        public void UpdateAxes (Graphics G)
        {
            //********************************************************
            //	Routine to update the size and layout of the plot 
            //	axes - typically after a resize of the plot box.  Normally
            //	this routine would be followed immediately by a call
            //	to UpdatePlot, the whole being invoked at every resize
            //	and after every redraw (this ensures that any previous
            //	resize is handled before any additional points are
            //	appended).
            //********************************************************
            //	Revision History:
            //	V2.2.0			04/05 revised w/ C1
            //	V2.1.0			09/11/02 revised a lot to get away from using rects etc

            //** Update the scaling in case anything has changed
            UpdateScaling ();

            //** Now the recalculations, redraw all of the axes
            DrawAxes (G);
        }


		private void UpdateScaling ()
        {
            //********************************************************
            //	Routine to change the scaling to suit that in
            //	force on each of the axes.
            //********************************************************
            //	Revision History:
            //	V2.2.0			04/05 revised w/ C1
            //	V2.1.0			09/11/02 revised text scaling etc

            _spacey = 0;

            // TitleSpace and DescSpace are percentages of the data range. For example, 10 and 5
            // give a _spacey of 0.15.
            if (_opt.TitleDisplay == true)
                _spacey += _opt.TitleSpace / 100d;

            if (_opt.DescDisplay == true)
                _spacey += _opt.DescSpace / 100d;

            // update the data range to suit new view scaling factors
            _Xmax =  _rPnt.MaxWRResult;
            // The plot is symmetric about the origin: the rounded maximum radiation M gives bounds
            // of -M..M on both axes.
            _Xmax = generics.AxisBound(_Xmax, true);
            _Xmin = -1.0 * _Xmax;
            _Ymin = _Xmin;
            _Ymax =  _Xmax;

            // updates after a population of the collection
            _rangeX = _Xmax - _Xmin;
            _rangeY = _Ymax - _Ymin;

            // A zero maximum leaves zero range. The mapper extents are then not updated, so the
            // previous extents stay in force.
            if (generics.IsZero(_rangeX) || generics.IsZero(_rangeY))
                return;

            // There is a margin of 10% plus _spacey on each side. For example, with M=100 and
            // _spacey=0.15 the x extents are -150..150.
            _plotXMin = _Xmin - (0.1 + _spacey) * _rangeX;
            _plotXMax = _Xmax + (0.1 + _spacey) * _rangeX;
            _plotYMin = _Ymin - (0.1) * _rangeY;
            // The top gets twice the text space for the title and description bands. For example,
            // 100 + (0.1+0.3)*200 = 180, against a bottom of -120.
            _plotYMax = _Ymax + (0.1 + 2*_spacey) * _rangeY;

            _PA.SetSourceExtents(_plotXMin, _plotYMin, _plotXMax, _plotYMax);

            return;
        }


		public void DrawAxes (Graphics G)
        {
            //********************************************************
            //	Routine to draw the plot axes and scales etc.  Like
            //	the legend this is done in view units.  If plots
            //	must be done offscreen then the axes will need to be
            //	done when the offscreen bitmap is created.
            //********************************************************
            //	Revision History:
            //	V2.2.0			04/05 revised w/ C1
            //	V2.1.0			09/11/02 revised a lot to get away from using rects etc
            //********************************************************
            Pen PenS = new Pen(Color.Gray, 1);
            Pen PenL = new Pen(Color.Gray, 0.50F);
            Brush BrTxt = Brushes.Black;
            StringFormat stringFormat = new StringFormat();

            // Clearing first means each call redraws the whole plot; any plotted results must be
            // drawn again afterwards.
            G.Clear(Color.White);

            // The background
            if (_opt.GridDisplay == true)
            {
                // The grid circle spans the data square, so its radius equals _Ymax.
                RectangleF rect = new RectangleF(_PA.SinkFX(_Xmin), _PA.SinkFY(_Ymax), _PA.SinkFX(_Xmax) - _PA.SinkFX(_Xmin), _PA.SinkFY(_Ymin) - _PA.SinkFY(_Ymax));
                G.FillEllipse(new SolidBrush(_opt.GridBackColour), rect);
                G.DrawEllipse(PenS, rect.Left, rect.Top, rect.Width, rect.Height);

                // Rays for directions.  These are points.
                double centre = (_Ymax - _Ymin)/2;
                // Since _Ymin is -_Ymax, centre equals _Ymax and _Xmin+centre is 0. The rays
                // therefore start at the origin, and the labels sit at 1.15 times the radius.
                double RadCentre = centre * 1.15;
                for (int dirIdx=0;dirIdx<16;dirIdx++)
                {
                    // Using sin for x and cos for y makes index 0 point up and the indices advance
                    // clockwise in 22.5 degree steps, matching the result arrays.
                    G.DrawLine (PenL, _PA.SinkFX(_Xmin + centre), _PA.SinkFY(_Ymin + centre), _PA.SinkFX(_Xmin + centre + centre*System.Math.Sin(System.Math.PI*dirIdx/8)) ,_PA.SinkFY(_Ymin + centre + centre*System.Math.Cos(System.Math.PI*dirIdx/8)));                    
                    Font current_font = new Font(_opt.ScaleFont, (float) _opt.TitleFontSize);
                    //Set centre stringFormat
                    stringFormat.Alignment = StringAlignment.Center; 
                    stringFormat.LineAlignment = StringAlignment.Center;
                    // Only the even directions are labelled, giving 8 labels, so the text does not
                    // crowd.
                    if ((dirIdx % 2) == 0)
                    {
                        string resString = globals.WindDir[dirIdx];
                        G.DrawString(resString, current_font, BrTxt , _PA.SinkFX(_Xmin + centre + RadCentre*System.Math.Sin(System.Math.PI*dirIdx/8)), _PA.SinkFY(_Ymin + centre + RadCentre*System.Math.Cos(System.Math.PI*dirIdx/8)), stringFormat);
                    }
                }


                // Radial axes and ticks for results
                double GridDelta1 = _rangeY/(_opt.GridLines+1)/2;

                Font current_Scalefont = new Font(_opt.ScaleFont, (float) _opt.ScaleFontSize);
                // The loop includes GridLines+1, so the last tick lands on the circle edge. Ticks
                // are mirrored above and below the centre.
                for (int i = 0; i <= _opt.GridLines + 1;i++)
                {
                    // x-axis
                    G.DrawLine(PenL, _PA.SinkFX(_rangeX*0.01), _PA.SinkFY(i*GridDelta1), _PA.SinkFX(-_rangeX*0.01), _PA.SinkFY(i*GridDelta1));
                    G.DrawLine(PenL, _PA.SinkFX(_rangeX*0.01), _PA.SinkFY(-i*GridDelta1), _PA.SinkFX(-_rangeX*0.01), _PA.SinkFY(-i*GridDelta1));
                    //Set left stringFormat
                    stringFormat.Alignment = StringAlignment.Far; 
                    stringFormat.LineAlignment = StringAlignment.Center;
                    string resString = generics.ExtendedFormatDbl(i * GridDelta1, "sigfig");
                    G.DrawString(resString, current_Scalefont, BrTxt , _PA.SinkFX(-_rangeX*0.02) , _PA.SinkFY(i*GridDelta1), stringFormat);
                    G.DrawString(resString, current_Scalefont, BrTxt , _PA.SinkFX(-_rangeX*0.02) , _PA.SinkFY(-i*GridDelta1), stringFormat);
                } 
            }

            if (_opt.TitleDisplay == true)
            {
                // This places the title at the middle of its band below the top extent. Half of
                // TitleSpace percent of the range is TitleSpace/200.
                double TitleY = _plotYMax - _opt.TitleSpace/200d * _rangeY;
                //Titles
                string resString = string.Format ("{0}" + ": Radiation vs Direction", _rPnt.Name);
                // Write it
                //Set centre stringFormat
                stringFormat.Alignment = StringAlignment.Center; 
                stringFormat.LineAlignment = StringAlignment.Center;
                Font Current_font = new Font (_opt.TitleFont, (float) _opt.TitleFontSize, generics.GetFontStyle(_opt.TitleFontStyle));

                G.DrawString(resString, Current_font, BrTxt, _PA.SinkFX(0.5 * (_plotXMin + _plotXMax)), _PA.SinkIY(TitleY), stringFormat);
            }


            if (_opt.DescDisplay == true) 
            {
                //Set centre stringFormat
                stringFormat.Alignment = StringAlignment.Center; 
                stringFormat.LineAlignment = StringAlignment.Center;
                //Descriptions.
                double DescY = _Ymax + (0.1 + _opt.DescSpace * 1.5/100) * _rangeY;
                string resString = string.Format("Maximum Radiation is {0} [{1}]", generics.ExtendedFormatDbl(_rPnt.MaxWRResult, "sigfig"), fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol);

                // Write it

                Font current_font1 = new Font (_opt.DescFont, (float) _opt.DescFontSize, generics.GetFontStyle(_opt.DescFontStyle));
                G.DrawString(resString, current_font1, BrTxt, _PA.SinkFX(0.5 * (_plotXMin + _plotXMax)), _PA.SinkIY(DescY), stringFormat);
            }

            // This is set only once drawing finishes. An exception part way through leaves the
            // flag unchanged.
            _axesOk = true;
        }
		
		public void PlotResults(Graphics G)
        {
            //********************************************************
            //	Subroutine to plot all of the data held in the collection
            //********************************************************
            //	Revision History:
            //	V2.2.0			04/05 revised w/ C1
            //	V2.1.0			09/11/02 no changes
            //********************************************************

            try
            {
                if(_rPnt.HasWRAResult == true)
                {
                    dnumResultArray currArray = _rPnt.GetWRAResult(0);
                    currArray.SetInterfaceUnit();
                    // An unknown first value means the results are not populated, so nothing is
                    // drawn.
                    if(generics.IsUnknown(currArray[0,0]))
                        return;
                    {
                        int lastfield = _rPnt.NumWRA;
                        int npts = 16; // Points per axes.

                        // The array has one extra point, which repeats direction 0 so that
                        // DrawLines closes the curve.
                        Point[] pixArray = new Point[npts + 1];
                        //Iso-contours.
                        for (int field = 0; field < lastfield; field++)
                        {   //Populate point array. - for each field value

                            for (int PlotIdx = 0; PlotIdx < npts; PlotIdx++)
                            {
                                // The angle is pi/2 minus 22.5 degrees per index. Index 0 lies on
                                // +y (north), index 4 on +x, and so on clockwise, matching the
                                // grid rays.
                                pixArray[PlotIdx].X = _PA.SinkIX(currArray[field, PlotIdx] * System.Math.Cos(System.Math.PI/2 - (System.Math.PI/8)*(double) PlotIdx));
                                pixArray[PlotIdx].Y = _PA.SinkIY(currArray[field, PlotIdx] * System.Math.Sin(System.Math.PI/2 - (System.Math.PI/8)*(double) PlotIdx));
                            }
                            
                            pixArray[npts].X = _PA.SinkIX(currArray[field, 0] * System.Math.Cos(System.Math.PI/2));
                            pixArray[npts].Y = _PA.SinkIY(currArray[field, 0] * System.Math.Sin(System.Math.PI/2));
                        
                            // Contour colours are indexed by field, so the plot options must hold
                            // at least NumWRA contours.
                            Pen aPen = new Pen(_opt.Contour[field].Colour, (float) _opt.Contour[field].LineWidth);
                            G.DrawLines(aPen, pixArray);
                        }
                    }
                }
                else if(_rPnt.HasWRDResult)
                {
                    dnumResultArray currArray = _rPnt.GetWRDResult(0);
                    currArray.SetInterfaceUnit();
                    if(generics.IsUnknown(currArray[0]))
                        return;
                    else
                    {
                        int npts = 16;
                        Point[] pixArray = new Point[npts + 1];
                        for (int PlotIdx = 0; PlotIdx < npts; PlotIdx++)
                        {
                            pixArray[PlotIdx].X = _PA.SinkIX(currArray[PlotIdx] * System.Math.Cos(System.Math.PI/2 - (System.Math.PI/8)*(double) PlotIdx));
                            pixArray[PlotIdx].Y = _PA.SinkIY(currArray[PlotIdx] * System.Math.Sin(System.Math.PI/2 - (System.Math.PI/8)*(double) PlotIdx));
                        }
                            
                        pixArray[npts].X = _PA.SinkIX(currArray[0] * System.Math.Cos(System.Math.PI/2));
                        pixArray[npts].Y = _PA.SinkIY(currArray[0] * System.Math.Sin(System.Math.PI/2));
                        // A single direction result set is always drawn with the first contour's
                        // style.
                        Pen aPen = new Pen(_opt.Contour[0].Colour, (float) _opt.Contour[0].LineWidth);
                        G.DrawLines(aPen, pixArray);
                    }
                }

            }
            catch(Exception ee)
            {
                fsexFlaresimException myEErr = new fsexFlaresimException(ee.Message, ee);
                myEErr = null;
            }
        }
	}
}
