/*
 * Draws the legend of an iso-contour plot onto an ABCpdf Graphics surface. The legend is a grid of
 * rows 1.25 source units high. DrawLegend sets the shared coordinateMapper's source extents to fit
 * that grid, then places everything through SinkFX/SinkFY. It draws a "Contours" header with one
 * line-and-value entry per drawn contour, then an optional "Receptor Points" block, then an
 * optional description in the top row. PlotOptions, DescString and IsoUnitString must be set
 * before DrawLegend, because it reads them directly. GetLegendColumnNumber chooses the column
 * count that both blocks wrap into.
 */
using System;
using System.Collections.Generic;

using WebSupergoo.ABCpdf13.Drawing;
using Flaresim.ErrorHandling;
using StringAlignment = System.Drawing.StringAlignment;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Summary description for isolegend2pdf.
    /// </summary>
    public class isolegend2pdf
    {
        #region Variables
        /// <summary>
        /// Only false can be written through LegendOK, and the constructor also starts it at false.
        /// </summary>
        private bool _legOk;
        /// <summary>
        /// Used both as the description text and as the key passed to GetRpointValue when picking
        /// each receptor's value.
        /// </summary>
        private string _desc;
        private string _isoUnit;
        private coordinateMapper _PA;	// Plot area to map on to
        private fswIsoPlotOptions _opt;	// Polar plot options
        private bool _labelIso;	// Labels iso to a nicer alias via globals.IsoLabels 
        #endregion
        #region constructor
        public isolegend2pdf(coordinateMapper PlotArea)
        {
            _PA = PlotArea;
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
            set
            {
                if (value == false)
                {
                    _legOk = value;
                }
            }
            get { return _legOk; }
        }
        public bool LabelIso
        {
            set { _labelIso = value; }
            get { return _labelIso; }
        }
        #endregion	// Properties

        /// <summary>
        /// Starts from the configured LegendCols and adds one extra column when receptors per
        /// column would exceed eight. Integer division is used: 20 receptors in 1 column gives 20
        /// &gt; 8, so 2 columns; 17 receptors in 2 columns gives 8, so it stays 2.
        /// </summary>
        public int GetLegendColumnNumber(List<fswRPoint> receptorPoints)
        {
            int legcol = _opt.LegendCols;
            int rpPerColumn = 8;
            if ( receptorPoints != null && (receptorPoints.Count / legcol) > rpPerColumn)
            {
                legcol++;
            }
            return legcol;
        }

        #region Methods
        public void DrawLegend(Graphics G, contour Con,
 fswIsoPlotOptions.isoContour[] Set, List<fswRPoint> receptorPoints = null)
        {
            try
            {
                int legcol = GetLegendColumnNumber(receptorPoints);
                // The row count is a fixed budget for the contour block. It does not depend on
                // Con.NumRequired.
                int legRows = 10 + 1; // 10 contours + a header 
                if (receptorPoints != null)
                {
                    legRows += receptorPoints.Count;
                    // With a non-null list, legRows exceeds 11 only when the list has at least one
                    // point. An empty list therefore gets no second header row.
                    if (legRows > 11)
                    {
                        legRows++; // a second header  if contours and receptors together
                    }
                }

				const double LINE_LEN = 0.50;	// Fraction of column width
                // With LINE_LEN at 0.50 this works out to (1.0 - 1) / 2 = 0, so the wrapped-column
                // shifts below add nothing beyond the column offset.
                const double HDR_SHUNT = (LINE_LEN * 2.0 - 1) / 2;	// Fraction of column width for header text
                                                                    // (end of line region)
				const int SECOND_colShift = 6;	// Unit columns
				const int SECOND_HDR_colShift = 5;	// Unit columns
                double descripWidth, legtotalWidth, labelWidth;
                // The extra width only applies to multi-column legends; a single column uses just
                // legcol * 1.25 + 0.25.
                if (legcol > 1)
                {
                    descripWidth = legcol * 2.50;
                    legtotalWidth = legcol * 2.20;
                    labelWidth = descripWidth + 1.5;    // second row header text
                }
                else
                {
                    descripWidth = 0;
                    legtotalWidth = 0;
                    labelWidth = 0;
                }
                // Integer division. For example, 11 rows over 2 columns gives 5, so the extents
                // height is sized to the balanced column rather than the total.
                int rowsPerColumn = legRows / legcol;
                int legspace;
                if (_opt.LegDescDisplay == true)
                    legspace = 1;
                else
                    legspace = 0;
                // This replaces whatever extents the shared mapper held before. Every Sink call
                // below depends on these values.
                _PA.SetSourceExtents(0.0, 0.0, legcol * 1.25 + 0.25 + legtotalWidth, (rowsPerColumn + legspace) * 1.25);
                // Row 0 is kept free for the description when it is displayed, so counting starts
                // at 1 in that case.
                int rowcount = legspace;
                int colcount = 0;
                // Equal to the extents height. Y positions are taken as COLSHIFT minus the row
                // offset, so row 0 sits at the top and rows count downward.
                double COLSHIFT = (rowsPerColumn + legspace) * 1.25; // Constant

                Brush Brush1 = new SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.Black);	// Text fill
                StringFormat FmtString = new StringFormat();
                string TextString;
                Font TextFont = new Font(_opt.LegendFont, (float)_opt.LegendFontSize);
                FmtString.Alignment = StringAlignment.Center;
                FmtString.LineAlignment = StringAlignment.Center;
                Font descFont = new Font(_opt.LegDescFont, (float)_opt.LegDescFontSize,
                    FontInfoConvert.ToFontStyle(generics.GetFontStyle(_opt.LegDescFontStyle)));
                TextString = "Contours";
                G.DrawString(TextString, descFont,	// Label text
                    Brush1,
                    _PA.SinkFX((legcol * 1.25 + 0.25 + descripWidth) / 2),
                    _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.75)),
                    FmtString);
                rowcount++;
                // This is the first row past the contour column, rounded up. With the header on
                // row 1, 7 contours in 2 columns give 1 + 3 + 1 = 5, so entries wrap back to row 2
                // after rows 2 to 4.
                int HeaderRow2Limit = rowcount + (Con.NumRequired / legcol);
                if (Con.NumRequired % legcol != 0) HeaderRow2Limit++;
                int rowa = rowcount;
                double shiftx = 0;
                for (int colb = 0; colb < Con.NumRequired; colb++)
                {
                    // Wrapping returns to the first entry row and moves right by SECOND_colShift
                    // units per extra column.
                    if (legcol > 1 && rowcount >= HeaderRow2Limit)
                    {
                        rowcount = rowa;
                        colcount++;
                        shiftx = SECOND_colShift * colcount + HDR_SHUNT;
                    }
                    // Contours with zero line width or an unknown value are skipped entirely and
                    // do not use up a row.
                    if (Set[colb].LineWidth > 0 && Set[colb].Value.IsUnknown == false)
                    {
                        TextString = generics.ExtendedFormatDbl(Set[colb].Value.InterfaceValue,
                            "sigfig");
                        FmtString.Alignment = StringAlignment.Near;
                        G.DrawString(TextString, TextFont,	// Label text
                            Brush1,
                            _PA.SinkFX(colcount * 0.25 + 0.5 + shiftx),
                            _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.75)),
                            FmtString);
						// Draw line
						Pen Pen1 = new Pen(WebSupergoo.ABCpdf13.Drawing.Color.FromArgb(Set[colb].Colour.ToArgb()),	// Line color
                            Set[colb].LineWidth);	// Line width
                        Pen1.DashStyle = generics.GetDashStyle(Set[colb].LineStyle);	// Dash style
                        // The line's start is pulled left by 0.5 per column beyond the first, so
                        // it lengthens as the legend widens.
                        G.DrawLine(Pen1,
                            _PA.SinkFX(colcount * 0.25 + 0.1 + shiftx - (legcol - 1) * 0.5),
                            _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.75)),
                            _PA.SinkFX(colcount * 0.25 + 0.4 + shiftx),
                            _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.75)));
                        // Draw linestyle label
                        if (_labelIso == true)
                        {
                            // Takes the character at the contour's index, so IsoLabels needs at
                            // least as many characters as contours drawn with labels on.
                            TextString = globals.IsoLabels.Substring(colb, 1);
                            FmtString.Alignment = StringAlignment.Center;
                            G.DrawString(TextString, TextFont,	// Label text
                                Brush1,
                                _PA.SinkFX(colcount * 1.25 + 0.5 + shiftx),
                                _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.75)),
                                FmtString);
                        }
                        rowcount++;
                    }
                }
                // After wrapping, rowcount is left at a shorter column's row. Resetting it to
                // HeaderRow2Limit places the receptor header below the tallest contour column.
                if (colcount != 0)
                {	// Re-balance
                    colcount = 0;
                    rowcount = HeaderRow2Limit;

                }
                if (receptorPoints != null)
                {
                    if ( receptorPoints.Count > 0)
                    {
                        FmtString.Alignment = StringAlignment.Center;
                        FmtString.LineAlignment = StringAlignment.Center;
                        TextString = "Receptor Points";
                        G.DrawString(TextString, descFont,	// Label text
                            Brush1,
                            _PA.SinkFX((legcol * 1.25 + 0.25 + labelWidth) / 2),
                            _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.75)),
                            FmtString);
                        rowcount++;
                        int num_printed = 0;
                        System.Drawing.Color markerCol;
                        int rowb = rowcount;
                        shiftx = 0;
                        string label;
                        // The ceiling of Count / legcol. For example, 5 receptors in 2 columns
                        // gives 3 rows per column.
                        int heightPerColumn = receptorPoints.Count / legcol;
                        if (receptorPoints.Count % legcol != 0) heightPerColumn++;
                        int useHeaderVal = 0;
                        double w = 0;
                        // Fixed from the row after the receptor header. The wrap test below
                        // compares against it, while rowb keeps the row to return to.
                        double lastDrawnRow = rowcount + heightPerColumn;
                        foreach (fswRPoint item in receptorPoints)
                        {
                            w = item.GetRpointValue(_desc);
                            // A negative value means the receptor is listed by name only. Zero or
                            // above is formatted and appended.
                            if (w < 0)
                            {
                                useHeaderVal = 0;
                            }
                            else
                            {
                                useHeaderVal = 1;
                            }
                            // Receptor columns shift by SECOND_HDR_colShift, one unit less than
                            // the contour columns.
                            if (legcol > 1 && rowcount >= lastDrawnRow)
                            {
                                colcount++;
                                shiftx = SECOND_HDR_colShift * colcount + HDR_SHUNT;
                                rowcount = rowb;
                            }
                            string Value = "";
                            string Name = item.Name;
                            if (useHeaderVal == 1)
                            {
                                Value = " " + generics.ExtendedFormatDbl(w,
                                    "sigfig");
                            }
                            FmtString.Alignment = StringAlignment.Near;
                            // Id text, with the value appended only when it is not negative
                            if (Name.Length > 10)
                            {
                                label = Name.Substring(0, 10) + " " + Value;
                            }
                            else
                            {
                                label = Name + " " + Value;
                            }
                            G.DrawString(label, TextFont,	// Label text
                                Brush1,
                                _PA.SinkFX(colcount * 1.25 + 0.5 + shiftx),
                                _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.7)),
                                FmtString);
                            // The marker colour is looked up by name with
                            // System.Drawing.Color.FromName, then converted to ABCpdf via ARGB.
                            markerCol = System.Drawing.Color.FromName(item.ColourName);
                            num_printed++;
                            SolidBrush Brush2 = new SolidBrush(
                                WebSupergoo.ABCpdf13.Drawing.Color.FromArgb(markerCol.ToArgb()));
                            // The marker is 5 by 5 in sink units, not source units, so it does not
                            // scale with the legend extents. Its y offset of 0.5 puts it slightly
                            // below the label's 0.7.
                            G.FillEllipse(Brush2,
                                _PA.SinkFX(colcount * 1.25 + 0.1 + shiftx - (legcol - 1) * 0.5),
                                _PA.SinkFY(COLSHIFT - (rowcount * 1.25 + 0.5)),
                                5,
                                5);
                            rowcount++;
                        }
                    }
                }

                FmtString.Alignment = StringAlignment.Center;
                FmtString.LineAlignment = StringAlignment.Center;
                TextString = _desc + " - " + _isoUnit;	// Label text
                // This is drawn last but lands on row 0, the row reserved through legspace,
                // centred across the same width as the "Contours" header.
                if (_opt.LegDescDisplay == true)
                    G.DrawString(TextString, descFont,	// Label text
                        Brush1,
                        _PA.SinkFX((legcol * 1.25 + 0.25 + descripWidth) / 2),
                        _PA.SinkFY(COLSHIFT - 0.75),
                    FmtString);	// Draw description string centered
            }
            catch (Exception ex)
            {
                // Any drawing failure is passed into an fsexFlaresimException object and the
                // method then returns normally, leaving whatever was already drawn on the page.
                new fsexFlaresimException(ex.Message, ex);
            }
        }
        #endregion	// Methods
    }
}
