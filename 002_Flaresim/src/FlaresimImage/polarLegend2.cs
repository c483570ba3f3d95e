/*
 * Draws the legend for a polar radiation plot of one fswRPoint, in a grid of 1.25-unit cells whose
 * source extents it sets on the coordinateMapper itself. With WRA results, each entry pairs a
 * value label with a line sample drawn in that contour's colour, width and dash style. Otherwise
 * the 16 wind directions are listed, each with one value, and a speed unit label is added. Entries
 * fill each column top to bottom before moving right, below any rows reserved at the top.
 */
using System;
using System.Drawing;

using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
	public class polarLegend2
	{
		private bool		_legOk;
		private string		_speedUnit;
        private fswRPoint   _rPoint;
		private coordinateMapper	_PA;
		private fswIsoPlotOptions  _opt;
		private bool		_labelIso;

		public polarLegend2(fswRPoint RPoint, coordinateMapper PlotArea)
		{
			_rPoint = RPoint;
			_PA = PlotArea;
			_labelIso = false;
			_legOk = false; //axes needs to be constructed first
		}

		public bool LegendOK
		{
			get {return _legOk;}
			// Only false is accepted; assigning true is ignored.
			set {if (value == false) _legOk = value;}
		}

		public fswIsoPlotOptions PlotOptions
		{
			get{return _opt;}
			set{_opt = value;}
		}

		public bool LabelIso
		{
			get{return _labelIso;}
			set{_labelIso = value;}
		}


		/// <summary>
		/// Opts replaces the stored PlotOptions and supplies layout and fonts, while line styles
		/// come from Set or else from the point's own PlotOption.Contour, which needs one entry per
		/// WRA result.
		/// </summary>
		public void DrawLegend(Graphics G, fswIsoPlotOptions Opts, fswIsoPlotOptions.isoContour[] Set)		// If Set is null the legend is drawn for plot option set, otherwise draw the legend for Set.
		{
			//********************************************************
			//	Routine to draw legend.  Like the axes this is done
			//	in page units.  If many legends must be drawn, then
			//	the legend should be offscreen then blitted to the 
			//	pane.
			//	(The legend is not scrollable)
			//********************************************************
			//	Revision History:
			//	V2.2.0			04/05 revised w/ C1
			try
			{
				_opt = Opts;
                int colcount = _opt.LegendCols;
                int numrows = 0;
				if(_rPoint.HasWRAResult == true)
				{
                    
                    // Rows are the ceiling of NumWRA / colcount: 5 results in 2 columns gives 2
                    // rows plus 1 for the remainder, so 3.
                    numrows = _rPoint.NumWRA/colcount;
                    if((_rPoint.NumWRA % colcount) > 0)
                    {
                        numrows = numrows + 1;
                    }
				}
				else
				{
                    // There are always 16 direction entries here; a column is dropped when the
                    // rows fill fewer columns exactly: colcount 5 gives 4 rows, and 16/4 = 4 < 5
                    // with no remainder, so 4 columns; with colcount 6 there are 3 rows with
                    // remainder 1, so 6 stay.
                    numrows = 16/colcount;
                    if((16 % colcount) > 0)
                    {
                        numrows = numrows + 1;
                    }
                    if((16 / numrows) < colcount && (16 % numrows) == 0)
                    {
                        colcount = colcount - 1;
                    }
				}
				// Rows reserved above the entries: one for a WRD result and one for the
				// description, so entries start at row RadStart.
				int RadStart = _rPoint.HasWRDResult == true ? 1 : 0;
				RadStart += _opt.LegDescDisplay == true ? 1 : 0;
				// The width is colcount cells plus a 0.25 margin, and y runs upward, so row r is
				// drawn at maxY - (r * 1.25 + 0.75).
				_PA.SetSourceExtents(0,0, colcount * 1.25 + 0.25, (numrows+RadStart) * 1.25);
				int col = 0;
				int row = RadStart;
				double maxY = (numrows + RadStart) * 1.25;
				_speedUnit = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
				Brush brMain = Brushes.Black;
				StringFormat stringFormat = new StringFormat();
				Font rFont = new Font(_opt.LegendFont, (float) _opt.LegendFontSize);
				stringFormat.Alignment = StringAlignment.Far;
				stringFormat.LineAlignment = StringAlignment.Center;

                fswIsoPlotOptions.isoContour[] flList = null;

                if (Set != null)
                    flList = Set;
                else
                    flList = _rPoint.PlotOption.Contour;


				if(_rPoint.HasWRAResult == true)
				{
                    // Row advances on every entry and wraps back to RadStart in the next column
                    // after the last row.
                    for(int idx=0;idx<=_rPoint.NumWRA - 1;idx++)
					{
                        dnumResultArray flArray = _rPoint.GetWRAResult(5);
                        flArray.SetInterfaceUnit();
                        string resString = generics.ExtendedFormatDbl(flArray[idx, 0], "sigfig");
                        // The label ends right-aligned at 0.5 into the cell, and its line sample
                        // runs from 0.6 to 1.0.
                        G.DrawString(resString, rFont, brMain, _PA.SinkFX(col * 1.25 + 0.5), _PA.SinkIY(maxY - ((row * 1.25) + 0.75)), stringFormat);
						Pen aPen = new Pen(flList[idx].Colour, (float) flList[idx].LineWidth);
						aPen.DashStyle = generics.GetDashStyle(flList[idx].LineStyle);
						G.DrawLine(aPen,_PA.SinkFX(col * 1.25 + 0.6),_PA.SinkFY(maxY - ((row * 1.25) + 0.75)),_PA.SinkFX(col * 1.25 + 1),_PA.SinkFY(maxY-((row * 1.25) + 0.75)));
                        row = row + 1;
                        if (row >= numrows + RadStart)
                        {
                            col = col + 1;
                            row = RadStart;
                        }
                    }
					if (_opt.LegDescDisplay == true)
					{
						stringFormat.Alignment = StringAlignment.Center;
						stringFormat.LineAlignment = StringAlignment.Center;
						Font rFont2 = new Font (_opt.LegDescFont, (float) _opt.LegDescFontSize, generics.GetFontStyle(_opt.LegDescFontStyle));
						string resString = "Windspeed" + " - " + _speedUnit;
						G.DrawString(resString, rFont2, brMain, _PA.SinkFX(colcount * 1.25/2), _PA.SinkFY(maxY - 0.75 + 0.4), stringFormat);
					}
				}
				else
				{
					Font rFont2 = new Font (_opt.LegDescFont, (float) _opt.LegDescFontSize, generics.GetFontStyle(_opt.LegDescFontStyle));

					for (int dirIdx=0;dirIdx<=15;dirIdx++)
					{
						dnumResultArray flArray = _rPoint.GetWRDResult(5);
						flArray.SetInterfaceUnit();
						stringFormat.Alignment = StringAlignment.Far;
						stringFormat.LineAlignment = StringAlignment.Center;
                        string resString = string.Format("{0}", globals.WindDir[dirIdx]);

                        // The name ends at 0.55 and the value starts at 0.6; the alignment is
                        // reset for each entry because the value and unit labels leave it at Near.
                        G.DrawString(resString, rFont2, brMain, _PA.SinkFX(col * 1.25 + 0.55), _PA.SinkFY(maxY - ((row * 1.25) + 0.75)), stringFormat);
						stringFormat.Alignment = StringAlignment.Near;
						stringFormat.LineAlignment = StringAlignment.Center;
						resString = string.Format("{0}", generics.ExtendedFormatDbl(flArray[dirIdx], "sigfig"));
                        G.DrawString(resString, rFont2, brMain, _PA.SinkFX(col * 1.25 + 0.6), _PA.SinkFY(maxY - ((row * 1.25) + 0.75)), stringFormat);                        
                        row = row + 1;
                        if (row >= numrows+RadStart)
                        {
                            // The unit is written only when a column fills, at the top edge of the
                            // entry rows, so a partly filled last column gets none.
                            resString = string.Format("[{0}]", _speedUnit);
                            G.DrawString(resString, rFont2, brMain, _PA.SinkFX(col * 1.25 + 0.6), _PA.SinkFY(maxY - RadStart * 1.25), stringFormat);                        
                            col = col + 1;
                            row = RadStart;
                        }
					}

				}
			}
			catch (Exception ee)
			{
				// The exception is wrapped but not rethrown, so the caller sees no error and the
				// legend may be left partly drawn.
				fsexFlaresimException myEErr = new fsexFlaresimException(ee.Message, ee);
				myEErr = null;
			}

		}
	}
}
