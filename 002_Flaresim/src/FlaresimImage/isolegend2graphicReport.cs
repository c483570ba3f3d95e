/*
 * Draws a contour legend onto a Graphics surface inside the area given by a coordinateMapper. The
 * legend has an optional title, a "Contours:" block with a sample line and value for each of up to
 * ten iso contours, and an optional "Receptor Points:" block. The caller builds the object with
 * the plot object and mapper, sets PlotOptions, DescString and IsoUnitString, then calls
 * DrawLegend. DrawLegend splits the mapper's sink area into equal rows and columns and places
 * every item on that grid.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Principal;
using Flaresim.ErrorHandling;


namespace Flaresim.FlaresimImage
{
    public class isolegend2graphicReport
    {
        fswObj _isoObj;
        bool _legOk;
        string _desc;
        string _isoUnit;
        coordinateMapper _PA;
        fswIsoPlotOptions _opt;

        bool _labelIso;

        

        /// <summary>
        /// _labelIso and _legOk both start false, and _opt stays null until PlotOptions is
        /// assigned, which DrawLegend needs.
        /// </summary>
        public isolegend2graphicReport(fswObj IsoObject, coordinateMapper PlotArea)
        {

            _PA = PlotArea;
            _isoObj = IsoObject;
            _labelIso = false;
            _legOk = false;
        }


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
            // The setter only stores false, so it can clear the flag but can never set it to true.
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

       
        public void DrawLegend(System.Drawing.Graphics G, contour Con, fswIsoPlotOptions.isoContour[] Set, 
           List<fswRPoint> receptorPoints = null)
        {
            try
            {
                double xmax = 2;
                double ymax = 1;
                double xmin = 1;
                double ymin = 2;

                // Reads the sink extents and copies them into the source extents, so legend
                // coordinates are given directly in the sink's units.
                _PA.GetSinkExtents(ref xmin, ref ymax, ref xmax, ref ymin);
                _PA.SetSourceExtents(xmin, ymax, xmax, ymin);

                int cols = PlotOptions.LegendCols;

                // The two fixed rows hold the title and the "Contours:" heading, plus one row for
                // every started group of cols contours; with cols = 3 that is 2 + 3 + 1 = 6 rows.
                int rows = 2;
                int numIsoVals = 10;
                rows += numIsoVals / cols;
                if (numIsoVals % cols > 0) { rows += 1; }

                // ReceptorPoints
                int rPointCount = 0;
                int maxThresholds = 15;
                if (receptorPoints != null) rPointCount = receptorPoints.Count;

                // The count is capped at 15 to match the loop's break below, so the row estimate
                // fits what is drawn; for 4 points and cols = 3 this adds one heading row and two
                // value rows, giving 9.
                if (rPointCount > maxThresholds) rPointCount = maxThresholds;
                if (rPointCount > 0)
                {
                    rows += 1;
                    rows += rPointCount / cols;
                    if (rPointCount % cols > 0) { rows += 1; }
                }

                // y starts at ymin and rises by rowHeight per row, so ymin is the top edge of the
                // legend.
                float rowHeight = (float)(ymax - ymin) / rows;
                float colWidth = (float)(xmax - xmin) / cols;

                Brush b = Brushes.Black;
                StringFormat f = new StringFormat();
                f.Alignment = StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;

                Font isot = new Font(_opt.LegendFont, _opt.LegendFontSize);
                Font legt = new Font(_opt.LegDescFont, _opt.LegDescFontSize, generics.GetFontStyle(_opt.LegDescFontStyle));
                // The title is centred horizontally on the area; later items are drawn
                // left-aligned.
                float x = (float)(xmax + xmin) / 2;
                float y = (float)ymin;

                String s;
                if(_opt.LegDescDisplay == true)
                {
            
                    s = _desc + " - " + _isoUnit;
                    G.DrawString(s, legt, b, x, y, f);
                }

                // h is the spacing unit: the sample line is 4h long, the label letter sits at its
                // middle (2h) and the value starts at 5h.
                float h = 10f; // gap between line and text
                f.Alignment = StringAlignment.Near;
                x = (float)xmin;
                y += rowHeight;
                s = "Contours:";
                G.DrawString(s, legt, b, x, y, f);

                // loop through all of the iso contours
                int curCol = 0;
                x += (2 * h); //move over
                y += rowHeight;
                for (int i = 0; i < numIsoVals; i++)
                {
                    // Contours with zero width or an unknown value are skipped and do not take a
                    // column, so the shown entries stay packed together.
                    if (Set[i].LineWidth > 0 && Set[i].Value.IsUnknown == false)
                    {
                        Pen p = new Pen(Set[i].Colour, Set[i].LineWidth);
                        p.DashStyle = generics.GetDashStyle(Set[i].LineStyle);

                        G.DrawLine(p, x + (curCol * colWidth), y, x + (curCol * colWidth) + (4*h), y);
                        if (_labelIso)
                        {
                            // Each contour index takes the character at the same position in
                            // globals.IsoLabels as its label.
                            s = globals.IsoLabels.Substring(i, 1);
                            Font symb = new Font(_opt.ScaleFont, _opt.ScaleFontSize);
                            G.DrawString(s, symb, b, x + (curCol * colWidth) + (2 * h), y, f);
                        }
                        s = generics.ExtendedFormatDbl(Set[i].Value.InterfaceValue, "sigfig");
                        G.DrawString(s, isot, b, x + (curCol * colWidth) + (5 * h), y, f);
                        curCol++;
                    }
                    // After a row fills, the grid moves to a new row, except after the last
                    // contour, so no blank row is added before the next block.
                    if (i < numIsoVals - 1 && curCol == cols) // skip one row for every cols iso vals
                    {
                        curCol = 0;
                        y += rowHeight;
                    }
                }

                if (rPointCount > 0)
                {
                    x = (float)xmin;
                    y += rowHeight;
                    s = "Receptor Points:";
                    G.DrawString(s, legt, b, x, y, f);

                    int validRp = 0;
                    double rVal = 0;
                    int rCnt = 0;
                    
                    curCol = 0;
                    x += (2 * h); //move over
                    y += rowHeight;
                    Color rPointColour;

                    foreach (fswRPoint rPoint in receptorPoints)
                    {
                        rPointColour = System.Drawing.Color.FromName(rPoint.ColourName);

                        rCnt++;
                        // Same cap of 15 as the row count above.
                        if (rCnt > maxThresholds) break;

                        Pen p = new Pen(rPointColour, _opt.RPointsThick);

                        // A 5-pixel dot drawn from y - 3 sits about centred on the text line.
                        G.FillEllipse(p.Brush, x + (curCol * colWidth), y - 3, 5, 5);
                        
                        rVal = rPoint.GetRpointValue(_desc);

                        // A negative value means there is no valid reading, so only the name is
                        // shown.
                        if (rVal < 0) validRp = 0;
                        else validRp = 1;

                        string vs = "";
                        string rPointName = rPoint.Name;
                        if (validRp == 1) vs = " " + generics.ExtendedFormatDbl(rVal, "sigfig");
                        // Names are cut to 10 characters to fit in a column.
                        if (rPointName.Length > 10)
                        {
                            s = rPointName.Substring(0, 10) + " " + vs;
                        }
                        else s = rPointName + " " + vs;
                        
                        f.Alignment = StringAlignment.Near;
                        G.DrawString(s, isot, b, x + (curCol * colWidth) + (1 * h), y, f);

                        curCol++;
                        if (curCol == cols) // skip one row for every cols values
                        {
                            curCol = 0;
                            y += rowHeight; // skip a row
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // The error is passed to fsexFlaresimException but not rethrown, so DrawLegend
                // returns normally and the legend may be left only partly drawn.
                new fsexFlaresimException(e.Message, e);
            }


            return;
        }


    }
}
