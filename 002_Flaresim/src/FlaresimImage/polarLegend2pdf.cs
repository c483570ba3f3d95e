using System;
using System.Linq;
using WebSupergoo.ABCpdf13.Drawing;
using StringAlignment = System.Drawing.StringAlignment;

namespace Flaresim.FlaresimImage
{
    /// <summary>Produces a graphic legend  IN PDF format for iso-contours on a polar grid (windrose)</summary>
    public class polarLegend2pdf
    {
        /// <summary>Is the legend OK?</summary>
        private bool _legOk;
        /// <summary>Speed units e.g. km/hr</summary>
        private string _speedUnit;
        /// <summary>The fswRPoint class containing the resutls</summary>
        private fswRPoint _rPoint;
        /// <summary>The coordinates mapper class in PDF coordinates</summary>
        private coordinateMapper _PA;
        /// <summary>The plot options - may be not used</summary>
        private fswIsoPlotOptions _opt;
        /// <summary>Do you want the iso-contour lebela on the legend?</summary>
        private bool _labelIso;

        /// <summary>New instance associate with a particular fswRPoint</summary>
        /// <param name="RPoint">The fswRPoint to use for the legend</param>
        /// <param name="PlotArea">THe coordinate mapper to size the legend</param>
        public polarLegend2pdf(fswRPoint RPoint, coordinateMapper PlotArea)
        {
            _rPoint = RPoint;
            _PA = PlotArea;
            _labelIso = false;
            _legOk = false;
        }
        /// <summary>Is the legend valid?</summary>
        public bool LegendOK
        {
            get
            {
                return _legOk;
            }
            set
            {
                if (!value)
                {
                    _legOk = value;
                }
            }
        }
        /// <summary>Contains the plot options like the array of Iso-contours</summary>
        public fswIsoPlotOptions PlotOptions
        {
            get
            {
                return _opt;
            }
            set
            {
                _opt = value;
            }
        }
        /// <summary>Do we want to label the iso-contours in the legend?</summary>
        public bool LabelIso
        {
            get
            {
                return _labelIso;
            }
            set
            {
                _labelIso = value;
            }
        }

