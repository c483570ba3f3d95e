using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Graphic report of one isopleth plot (receptor grid or dispersion) or one receptor point
    /// wind rose: the plot and its legend placed on a page by a layout file (.lay), with the
    /// layout's case data, fixed texts, units, logo, lines and variable data. The page is drawn on
    /// screen, printed, or saved as an image, EMF or PDF (graphicReport2pdf draws the PDF).
    /// </summary>
    /// <remarks>
    /// The layout file's root element is FlaresimGraphicLayout. It holds PageSize (X, Y in mm),
    /// the PlotArea, LegendArea and ContourSet read by fswIsoPlotOptions.XmlReadLayout, and the
    /// CaseData, Text, Units, Logo, Lines and Data elements. A Data element's Var names a value
    /// (GetText); with a Stack attribute a stack value (GetStackText), with a Tip attribute a tip
    /// value (GetTipText). Stack and Tip give a name or a 1-based position: a stack among the
    /// case's stacks, a tip among the tips on that stack (or among all tips).
    /// </remarks>
    public class graphicReport2
    {
        /// <summary>
        /// Page size in millimetres, from the layout's PageSize element.
        /// </summary>
        private double _pageX;
        private double _pageY;
        private string _layoutFile;
        private XElement _layoutEl;
        private fswIsoPlotOptions _layoutOpt;
        private fswCase _case;
        private coordinateMapper _cmP;
        private fswObj _theObject;
        private int _isoType;
        private string _desc;
        private dnumResultArray _results;
        private contour _contour;
        private bool _contourOk;
        private bool _windRose;

        public graphicReport2()
        {
            _desc = "";
        }

        public XElement LayoutEl { get { return _layoutEl; } }
        public coordinateMapper CMP { get { return _cmP; } }
        public fswCase Case { get { return _case; } }
        public fswIsoPlotOptions LayoutOpt { get { return _layoutOpt; } }
        public fswObj TheObject { get { return _theObject; } }
        public int IsoType { get { return _isoType; } }
        public string Description { get { return _desc; } }
        public dnumResultArray Results { get { return _results; } }
        public contour Contour { get { return _contour; } }

        #region Set up

        /// <summary>
        /// Reads the layout root and page size. A root that is not FlaresimGraphicLayout returns
        /// false. A missing PageSize element or X or Y attribute throws and ends in the general
        /// catch, which also returns false.
        /// </summary>
        private bool ReadLayoutFile()
        {
            try
            {
                XDocument Doc = XDocument.Load(_layoutFile);
                _layoutEl = Doc.Element("FlaresimGraphicLayout");
                if (_layoutEl == null)
                {
                    throw new fsexFlaresimException(String.Format("{0} does not appear to be a Flaresim graphic report layout file", _layoutFile));
                }
                XElement PageEl = _layoutEl.Element("PageSize");
                _pageX = generics.ReadFileDbl(PageEl.Attribute("X").Value);
                _pageY = generics.ReadFileDbl(PageEl.Attribute("Y").Value);
                return true;
            }
            catch (fsexFlaresimException)
            {
                return false;
            }
            catch (Exception E)
            {
                new fsexFlaresimException("Unknown Exception reading layout file", E);
                return false;
            }
        }

        /// <summary>
        /// The plot and legend areas always come from the layout file. The other plot settings and
        /// the contour levels come from the layout file when the object asks for it, and otherwise
        /// from the object's own plot.
        /// </summary>
        private bool SetIsoData(fswObj TheObj, int IsoType, string LayoutFile)
        {
            try
            {
                _windRose = false;
                _theObject = TheObj;
                _isoType = IsoType;
                _layoutFile = LayoutFile;
                // The fields above are set before this check, so even a failed call replaces the
                // previous report's object, type and layout file name.
                if (_theObject == null) { return false; }
                _case = _theObject.GetCase();
                // An object that is not IIsopleth throws here, and the method returns false.
                IIsopleth O = (IIsopleth)_theObject;
                if (!ReadLayoutFile()) { return false; }

                fswIsoPlotOptions objOpt = O.GetIsoOptions(_isoType);
                _layoutOpt = new fswIsoPlotOptions(_theObject);
                _layoutOpt.CopyOptDetails(objOpt);
                _layoutOpt.XmlReadLayout(_layoutEl, O.GetIsoCode(_isoType));
                if (!O.GRUseLayoutFile.Value)
                {
                    // This second copy runs after XmlReadLayout, so the object's settings
                    // overwrite the ones the layout just read.
                    _layoutOpt.CopyOptDetails(objOpt, false);
                }
                // The interpolation choice always comes from the object, whichever source supplied
                // the other settings.
                _layoutOpt.ContourInterpolation = O.GRContourOption.ChoiceAsInt;

                _desc = O.IsoTitle(_isoType);
                _results = O.GetIsoValues(_isoType);
                _results.SetInterfaceUnit();
                _contour = new contour(O.Axis1, O.Axis2, _results, _layoutOpt);
                // With no results, no contouring is tried, and the plot is drawn without contours
                // or fill. A negative UpdateAll result also counts as failure.
                _contourOk = false;
                if (!_results.IsEmpty)
                {
                    _contourOk = (_contour.UpdateAll() >= 0);
                }
                return true;
            }
            catch (fsexFlaresimException)
            {
                return false;
            }
            catch (Exception E)
            {
                new fsexFlaresimException("Unexpected exception creating graphic report", E);
                return false;
            }
        }

        /// <summary>
        /// A wind rose keeps the point's own plot settings; only the plot and legend areas come
        /// from the layout file.
        /// </summary>
        private bool SetWindRoseData(fswRPoint ThePoint, string LayoutFile)
        {
            try
            {
                _windRose = true;
                _theObject = ThePoint;
                // A wind rose has no iso type. 0 is also the code passed to XmlReadLayout below.
                _isoType = 0;
                _layoutFile = LayoutFile;
                if (ThePoint == null) { return false; }
                // A point with neither wind rose result gives no report.
                if (!ThePoint.HasWRAResult && !ThePoint.HasWRDResult) { return false; }
                _case = ThePoint.GetCase();
                if (!ReadLayoutFile()) { return false; }

                _layoutOpt = new fswIsoPlotOptions(ThePoint);
                _layoutOpt.CopyOptDetails(ThePoint.PlotOption);
                _layoutOpt.XmlReadLayout(_layoutEl, 0);
                _layoutOpt.CopyOptDetails(ThePoint.PlotOption, false);
                _desc = "Wind Rose";
                // A wind rose has no results or contour; GetText's PlotUnit gives "" in this case.
                _results = null;
                _contour = null;
                _contourOk = false;
                return true;
            }
            catch (fsexFlaresimException)
            {
                return false;
            }
            catch (Exception E)
            {
                new fsexFlaresimException("Unexpected exception creating wind rose report", E);
                return false;
            }
        }

        #endregion

        #region Isopleth and wind rose reports

        /// <summary>
        /// Each entry point sets the report up afresh and outputs only if that succeeds. The report
        /// describes only the last object it was given.
        /// </summary>
        public bool DrawIsoplethReport(Graphics G, fswObj TheObj, int IsoType, string LayoutFile)
        {
            if (!SetIsoData(TheObj, IsoType, LayoutFile)) { return false; }
            return DrawReport(G);
        }

        public bool PrintIsoplethReport(PrintPageEventArgs EV, fswObj TheObj, int IsoType, string LayoutFile)
        {
            if (!SetIsoData(TheObj, IsoType, LayoutFile)) { return false; }
            return PrintReport(EV);
        }

        public bool SaveIsoplethReport(string FileName, fswObj TheObj, int IsoType, string LayoutFile)
        {
            if (!SetIsoData(TheObj, IsoType, LayoutFile)) { return false; }
            return SaveReport(FileName);
        }

        public bool DrawWindRoseReport(Graphics G, fswRPoint ThePoint, string LayoutFile)
        {
            if (!SetWindRoseData(ThePoint, LayoutFile)) { return false; }
            return DrawReport(G);
        }

        public bool PrintWindRoseReport(PrintPageEventArgs EV, fswRPoint ThePoint, string LayoutFile)
        {
            if (!SetWindRoseData(ThePoint, LayoutFile)) { return false; }
            return PrintReport(EV);
        }

        public bool SaveWindRoseReport(string FileName, fswRPoint ThePoint, string LayoutFile)
        {
            if (!SetWindRoseData(ThePoint, LayoutFile)) { return false; }
            return SaveReport(FileName);
        }

        #endregion

        #region Output devices

        /// <summary>
        /// Fits the layout page, keeping its proportions, centred in the rectangle given in device
        /// units. Layout Y runs upwards from the bottom of the page.
        /// </summary>
        private void MapPage(double Left, double Top, double Width, double Height)
        {
            _cmP = new coordinateMapper();
            // Example: an A4 page of 210 x 297 mm in a 1000 x 1000 rectangle has rPage 0.707. So
            // padx is 293 and the page spans x 146.5 to 853.5 over the full height.
            double rPage = _pageX / _pageY;
            double padx = 0;
            double pady = 0;
            if (rPage < Width / Height)
            {
                padx = Width - Height * rPage;
            }
            else
            {
                pady = Height - Width / rPage;
            }
            // Source Y runs from _pageY at the top to 0 at the bottom, which flips layout Y onto
            // device Y.
            _cmP.SetSourceExtents(0, _pageY, _pageX, 0);
            _cmP.SetSinkExtents(Left + padx / 2, Top + pady / 2, Left + Width - padx / 2, Top + Height - pady / 2);
        }

        private bool DrawReport(Graphics G)
        {
            try
            {
                // Set before VisibleClipBounds is read, so the bounds, and therefore the mapping,
                // are in pixels.
                G.PageUnit = GraphicsUnit.Pixel;
                RectangleF visRect = G.VisibleClipBounds;
                MapPage(0, 0, visRect.Width, visRect.Height);
                return OutputReport(G);
            }
            catch (Exception E)
            {
                new fsexFlaresimException("Unexpected exception drawing graphic report", E);
                return false;
            }
        }

        private bool PrintReport(PrintPageEventArgs EV)
        {
            try
            {
                // MarginBounds are in hundredths of an inch, the printer Graphics' default unit,
                // so the mapping needs no PageUnit change.
                Rectangle M = EV.MarginBounds;
                MapPage(M.Left, M.Top, M.Width, M.Height);
                return OutputReport(EV.Graphics);
            }
            catch (Exception E)
            {
                new fsexFlaresimException("Unexpected exception printing graphic report", E);
                return false;
            }
        }

        /// <summary>
        /// The file type follows the extension: .jpg, .bmp and .png give an image, .emf a
        /// metafile and .pdf a PDF page. Any other extension saves nothing.
        /// </summary>
        private bool SaveReport(string FileName)
        {
            try
            {
                // Lower-cased only for the extension test. The file is created under the name as
                // given.
                string name = FileName.ToLower();
                if (name.EndsWith(".jpg") || name.EndsWith(".bmp") || name.EndsWith(".png"))
                {
                    return GenBmp(FileName);
                }
                else if (name.EndsWith(".emf"))
                {
                    return GenEmf(FileName);
                }
                else if (name.EndsWith(".pdf"))
                {
                    return GenPDF(FileName);
                }
                return false;
            }
            catch (Exception E)
            {
                new fsexFlaresimException("Unexpected exception saving graphic report", E);
                return false;
            }
        }

        private bool GenBmp(string FileName)
        {
            // The page size is in mm: 25.4 mm to the inch at the screen resolution.
            int px = (int)(_pageX / 25.4 * fswGraphics.GetScreenDPI());
            // Example: 297 mm at 96 DPI gives 297 / 25.4 x 96 = 1122.5, truncated to 1122 pixels.
            int py = (int)(_pageY / 25.4 * fswGraphics.GetScreenDPI());
            MapPage(0, 0, px, py);

            bool ret;
            using (Bitmap bm = new Bitmap(px, py))
            {
                using (Graphics G = Graphics.FromImage(bm))
                {
                    G.Clear(Color.White);
                    ret = OutputReport(G);
                }
                // A partly drawn page is not saved. The file is opened here, not by GDI+, so that its
                // name is read as every other file name of the program is.
                if (ret)
                {
                    string name = FileName.ToLower();
                    using (FileStream fs = File.Create(FileName))
                    {
                        if (name.EndsWith(".jpg"))
                            bm.Save(fs, ImageFormat.Jpeg);
                        else if (name.EndsWith(".bmp"))
                            bm.Save(fs, ImageFormat.Bmp);
                        else
                            bm.Save(fs, ImageFormat.Png);
                    }
                }
            }
            return ret;
        }

        private bool GenEmf(string FileName)
        {
            int px = (int)(_pageX / 25.4 * fswGraphics.GetScreenDPI());
            int py = (int)(_pageY / 25.4 * fswGraphics.GetScreenDPI());
            MapPage(0, 0, px, py);

            Metafile mf;
            using (MemoryStream MS = new MemoryStream())
            {
                using (Graphics ReferenceGraphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    IntPtr ReferenceDC = ReferenceGraphics.GetHdc();
                    // The screen's device context serves only as the reference for the metafile's
                    // resolution and is released straight after.
                    mf = new Metafile(MS, ReferenceDC, new RectangleF(0, 0, px, py), MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
                    ReferenceGraphics.ReleaseHdc();
                }
            }
            bool ret;
            using (Graphics G = Graphics.FromImage(mf))
            {
                G.SmoothingMode = SmoothingMode.HighQuality;
                G.PageUnit = GraphicsUnit.Pixel;
                G.SetClip(new RectangleF(0, 0, px, py));
                ret = OutputReport(G);
            }
            // The handle is taken only after the drawing Graphics is disposed, which ends the
            // recording. Once taken, the handle is this code's to delete after it is copied to the
            // file.
            IntPtr eh = mf.GetHenhmetafile();
            fswGraphics.CopyEnhMetaFile(eh, FileName);
            fswGraphics.DeleteEnhMetaFile(eh);
            return ret;
        }

        private bool GenPDF(string FileName)
        {
            bool ret;
            // The PDF page uses the PDF DPI, not the screen's. The media box is set in these same
            // numbers, so one unit of the mapping is one PDF unit.
            int px = (int)(_pageX / 25.4 * fswGraphics.GetPDFDPI());
            int py = (int)(_pageY / 25.4 * fswGraphics.GetPDFDPI());
            MapPage(0, 0, px, py);

            WebSupergoo.ABCpdf13.Drawing.PDFDocument Doc = new WebSupergoo.ABCpdf13.Drawing.PDFDocument();
            WebSupergoo.ABCpdf13.Doc D = Doc.Doc;
            D.MediaBox.String = String.Format("0 0 {0:D} {1:D}", px, py);
            // The drawing rectangle covers the whole media box.
            D.Rect.String = D.MediaBox.String;
            WebSupergoo.ABCpdf13.Drawing.Graphics G = Doc.AddPage().Graphics;

            // The PDF half takes its page mapper and layout from this report.
            graphicReport2pdf pdf = new graphicReport2pdf(this);
            if (_windRose)
                ret = pdf.OutputPolarPlotAndLegend(G);
            else
                ret = pdf.OutputIsoPlotAndLegend(G);
            if (ret)
            {
                ret = pdf.OutputLayoutData(G);
            }
            if (ret)
            {
                // The file is written only when both the plot and the layout data drew.
                Doc.Save(FileName);
            }
            return ret;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// The plot goes first, because the isopleth plot clears its surface to white before it
        /// draws.
        /// </summary>
        private bool OutputReport(Graphics G)
        {
            bool ok = _windRose ? OutputPolarPlotAndLegend(G) : OutputIsoPlotAndLegend(G);
            if (!ok) { return false; }
            return OutputLayoutData(G);
        }

        private bool OutputIsoPlotAndLegend(Graphics G)
        {
            try
            {
                IIsopleth O = (IIsopleth)_theObject;
                coordinateMapper cmPlot = new coordinateMapper();
                coordinateMapper cmLegend = new coordinateMapper();
                fswIsoPlotOptions PO = _layoutOpt;
                fswIsoPlotOptions.isoContour[] Con = PO.Contour;

                isoplot2 P = new isoplot2(_theObject, cmPlot);
                P.Axis1 = O.Axis1;
                P.Axis2 = O.Axis2;
                P.PlotOptions = PO;
                // The layout's plot area, in page millimetres, becomes the plot's device rectangle
                // through the page mapper.
                cmPlot.SetSinkExtents(_cmP.SinkX(PO.PlotArea.XMin), _cmP.SinkY(PO.PlotArea.YMin), _cmP.SinkX(PO.PlotArea.XMax), _cmP.SinkY(PO.PlotArea.YMax));
                P.TitleString = _theObject.Name;
                P.DescString = _desc + " Isopleth";
                P.OffsetString = O.GridOffsetString;
                P.OffsetValue = O.Offset.InterfaceValue;
                // _results is never null here, since SetIsoData fails if it cannot set the unit on
                // it.
                P.IsoUnitString = _results.CurrentUnit.Symbol;
                P.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                P.LabelIso = O.GRLabelIsopleths.Value;
                P.PlotFlame = O.GetPlotFlame(_isoType);
                // Scaling has to follow the strings and axes and come before any drawing.
                P.UpdateScaling();
                P.DrawAxes(G);
                P.PlotFixedItems(G);
                if (_contourOk)
                {
                    P.PlotContours(G, _contour, Con);
                    if (PO.FillContours)
                        P.FillContours(G, _contour, Con);
                }

                cmLegend.SetSinkExtents(_cmP.SinkX(PO.LegendArea.XMin), _cmP.SinkY(PO.LegendArea.YMin), _cmP.SinkX(PO.LegendArea.XMax), _cmP.SinkY(PO.LegendArea.YMax));
                isolegend2graphicReport L = new isolegend2graphicReport(_theObject, cmLegend);
                L.PlotOptions = PO;
                L.DescString = _desc;
                L.IsoUnitString = _results.CurrentUnit.Symbol;
                L.LabelIso = O.GRLabelIsopleths.Value;
                L.DrawLegend(G, _contour, Con, null);
                return true;
            }
            catch (Exception Ex)
            {
                new fsexFlaresimException("Unexpected exception drawing grid isopleth", Ex);
                return false;
            }
        }

        private bool OutputPolarPlotAndLegend(Graphics G)
        {
            try
            {
                fswRPoint O = (fswRPoint)_theObject;
                coordinateMapper cmPlot = new coordinateMapper();
                coordinateMapper cmLegend = new coordinateMapper();
                fswIsoPlotOptions PO = _layoutOpt;

                polarPlot2 P = new polarPlot2(O, cmPlot);
                cmPlot.SetSinkExtents(_cmP.SinkX(PO.PlotArea.XMin), _cmP.SinkY(PO.PlotArea.YMin), _cmP.SinkX(PO.PlotArea.XMax), _cmP.SinkY(PO.PlotArea.YMax));
                P.UpdateAxes(G);
                P.PlotResults(G);

                cmLegend.SetSinkExtents(_cmP.SinkX(PO.LegendArea.XMin), _cmP.SinkY(PO.LegendArea.YMin), _cmP.SinkX(PO.LegendArea.XMax), _cmP.SinkY(PO.LegendArea.YMax));
                polarLegend2 L = new polarLegend2(O, cmLegend);
                L.PlotOptions = PO;
                L.DrawLegend(G, PO, O.PlotOption.Contour);
                return true;
            }
            catch (Exception Ex)
            {
                new fsexFlaresimException("Unexpected exception drawing polar plot", Ex);
                return false;
            }
        }

        /// <summary>
        /// The layout's fixed parts first and the variable values last; the first step that fails
        /// stops the rest.
        /// </summary>
        private bool OutputLayoutData(Graphics G)
        {
            // Every step gets the same page mapper, so layout coordinates mean page millimetres
            // for all of them.
            if (!reportBasics.OutputCaseData(G, _layoutEl, _cmP, _case)) { return false; }
            if (!reportBasics.OutputText(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasics.OutputUnits(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasics.OutputLogo(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasics.OutputLines(G, _layoutEl, _cmP)) { return false; }
            if (!OutputData(G)) { return false; }
            return true;
        }

        private bool OutputData(Graphics G)
        {
            try
            {
                foreach (XElement D in _layoutEl.Elements("Data"))
                {
                    string TheText = "";
                    double x = generics.ReadFileDbl(D.Attribute("X").Value);
                    double y = generics.ReadFileDbl(D.Attribute("Y").Value);
                    string FontName = fswIsoPlotOptions.GetFontName(D.Attribute("Font").Value);
                    // A missing X, Y, Font or Size attribute, or a Size that is not an integer,
                    // throws. The catch then returns false, and the remaining Data items are not
                    // drawn.
                    int FontSize = Convert.ToInt32(D.Attribute("Size").Value);
                    string FontStyle = "Normal";
                    if (D.Attribute("Style") != null)
                    {
                        FontStyle = D.Attribute("Style").Value;
                    }

                    XElement VarElement = D.Element("Var");
                    if (VarElement != null)
                    {
                        XAttribute TestTip = VarElement.Attribute("Tip");
                        XAttribute TestStack = VarElement.Attribute("Stack");
                        string VarName = VarElement.Value;
                        // Tip without Stack goes to GetTipText with a null stack, which then
                        // searches all the case's tips.
                        if (TestTip == null && TestStack == null)
                            TheText = GetText(VarName);
                        else if (TestTip == null)
                            TheText = GetStackText(VarName, TestStack);
                        else
                            TheText = GetTipText(VarName, TestStack, TestTip);
                    }

                    // An unknown name, a missing stack or tip, or a Data item with no Var gives
                    // empty text and draws nothing.
                    if (TheText != "")
                    {
                        Font F = new Font(FontName, FontSize, generics.GetFontStyle(FontStyle));
                        StringFormat SF = new StringFormat();
                        SF.Alignment = StringAlignment.Near;
                        // The text starts at x and is centred vertically on y.
                        SF.LineAlignment = StringAlignment.Center;
                        G.DrawString(TheText, F, Brushes.Black, _cmP.SinkFX(x), _cmP.SinkFY(y), SF);
                    }
                }
                return true;
            }
            catch (Exception Ex)
            {
                new fsexFlaresimException("Unexpected exception processing graphic report variable data", Ex);
                return false;
            }
        }

        #endregion

        #region Layout variables

        /// <summary>
        /// Text of a report variable; an unknown name gives "" so the item is skipped.
        /// </summary>
        public string GetText(string VarId)
        {
            fswEnvironment env = _case.CalcOptions.ActiveEnvironment;
            switch (VarId)
            {
                case "ObjectName":
                    return _theObject.Name;
                case "PlotType":
                    return _desc;
                case "PlotUnit":
                    return (_results == null) ? "" : _results.CurrentUnit.Symbol;
                case "GridOffset":
                    if (_theObject is IIsopleth)
                    {
                        IIsopleth O = (IIsopleth)_theObject;
                        return string.Format("{0} = {1} {2}", O.GridOffsetString, O.Offset.GetInterfaceValueFormat("sigfig"), O.Offset.InterfaceUnitSymbol);
                    }
                    return "";
                case "RadiationMethod":
                    return _case.CalcOptions.RadiationMethodString.Value;
                case "NoiseMethod":
                    return _case.CalcOptions.NoiseMethodString.Value;
                case "Environment":
                    return (env == null) ? "" : env.Name;
                case "WindSpeed":
                    return (env == null) ? "" : env.WindSpeed.GetInterfaceValueFormat("sigfig");
                case "WindDirection":
                    return (env == null) ? "" : env.WindDirection.GetInterfaceValueFormat("sigfig");
                case "AmbientTemperature":
                    return (env == null) ? "" : env.Temperature.GetInterfaceValueFormat("sigfig");
                case "AmbientPressure":
                    return (env == null) ? "" : env.Pressure.GetInterfaceValueFormat("sigfig");
                case "Humidity":
                    return (env == null) ? "" : env.Humidity.GetInterfaceValueFormat("sigfig");
            }
            return "";
        }

        /// <summary>
        /// A stack named by the attribute, or at that 1-based position in the case.
        /// </summary>
        private fswStack FindStack(XAttribute Stack)
        {
            if (Stack == null)
                return null;
            // Copied to a list so a position can index it; positions follow the enumeration order
            // of _case.Stacks.
            List<fswStack> stacks = new List<fswStack>();
            foreach (fswStack st in _case.Stacks)
                stacks.Add(st);
            int idx;
            // Any value that parses as an integer is read as a position, so a stack whose name is
            // all digits cannot be chosen by name. An out-of-range position gives null.
            if (int.TryParse(Stack.Value, out idx))
                return (idx >= 1 && idx <= stacks.Count) ? stacks[idx - 1] : null;
            return _case.Stacks.GetStackName(Stack.Value);
        }

        public string GetStackText(string VarId, XAttribute Stack)
        {
            fswStack S = FindStack(Stack);
            if (S == null)
                return "";
            switch (VarId)
            {
                case "Name":
                    return S.Name;
                case "Length":
                    return S.Length.GetInterfaceValueFormat("sigfig");
                case "AngleToHorizontal":
                    return S.Theta1.GetInterfaceValueFormat("sigfig");
                case "AngleFromNorth":
                    return S.Theta2.GetInterfaceValueFormat("sigfig");
                case "Northing":
                    return S.BaseLocation.X.GetInterfaceValueFormat("sigfig");
                case "Easting":
                    return S.BaseLocation.Y.GetInterfaceValueFormat("sigfig");
                case "Elevation":
                    return S.BaseLocation.Z.GetInterfaceValueFormat("sigfig");
            }
            return "";
        }

        /// <summary>
        /// A tip named by the Tip attribute, or at that 1-based position among the tips on the
        /// stack given (or among all the case's tips when no stack is given).
        /// </summary>
        public string GetTipText(string VarId, XAttribute Stack, XAttribute Tip)
        {
            fswStack S = FindStack(Stack);
            // A Stack attribute that matches no stack gives "" rather than falling back to all
            // tips.
            if (Stack != null && S == null)
                return "";
            List<fswTip> tips = new List<fswTip>();
            foreach (fswTip tp in _case.Tips)
            {
                if (S == null || tp.OnStack == S)
                    tips.Add(tp);
            }
            fswTip T = null;
            int idx;
            // Tip must not be null. As with stacks, a numeric value is always a position, here
            // within the filtered list. A name picks the first tip with that name.
            if (int.TryParse(Tip.Value, out idx))
                T = (idx >= 1 && idx <= tips.Count) ? tips[idx - 1] : null;
            else
                T = tips.FirstOrDefault(t => t.Name == Tip.Value);
            if (T == null)
                return "";
            switch (VarId)
            {
                case "Name":
                    return T.Name;
                case "TipType":
                    return T.TipTypeString.Value;
                case "Fluid":
                    return (T.PrimaryFluid == null) ? "" : T.PrimaryFluid.Name;
                case "MoleWeight":
                    return (T.PrimaryFluid == null) ? "" : T.PrimaryFluid.MoleWt.GetInterfaceValueFormat("sigfig");
                case "MassFlow":
                    return T.PrimaryMassFlow.GetInterfaceValueFormat("sigfig");
                case "SecondaryMassFlow":
                    return T.SecondaryMassFlow.GetInterfaceValueFormat("sigfig");
                case "Diameter":
                    return T.Diameter.GetInterfaceValueFormat("sigfig");
                case "ExitVelocity":
                    return T.ExitVelocity.GetInterfaceValueFormat("sigfig");
                case "MachNumber":
                    return T.MachNumber.GetInterfaceValueFormat("sigfig");
                case "HeatRelease":
                    return T.HeatRelease.GetInterfaceValueFormat("sigfig");
                case "FFactor":
                    return T.FFactor.GetInterfaceValueFormat("sigfig");
                case "FlameLength":
                    return T.FlameLength.GetInterfaceValueFormat("sigfig");
            }
            return "";
        }

        #endregion
    }
}
