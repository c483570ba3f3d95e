/*
 * Lays out an isopleth legend as DXF text, lines and circles in an fswDxfModel. DrawLegend first
 * sizes a source rectangle in legend units from the column and row counts and hands it to the
 * coordinate mapper. It then works down rows 1.25 units tall: an optional description title on
 * top, a Contours header, one row per visible contour level with its value, sample line and
 * optional label letter, then an optional receptor point block with name, value and coloured
 * circle. When more than one column is in use, rows wrap into further columns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using Flaresim.ErrorHandling;
namespace Flaresim.FlaresimImage
{
	public class isolegend2dxf
	{
		private bool _legOk;
		private string _desc;
		private string _isoUnit;
		private coordinateMapper _PA;			// Plot area
		private fswIsoPlotOptions _opt;
		private bool _labelIso;

		public isolegend2dxf(coordinateMapper PlotArea)
		{
			_PA = PlotArea;
            _labelIso = false;
            _legOk = false;
		}

		// Wrapper properties to set String data for the descriptor and isopleth units

		public string DescString
		{
			get {return _desc;}
			set {_desc = value;}
		}

		public string IsoUnitString
		{
			get {return _isoUnit;}
			set {_isoUnit = value;}
		}

		public fswIsoPlotOptions PlotOptions { get => _opt; set => _opt = value; }

		// Wrapper property to whether we CAN draw a legend
		public bool LegendOK
		{
			get {return _legOk;}
			// Only false is ever stored; assigning true has no effect.
			set {if (!value) {_legOk = value;}}
		}

		public bool LabelIso
		{
			get { return _labelIso; }
			set { _labelIso = value; }
		}

		/// <summary>
		/// Starts from the configured column count and adds one when the whole number of receptor
		/// points per column exceeds 8. For example, 1 column with 9 points gives 9/1 = 9 &gt; 8,
		/// so 2 columns, while 8 points stays at 1.
		/// </summary>
		public int GetLegendColumnNumber(List<fswRPoint> receptorPoints)
		{
			int ret_val = _opt.LegendCols;
			const int MAX_PER_COL = 8;

			if (receptorPoints != null && (receptorPoints.Count / ret_val) > MAX_PER_COL)
			{
				ret_val += 1;
			}

			return ret_val;
		}

		public void DrawLegend(fswDxfModel FM, contour Con, fswIsoPlotOptions.isoContour[] Set, List<fswRPoint> receptorPoints = null)
		{
			try
			{
				// To prevent the Legend getting wiped out by the white background fill.
				FM.SetActiveLayer("FS-BKGRND");

				int cols = GetLegendColumnNumber(receptorPoints);

				// The 11 rows cover the Contours header and up to 10 levels. Receptor points add
				// one row each, plus one row for their header, so 5 points give 11 + 5 + 1 = 17.
				int row = 11;
				if (receptorPoints != null)
				{
					row += receptorPoints.Count;
					if (row > 11)
					{
						row += 1;
					}
				}
				// Rows per column use integer division, so 17 rows in 2 columns gives 8.
				int lim = row / cols;
				int r_add;
				if (_opt.LegDescDisplay)
				{
					r_add = 1;
				}
				else
				{
					r_add = 0;
				}
				double width, width2, r_width;
				// Extra width is added for multi-column layouts: with cols = 2, width is 5, width2
				// is 4.4 and r_width is 6.5, so the source width is 2×1.25 + 0.25 + 4.4 = 7.15.
				if (cols > 1)
				{
					width = cols * 2.5;
					width2 = cols * 2.2;
					r_width = width + 1.5;
				}
				else
				{
					width = 0.0;
					width2 = 0.0;
					r_width = 0.0;
				}

				_PA.SetSourceExtents(0.0, 0.0, (cols * 1.25 + 0.25 + width2), (lim + r_add) * 1.25);

				int y = r_add;
				int x = 0;
				// This is the total source height. A row index y is drawn at localX - (y*1.25 +
				// 0.75), so y = 0 is the top row, used by the description title when it is shown.
				double localX = (lim + r_add) * 1.25;
				string T;
				StringFormat SF = new StringFormat();
				Font FE = new System.Drawing.Font(_opt.LegendFont, (float)_opt.LegendFontSize);
				SF.Alignment = StringAlignment.Center;
				SF.LineAlignment = StringAlignment.Center;

				T = "Contours";
				FM.DrawString(T, _opt.LegendFontSize, _PA.SinkFX(((cols*1.25) + 0.25 + width)/2.0), _PA.SinkFY(localX -((y*1.25) + 0.75)), SF);
				y++;

				// The following lines work on a per-column basis, and need to be 
				// placed after a possible change of columns.
				int lim2 = y + (10 / cols);
				// lim2 is the row at which a contour column is full, ceil(10/cols) rows after the
				// header. For example, cols = 3 gives 4 rows, so with the header on row 1,
				// wrapping happens at row 5.
				if (10 % cols != 0) {lim2++;}
				int y_start = y;
				double x2 = 0;

				// This part leaves it to the user to restrict number of iso levels
				// to 10 by limiting the form input.

				for (int i=0;i<10;i++)
				{
					// A wrap returns to the first contour row and shifts right by x2 = 6x + 1.5.
					if ((cols > 1) && (y >= lim2)) 
					{
						y = y_start;
						x += 1;
						x2 = 6 * x + 1.5;
					}
						
					// A level with zero line width or an unknown value is skipped and takes no
					// row. Set must hold at least 10 entries, since i runs to 9.
					if ((Set[i].LineWidth > 0) && (!Set[i].Value.IsUnknown))
					{
                        T = generics.ExtendedFormatDbl(Set[i].Value.InterfaceValue, "sigfig");
                        SF.Alignment = StringAlignment.Near;
						FM.DrawString(T, _opt.LegendFontSize,
							_PA.SinkFX((x * 0.25) + 0.5 + x2), _PA.SinkFY(localX -((y*1.25) + 0.75)), SF);
						DashStyle sty = generics.GetDashStyle(Set[i].LineStyle);
						FM.DrawLine(_PA.SinkFX((x * 0.25) + 0.1 + x2 - ((cols-1)*0.5)), _PA.SinkFY(localX -((y*1.25) + 0.75)),
							_PA.SinkFX((x * 0.25) + 0.4 + x2), _PA.SinkFY(localX - ((y*1.25) + 0.75)),
							sty, Set[i].Colour, Set[i].LineWidth);
                        if (_labelIso)
                        {
                            // The label letter is the i-th character of globals.IsoLabels, so that
                            // string needs at least 10 characters.
                            T = globals.IsoLabels.Substring(i, 1);
                            SF.Alignment = StringAlignment.Center;
                            FM.DrawString(T, _opt.LegendFontSize,
                                _PA.SinkFX((x * 1.25) + 0.8 + x2), _PA.SinkFY(localX - ((y*1.25) + 0.75)), SF);
                        }
						y++;
					}
				}

				// After a column wrap, the receptor block starts at lim2, below the full contour
				// column; otherwise it follows the last level drawn.
				if (x != 0)
				{
					x = 0;
					y = lim2;
				}

                // Draw out the Legend for any Receptor Points that are in the set
                if (receptorPoints != null && receptorPoints.Count > 0)
                {
                    SF.Alignment = StringAlignment.Center;
                    SF.LineAlignment = StringAlignment.Center;

                    T = "Receptor Points";
                    FM.DrawString(T, _opt.LegendFontSize, _PA.SinkFX(((cols * 1.25) + 0.25 + r_width) / 2.0), _PA.SinkFY(localX - ((y * 1.25) + 0.75)), SF);
                    y++;
                    int j = 0;
                    Color thecolour;

                    // Do the same y/x columning operation
                    int y_start2 = y;
                    x2 = 0.0;
                    string lstr;
                    // Points per column are rounded up, so 7 points in 2 columns gives 4, and lim3
                    // is four rows after the header.
                    int ctr = receptorPoints.Count / cols;
                    if (receptorPoints.Count % cols != 0) ctr += 1;

                    int ok;
                    double val = 0.0;
                    double lim3 = y_start2 + ctr;

                    foreach (fswRPoint RP in receptorPoints)
                    {
                        val = RP.GetRpointValue(_desc);
                        // A negative value shows the name alone; otherwise the formatted value
                        // follows the name.
                        if (val < 0.0)
                        {
                            ok = 0;
                        }
                        else
                        {
                            ok = 1;
                        }

                        if ((cols > 1) && (y >= lim3))
                        {
                            x += 1;
                            x2 = 5 * x + 1.5;
                            y = y_start2;
                        }

                        string lstr2 = "";
                        string namestr = RP.Name;
                        if (ok == 1)
                        {
                            lstr2 = " " + generics.ExtendedFormatDbl(val, "sigfig");
                        }
                        SF.Alignment = StringAlignment.Near;
                        // Names longer than 10 characters are cut to their first 10.
                        if (namestr.Length > 10)
                        {
                            lstr = namestr.Substring(0, 10) + " " + lstr2;
                        }
                        else
                        {
                            lstr = namestr + " " + lstr2;
                        }
                        FM.DrawString(lstr, _opt.LegendFontSize,
                                    _PA.SinkFX((x * 1.25) + 0.5 + x2), _PA.SinkFY(localX - ((y * 1.25) + 0.7)), SF);
                        WW.Math.Point2D pt = new WW.Math.Point2D((double)_PA.SinkFX((x * 1.25) + 0.1 + x2 - ((cols - 1) * 0.5)), (double)_PA.SinkFY(localX - ((y * 1.25) + 0.7)));
                        thecolour = Color.FromName(RP.ColourName);
                        j++;
                        // The radius of 1.0 is passed as is and not through the mapper, so it is
                        // in drawing units rather than legend units.
                        FM.DrawCircle(pt, 1.0, DashStyle.Solid, _opt.RPointsThick, thecolour);
                        y++;
                    }
                }

            // Draw the title over the last little bit
                if (_opt.LegDescDisplay)
				{
					SF.Alignment = StringAlignment.Center;
					SF.LineAlignment = StringAlignment.Center;
					T = _desc + " - " + _isoUnit;
					FM.DrawString(T, _opt.LegDescFontSize, _PA.SinkFX(((cols * 1.25) + 0.25 + width)/2.0), _PA.SinkFY(localX - 0.75), SF);
				}
			}
			catch (Exception Ex)
			{
				// Any failure is wrapped in an fsexFlaresimException, and items drawn before it
				// stay in the model.
				new fsexFlaresimException(Ex.Message, Ex);
			}
		}
	}
}
