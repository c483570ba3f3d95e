/*
 * Draws a graphic report onto a PDF drawing surface through the ABCpdf Graphics class. The report
 * supplies a layout element, a layout options object and a coordinate mapper from layout units to
 * the page. The plot and the legend each get their own mapper, whose sink extents are the layout
 * rectangles passed through that page mapper. OutputLayoutData draws the fixed layout pieces and
 * then the variable data, while the other two public methods draw the chart for the report's
 * object. Each method returns false instead of letting an exception escape, wrapping the cause in
 * an fsexFlaresimException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Xml.Linq;

using Flaresim.ErrorHandling;
using WebSupergoo.ABCpdf13.Drawing;

namespace Flaresim.FlaresimImage
{
    public class graphicReport2pdf
    {
        private graphicReport2 _gRep;
        /// <summary>
        /// Layout XML whose Data children describe the variable text that OutputData places.
        /// </summary>
        private XElement _layoutEl;
        
        // Coordinate mapper relating the PDF driver space to the sink.
        private coordinateMapper _cmP;

        /// <summary>
        /// The report's mapper and layout element are cached here, so later reassignment of those
        /// report properties is not seen.
        /// </summary>
        public graphicReport2pdf(graphicReport2 TheReport)
        {
            _gRep = TheReport;
            _cmP = _gRep.CMP;
            _layoutEl = _gRep.LayoutEl;
        }

        public bool OutputIsoPlotAndLegend(Graphics G)
        {
            try
            {
                fswObj TheObject = _gRep.TheObject;
                // This is a direct cast: an object that does not implement IIsopleth throws and is
                // reported through the catch, while a null object returns false.
                IIsopleth O = (IIsopleth)TheObject;
                if (O == null) { return false; }
                coordinateMapper cmPlot = new coordinateMapper();
                coordinateMapper cmLegend = new coordinateMapper();

                isoplot2pdf P = new isoplot2pdf(TheObject, cmPlot);
                P.Axis1 = O.Axis1;
                P.Axis2 = O.Axis2;

                fswIsoPlotOptions PO = _gRep.LayoutOpt;
                P.PlotOptions = PO;
                fswIsoPlotOptions.isoContour[] Con = PO.Contour;

                double X1 = PO.PlotArea.XMin;
                double X2 = PO.PlotArea.XMax;
                double Y1 = PO.PlotArea.YMin;
                double Y2 = PO.PlotArea.YMax;
                // The plot rectangle, given in layout units, is mapped through the page mapper to
                // become the plot mapper's sink rectangle.
                cmPlot.SetSinkExtents(_cmP.SinkX(X1), _cmP.SinkY(Y1), _cmP.SinkX(X2), _cmP.SinkY(Y2));
                P.TitleString = TheObject.Name;
                P.DescString = _gRep.Description + " Isopleth";
                P.OffsetString = O.GridOffsetString;
                P.OffsetValue = O.Offset.InterfaceValue;
                P.IsoUnitString = _gRep.Results.CurrentUnit.Symbol;
                P.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                P.LabelIso = O.GRLabelIsopleths.Value;
                P.PlotFlame = O.GetPlotFlame(_gRep.IsoType);
                // Scaling is updated only after the extents, axes, labels and options are all
                // assigned, and before any drawing. Drawing then goes image, contours, fixed
                // items, so each later layer is painted over the earlier ones.
                P.UpdateScaling();
                P.DrawPlotImage(G, _gRep.Contour, Con);
                P.PlotContours(G, _gRep.Contour, Con);
                P.PlotFixedItems(G);

                X1 = PO.LegendArea.XMin;
                X2 = PO.LegendArea.XMax;
                Y1 = PO.LegendArea.YMin;
                Y2 = PO.LegendArea.YMax;
                cmLegend.SetSinkExtents(_cmP.SinkX(X1), _cmP.SinkY(Y1), _cmP.SinkX(X2), _cmP.SinkY(Y2));

                isolegend2pdf L = new isolegend2pdf(cmLegend);
                L.PlotOptions = PO;
                L.DescString = _gRep.Description;
                L.IsoUnitString = _gRep.Results.CurrentUnit.Symbol;
                L.LabelIso = O.GRLabelIsopleths.Value;
                L.DrawLegend(G, _gRep.Contour, Con, null);

                return true;
            }
            catch (System.Exception Ex)
            {
                new fsexFlaresimException("Unexpected exception drawing grid isopleth", Ex);
                return false;
            }

        }

        public bool OutputLayoutData(Graphics G)
        {
            // Each step must succeed before the next runs; the first false stops the chain and
            // leaves the later layout parts undrawn.
            if (!reportBasicspdf.OutputCaseData(G, _layoutEl, _cmP, _gRep.Case)) { return false; }
            if (!reportBasicspdf.OutputText(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasicspdf.OutputUnits(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasicspdf.OutputLogo(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasicspdf.OutputLines(G, _layoutEl, _cmP)) { return false; }
			if (!OutputData(G)) { return false; }
			return true;
        }

        private bool OutputData(Graphics G)
        {
            try
            {
                IEnumerable<XElement> DataEntries =
                    from d in _layoutEl.Elements("Data")
                    select d;

                foreach (var D in DataEntries)
                {
                    string TheText = "";
                    // X, Y, Font and Size are required, and a missing one throws, which ends the
                    // loop and skips every remaining entry. Size must also parse as an integer.
                    double TheXpos = generics.ReadFileDbl(D.Attribute("X").Value);
                    double TheYpos = generics.ReadFileDbl(D.Attribute("Y").Value);

                    string TheFont = fswIsoPlotOptions.GetFontName(D.Attribute("Font").Value);
                    int TheSize = Convert.ToInt32(D.Attribute("Size").Value);
                    string TheStyle = "Normal";

                    var StyleTest = D.Attribute("Style");
                    if (StyleTest != null)
                    {
                        TheStyle = StyleTest.Value;
                    }

                    var VarElement = D.Element("Var");
                    if (VarElement != null)
                    {
                        var TestTip = VarElement.Attribute("Tip");
                        var TestStack = VarElement.Attribute("Stack");
                        string VarName = VarElement.Value;
                        // The Var attributes select the lookup: no Tip and no Stack uses GetText,
                        // Stack alone uses GetStackText, and any Tip uses GetTipText, with Stack
                        // passed even when it is null.
                        if (TestTip == null && TestStack == null)
                        {
                            TheText = _gRep.GetText(VarName);
                        }
                        else if (TestTip == null)
                        {
                            TheText = _gRep.GetStackText(VarName, TestStack);
                        }
                        else
                        {
                            TheText = _gRep.GetTipText(VarName, TestStack, TestTip);
                        }
                    }

                    // An entry with no Var child, or whose lookup returns an empty string, draws
                    // nothing.
                    if (TheText != "")
                    {
                        Font TheFontItem = new Font(TheFont, TheSize, FontInfoConvert.ToFontStyle(generics.GetFontStyle(TheStyle)));
                        Brush TheBrush = new SolidBrush(Color.Black);
                        StringFormat SF = new StringFormat();
                        SF.Alignment = System.Drawing.StringAlignment.Near;
                        SF.LineAlignment = System.Drawing.StringAlignment.Center;
                        // The text starts at the mapped point and is centred vertically on it, in
                        // black.
                        G.DrawString(TheText, TheFontItem, TheBrush, _cmP.SinkFX(TheXpos), _cmP.SinkFY(TheYpos), SF);
                    }
                }
                return true;
            }
            catch (System.Exception Ex)
            {
                new fsexFlaresimException("Unexpected exception processing graphic report variable data", Ex);
                return false;
            }
        }

        public bool OutputPolarPlotAndLegend(Graphics G)
        {
            try
            {
                // Follows the same pattern as the isopleth case, but the object is cast to
                // fswRPoint and a null object returns false.
                fswRPoint O = (fswRPoint)_gRep.TheObject;
                if (O == null) { return false; }
                coordinateMapper cmPlot = new coordinateMapper();
                coordinateMapper cmLegend = new coordinateMapper();

                polarPlot2pdf P = new polarPlot2pdf(O, cmPlot);
                polarLegend2pdf L = new polarLegend2pdf(O, cmLegend);

                fswIsoPlotOptions PO = _gRep.LayoutOpt;
                double X1 = PO.PlotArea.XMin;
                double X2 = PO.PlotArea.XMax;
                double Y1 = PO.PlotArea.YMin;
                double Y2 = PO.PlotArea.YMax;
                cmPlot.SetSinkExtents(_cmP.SinkX(X1), _cmP.SinkY(Y1), _cmP.SinkX(X2), _cmP.SinkY(Y2));
                // The axes are updated against the Graphics before the results are plotted.
                P.UpdateAxes(G);
                P.PlotResults(G);

                X1 = PO.LegendArea.XMin;
                X2 = PO.LegendArea.XMax;
                Y1 = PO.LegendArea.YMin;
                Y2 = PO.LegendArea.YMax;
                cmLegend.SetSinkExtents(_cmP.SinkX(X1), _cmP.SinkY(Y1), _cmP.SinkX(X2), _cmP.SinkY(Y2));
                L.PlotOptions = PO;
                // The contour set comes from the receptor point's own plot options, while the
                // legend layout comes from the report's options.
                L.DrawLegend(G, PO, O.PlotOption.Contour);

                return true;
            }
            catch (Exception Ex)
            {
                new fsexFlaresimException("Unexpected exception drawing polar plot", Ex);
                return false;
            }
        }
    }
}