        /// <summary>Does the drawing of the legend</summary>
        /// <param name="G">THe graphics class to use for the drawing</param>
        /// <param name="Opts">The plot otions from the plot</param>
        /// <param name="Set">An optional array of lines to use</param>
        public void DrawLegend(Graphics G, fswIsoPlotOptions Opts, fswIsoPlotOptions.isoContour[] Set)
        {
            try
            {
                _opt = Opts;
                int NumCols = _opt.LegendCols;
                int NumInCols = 0;
                if (_rPoint.HasWRAResult)
                {
                    // Rounds up, so the columns hold every speed. Example: 7 speeds in 3 columns
                    // gives 3 rows, with the last column holding one speed.
                    NumInCols = _rPoint.NumWRA / NumCols;
                    if (_rPoint.NumWRA % NumCols > 0)
                        NumInCols++;
                }
                else
                {
                    NumInCols = 16 / NumCols;
                    if (16 % NumCols > 0)
                        NumInCols++;
                    // Drops a column when fewer columns fill the 16 directions exactly. Example: 5
                    // columns gives 4 rows, 16 / 4 = 4 and 16 % 4 = 0, so 4 columns are used.
                    if (16 / NumInCols < NumCols && 16 % NumInCols == 0)
                        NumCols--;
                }
                // Rows is the number of heading rows kept above the entries: one for the direction
                // results and one for the description.
                int Rows = _rPoint.HasWRDResult ? 1 : 0;
                Rows += _opt.LegDescDisplay ? 1 : 0;
                // The legend uses a grid of 1.25-unit cells with a 0.25 right margin. Y is
                // measured from the bottom, so TopLeft - offset is used to count rows from the
                // top.
                _PA.SetSourceExtents(0, 0, NumCols * 1.25 + 0.25, (NumInCols + Rows) * 1.25);
                int row = Rows;
                int col = 0;
                double TopLeft = (NumInCols + Rows)* 1.25;
                _speedUnit = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;

                Brush brush = new SolidBrush(Color.Black);
                StringFormat fmt = new StringFormat();
                Font fnt = new Font(_opt.LegendFont, _opt.LegendFontSize);
                fmt.Alignment = StringAlignment.Far;
                fmt.LineAlignment = StringAlignment.Center;
                fswIsoPlotOptions.isoContour[] Use;
                if (Set != null)
                    Use = Set;
                else
                    Use = _rPoint.PlotOption.Contour;
                if (_rPoint.HasWRAResult)
                {
                    /// Only show the wind results not the windrose
                    for (int i = 0; i < _rPoint.NumWRA; i++)
                    {
                        // Result set 5 is fetched and converted on every pass, but it does not
                        // depend on i, so only row i is read each time.
                        dnumResultArray wra = _rPoint.GetWRAResult(5);/// this is always in ms-1 since it is from flaresim - needs to be in current interface
                        wra.SetInterfaceUnit();
                        string Value = generics.ExtendedFormatDbl(wra[i, 0], "sigfig");
                        if (_labelIso)
                            Value += " " + generics.ExtendedFormatDbl(wra[i, 1], "F1") + "%";
                        // Text is right-aligned at 0.5 into the cell, and the sample line of the
                        // matching contour style is drawn just right of it, from 0.6 to 1.0.
                        G.DrawString(Value, fnt, brush, _PA.SinkFX(col * 1.25 + 0.5), _PA.SinkIY(TopLeft - (row * 1.25 + 0.75)), fmt);
                        // Use must have at least NumWRA entries, otherwise the index fails and the
                        // legend stops at that row.
                        Pen pen = new Pen(Color.FromArgb(Use[i].Colour.ToArgb()), Use[i].LineWidth);
                        pen.DashStyle = generics.GetDashStyle(Use[i].LineStyle);
                        G.DrawLine(pen,
                            _PA.SinkFX(col * 1.25 + 0.6),
                            _PA.SinkFY(TopLeft - (row * 1.25 + 0.75)),
                            _PA.SinkFX(col * 1.25 + 1.0),
                            _PA.SinkFY(TopLeft - (row * 1.25 + 0.75)));
                        row++;
                        if (row >= NumInCols + Rows)
                        {
                            col++;
                            row = Rows;
                        }
                    }
                    if (_opt.LegDescDisplay)
                    {
                        fmt.Alignment = StringAlignment.Center;
                        fmt.LineAlignment = StringAlignment.Center;
                        Font fnt1 = new Font(_opt.LegDescFont, _opt.LegDescFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.LegDescFontStyle)));
                        string Value = "Windspeed - " + _speedUnit;
                        // The caption is centred over the columns and placed in the top cell row,
                        // which the description row reserves.
                        G.DrawString(Value, fnt1, brush, _PA.SinkFX(NumCols * 1.25 / 2.0), _PA.SinkFY(TopLeft - 0.75 + 0.40), fmt);
                    }
                }
                else
                {
                    Font fnt1 = new Font(_opt.LegDescFont, _opt.LegDescFontSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.LegDescFontStyle)));
                    for (int i = 0; i < 16; i++)
                    {
                        dnumResultArray wrd = _rPoint.GetWRDResult(5);
                        wrd.SetInterfaceUnit();
                        // The alignment is set again on every pass because it is switched to Near
                        // below for the value text.
                        fmt.Alignment = StringAlignment.Far;
                        fmt.LineAlignment = StringAlignment.Center;
                        string Value = string.Format("{0}", globals.WindDir[i]);
                        G.DrawString(Value, fnt1, brush,
                            _PA.SinkFX(col * 1.25 + 0.55), _PA.SinkFY(TopLeft - (row * 1.25 + 0.75)), fmt);
                        fmt.Alignment = StringAlignment.Near;
                        Value = string.Format("{0}", generics.ExtendedFormatDbl(wrd[i], "sigfig"));
                        G.DrawString(Value, fnt1, brush,
                            _PA.SinkFX(col * 1.25 + 0.6), _PA.SinkFY(TopLeft - (row * 1.25 + 0.75)), fmt);
                        row++;
                        // The unit label is written only when a column fills. A last column left
                        // partly full gets no unit label.
                        if (row >= NumInCols + Rows)
                        {
                            Value = string.Format("[{0}]", _speedUnit);
                            G.DrawString(Value, fnt1, brush,
                                _PA.SinkFX(col * 1.25 + 0.6), _PA.SinkFY(TopLeft - (Rows) * 1.25), fmt);
                            col++;
                            row = Rows;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // The exception object is created but not thrown, so a drawing failure ends the
                // legend silently, possibly half drawn.
                new Flaresim.ErrorHandling.fsexFlaresimException(e.Message, e);
            }
        }
    }
}
