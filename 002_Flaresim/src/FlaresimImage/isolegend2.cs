/*
 * Draws a plot legend onto a Graphics surface, laid out on a grid of rows 1.25 units high. The
 * legend holds an optional description row, a "Contours" block of up to ten contour entries, and
 * an optional "Receptor Points" block. DrawLegend first sizes the plot-area mapper's source
 * extents to fit the grid, then converts every legend position through that mapper. PlotOptions
 * must be set before DrawLegend or GetLegendColumnNumber runs. DescString must also be set before
 * drawing, because it selects each receptor's value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    public class isolegend2
    {
        #region Global Variables
        private fswObj _isoObj = null;

        private bool _legOk = false;
        private string _desc = null;
        private string _isoUnit = null;
        /// <summary>
        /// Mapper from legend units to drawing coordinates; DrawLegend resets its source extents
        /// before placing anything.
        /// </summary>
        private coordinateMapper _PA;
        private fswIsoPlotOptions _opt = null;
        private bool _labelIso = false;

        #endregion

        #region Constructors
        public isolegend2(fswObj IsoObject, coordinateMapper PlotArea)
        {
            _PA = PlotArea;
            _isoObj = IsoObject;
            _labelIso = false;
            _legOk = false;
        }
        #endregion

        #region Properties
        public string DescString
        {
            get { return _desc; }
            set { _desc = value; }
        }
        public string IsoUnitString
        {
            get { return _isoUnit; }
            set { _isoUnit = value; }
        }
        public fswIsoPlotOptions PlotOptions
        {
            get { return _opt; }
            set { _opt = value; }
        }

        public bool LegendOK
        {
            get { return _legOk; }
            // Only false is ever stored; assigning true is ignored.
            set
            {
                if (value == false)
                {
                    _legOk = value;
                }
            }
        }
        public bool LabelIso
        {
            get { return _labelIso; }
            set { _labelIso = value; }
        }

        #endregion

        #region Functions
        /// <summary>
        /// Starts from the configured column count and adds one column when integer
        /// receptors-per-column exceeds 8. For example, with LegendCols 1 and 10 receptors, 10 / 1
        /// = 10 &gt; 8, giving 2 columns. With 9 receptors in 2 columns, 9 / 2 = 4, so it stays at
        /// 2. LegendCols must be non-zero.
        /// </summary>
        public int GetLegendColumnNumber(List<fswRPoint> receptorPoints)
        {
            int cols = _opt.LegendCols;
            int max = 8;
            if (receptorPoints != null && receptorPoints.Count / cols > max)
            {
                cols += 1;
            }
            return cols;
        }

        public void DrawLegend(Graphics G, contour Con, fswIsoPlotOptions.isoContour[] Set, List<fswRPoint> receptorPoints = null
)
        {
            try
            {
                //Draw the legend as a graphic in the middle of the border area
                //Default y size per line is 1.25 units

                int cols = GetLegendColumnNumber(receptorPoints);

                // Row budget: with 5 receptors this becomes 11 + 5 + 1 = 17, and with 2 columns
                // linestodisplayy is 17 / 2 = 8.
                int currentline = 11;//1 title +10 contours max
                if (receptorPoints != null)
                {
                    currentline += receptorPoints.Count;
                    if (currentline > 11)
                    {
                        currentline += 1;//add title row
                    }
                }
                int Intcurrentline;
                int linestodisplayy = currentline / cols;

                // Reserves one extra top row for the description line when it is displayed.
                int showDesc = 0;
                if (_opt.LegDescDisplay == true)
                {
                    showDesc = 1;
                }
                else
                {
                    showDesc = 0;
                }
                double sx = 0;
                if (cols > 1)
                {
                    sx = cols * 5;
                }
                // The extents are sized to the grid. With 2 columns and the description shown, the
                // box is 2 * 1.25 + 0.25 + 10 = 12.75 units wide and (8 + 1) * 1.25 tall.
                _PA.SetSourceExtents(0, 0, (cols) * 1.25 + 0.25 + sx, (linestodisplayy + (showDesc)) * 1.25);
                int startline = showDesc;
                int thiscolumn = 0;
                // Row y positions are measured down from this top value, as maxlines - (row * 1.25
                // + 0.75).
                double maxlines = (linestodisplayy + (showDesc)) * 1.25;

                string thisstr;
                Brush BLACK = Brushes.Black;
                StringFormat SF = new StringFormat();
                Font ContourFont = new Font(_opt.LegendFont, (float)_opt.LegendFontSize);
                SF.Alignment = StringAlignment.Near;
                SF.LineAlignment = StringAlignment.Center;

                //draw column headers
                Font LF = new Font(_opt.LegDescFont, (float)_opt.LegDescFontSize, generics.GetFontStyle(_opt.LegDescFontStyle));
                // Moves headers left as columns are added: 0.1 for one column, -0.4 for two.
                double lfborder = 0.1 - ((cols - 1) * .5);
                thisstr = "Contours";
                G.DrawString(thisstr, LF, BLACK, _PA.SinkFX(lfborder), _PA.SinkFY(maxlines - ((startline * 1.25) + 0.75)), SF);
                startline++;



                // Rows per column for ten contours, rounded up. For 3 columns, 10 / 3 = 3 plus the
                // remainder gives 4 rows below the header.
                int isoLineLimits10 = startline + (10 / (cols));
                if (10 % cols != 0)
                {
                    isoLineLimits10++;
                }
                int StartisoBlock = startline;
                double downTick = 0;

                //10 Contours maximum
                for (int i = 0; i < 10; i++)
                {
                    // The wrap check runs on every index, but startline only advances for drawn
                    // entries, so skipped contours take no row.
                    if (cols > 1)
                    {
                        if (startline >= isoLineLimits10)
                        {
                            startline = StartisoBlock;
                            thiscolumn++;
                            // Each later column is shifted right by 6 units plus 1.5.
                            downTick = 6 * thiscolumn + 1.5;
                        }
                    }

                    // Set needs at least ten elements. Entries with no line width or an unknown
                    // value are left out of the legend.
                    if (Set[i].LineWidth > 0 && Set[i].Value.IsUnknown == false)
                    {
                        Intcurrentline = Set[i].LineWidth;
                        // When the toggle is on, one legend thickness replaces each contour's own
                        // line width.
                        if (_opt.LegendThickToggle == true)
                        {
                            Intcurrentline = _opt.LegendThick;
                        }
                        else
                        {
                            Intcurrentline = Set[i].LineWidth;
                        }
                        thisstr = generics.ExtendedFormatDbl(Set[i].Value.InterfaceValue, "sigfig");
                        SF.Alignment = StringAlignment.Near;

                        G.DrawString(thisstr, ContourFont, BLACK, _PA.SinkFX((thiscolumn * 0.25) + 0.5 + downTick), _PA.SinkFY(maxlines - ((startline * 1.25) + 0.75)), SF);

                        //Then draw a representative contour line trailing off
                        Pen TPen = new Pen(Set[i].Colour, Intcurrentline);
                        TPen.DashStyle = generics.GetDashStyle(Set[i].LineStyle);
                        G.DrawLine(TPen, _PA.SinkFX((thiscolumn * 0.25) + 0.1 + downTick - ((cols - 1) * .5)), _PA.SinkFY(maxlines - ((startline * 1.25) + 0.75)), _PA.SinkFX((thiscolumn * 0.25) + 0.4 + downTick), _PA.SinkFY(maxlines - ((startline * 1.25) + 0.75)));
                        if (_labelIso == true)
                        {
                            // Takes the i-th character, so IsoLabels needs at least i + 1
                            // characters whenever LabelIso is on.
                            thisstr = globals.IsoLabels.Substring(i, 1);
                            SF.Alignment = StringAlignment.Center;
                            G.DrawString(thisstr, ContourFont, BLACK, _PA.SinkFX((thiscolumn * 1.25) + 0.8 + downTick), _PA.SinkFY(maxlines - (startline * 1.25) - 0.75), SF);

                        }

                        startline++;
                    }
                }

                // If the contours wrapped into extra columns, receptors restart in column 0 below
                // the tallest contour column. Otherwise they follow the last drawn contour row.
                if (thiscolumn != 0)
                {
                    thiscolumn = 0;
                    startline = isoLineLimits10 + 0;
                }

                if (receptorPoints != null && receptorPoints.Count > 0)
                {
                    //draw column headers
                    SF.Alignment = StringAlignment.Near; ;
                    SF.LineAlignment = StringAlignment.Center;
                    thisstr = "Receptor Points";
                    G.DrawString(thisstr, LF, BLACK, _PA.SinkFX(lfborder), _PA.SinkFY(maxlines - ((startline * 1.25) + 0.75)), SF);
                    startline++;

                    int rpcount = 0;

                    //now draw new line under the contours and start to draw rpoints
                    int startRp = startline;
                    downTick = 0;

                    // Receptor rows per column, rounded up. For 5 receptors in 2 columns that is
                    // 3.
                    int numberLines = receptorPoints.Count / cols;
                    if (receptorPoints.Count % cols != 0)
                    {
                        numberLines++;
                    }
                    int ifNegInThisCell = 0;
                    double rpValue = 0;

                    double stoprp = startline + numberLines;
                    foreach (fswRPoint P in receptorPoints)
                    {

                        // The value is looked up by the description string, so DescString decides
                        // which result is listed.
                        rpValue = P.GetRpointValue(_desc);
                        // The flag is 1 for zero or positive values. Only those values are
                        // appended to the name; negative values leave the name alone.
                        if (rpValue < 0)
                        {
                            ifNegInThisCell = 0;
                        }
                        else
                        {
                            ifNegInThisCell = 1;
                        }
                        if (cols > 1)
                        {
                            if (startline >= stoprp)
                            {
                                thiscolumn++;
                                // Receptor columns are spaced 5 units apart, unlike the contours'
                                // 6.
                                downTick = 5 * thiscolumn + 1.5;
                                startline = startRp;
                            }
                        }

                        string rpresstr = "";
                        string rpname = P.Name;
                        if (ifNegInThisCell == 1)
                        {
                            rpresstr = " " + generics.ExtendedFormatDbl(rpValue, "sigfig");
                        }
                        // Names longer than 10 characters are cut to their first 10 characters.
                        if (rpname.Length > 10)
                        {
                            thisstr = rpname.Substring(0, 10) + " " + rpresstr;//names up to 10 characters
                        }
                        else
                        {
                            thisstr = rpname + " " + rpresstr;
                        }
                        SF.Alignment = StringAlignment.Near;
                        G.DrawString(thisstr, ContourFont, BLACK, _PA.SinkFX((thiscolumn * 1.25) + 0.3 + downTick), _PA.SinkFY(maxlines - ((startline * 1.25) + 0.7)), SF);

                        //Then draw a representative marker
                        Color CC = Color.FromName(P.ColourName);

                        rpcount += 1;
                        // Marker diameter is in sink units, not legend units: 10 by default, or
                        // the legend thickness when the toggle is on.
                        Intcurrentline = 10;
                        if (_opt.LegendThickToggle == true)
                        {
                            Intcurrentline = _opt.LegendThick;
                        }
                        // Only the pen's brush is used, so the marker is filled in the receptor's
                        // named colour.
                        Pen TPen = new Pen(CC, (float)_opt.RPointsThick);
                        G.FillEllipse(TPen.Brush, _PA.SinkFX((thiscolumn * 1.25) + 0.5 + downTick - 0.4 - ((cols - 1) * .5)), _PA.SinkFY(maxlines - (startline * 1.25) - 0.25), Intcurrentline, Intcurrentline);
                        startline++;

                    }
                }

                if (_opt.LegDescDisplay == true)
                {
                    SF.Alignment = StringAlignment.Near; ;
                    SF.LineAlignment = StringAlignment.Center;
                    LF = new Font(_opt.LegDescFont, (float)_opt.LegDescFontSize, generics.GetFontStyle(_opt.LegDescFontStyle));
                    thisstr = _desc + " - " + _isoUnit;
                    // The description goes on the top row that showDesc reserved when the extents
                    // were set.
                    G.DrawString(thisstr, LF, BLACK, _PA.SinkFX(lfborder), _PA.SinkFY(maxlines - 0.75), SF);
                }
                return;


            }
            catch (Exception ex)
            {
                // Errors raised while drawing are caught here and wrapped, with their message, in
                // fsexFlaresimException.
                fsexFlaresimException FlaresimException = new fsexFlaresimException(ex.Message, ex);
            }
        }


        #endregion

    }
}
