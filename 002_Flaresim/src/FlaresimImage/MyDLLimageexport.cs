/*
 * Renders a seal drum calculation report onto a page described by an XML layout file. The output
 * can go to a screen Graphics, a printed page, or a .jpg, .bmp, .png, .emf or .pdf file. Every
 * public entry point first calls SetData, which checks the drum's results, reads the page size and
 * plot area from the layout file, and picks the drum layout options. It then points the shared
 * coordinateMapper _cmP from layout page units to device space. OutputSeal draws the drum inside
 * the plot area, and OutputSealData then adds case data, fixed text, units, logo, lines and
 * per-variable values looked up through GetText. PDF output goes through sealReportpdf, which
 * reads the mapper, layout element, plot area and drum from a sealReport that has already been set
 * up this way.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Holds the state for one report render: page size, plot area, layout options, drum, case and
    /// mapper. Each Draw/Print/Save call refills these same fields through SetData, so the state
    /// always reflects the most recent call.
    /// </summary>
    public class sealReport
    {
        /// <summary>
        /// Page width in layout units, from the PageSize X attribute; becomes the right edge of
        /// _cmP's source extents.
        /// </summary>
        private Double _pageX;
        /// <summary>
        /// Page height in layout units, from PageSize Y; given as the first source y (paired with
        /// the top sink value) so layout y values increase up the page.
        /// </summary>
        private Double _pageY;
        private String _layoutFile;
        private XElement _layoutEl;
        private drumLayoutOpt _layoutOpt;
        /// <summary>
        /// Plot area in page units where the drum drawing is placed; created in the constructor so
        /// PlotArea is never null, then overwritten by ReadLayoutFile.
        /// </summary>
        private fswIsoPlotOptions.areaItem _plotArea;
        private fswCase _case;
        /// <summary>
        /// Mapper from layout page units to device units; a new instance is made by each public
        /// entry after SetData, and sealReportpdf reads it through CMP.
        /// </summary>
        private coordinateMapper _cmP;

        private fswSealDrum _theSeal;


        public sealReport()
        {
            _plotArea = new fswIsoPlotOptions.areaItem();
        }

        /// <summary>
        /// Exposed so sealReportpdf can draw from the same layout and mapping.
        /// </summary>
        public XElement LayoutEl { get { return _layoutEl; } }
        public fswSealDrum TheSeal { get { return _theSeal; } }
        public coordinateMapper CMP { get { return _cmP;  } }
        public fswCase Case { get { return _case; } }
        public drumLayoutOpt TheLayout {  get { return _layoutOpt;  } }
        public fswIsoPlotOptions.areaItem PlotArea {  get { return _plotArea; } }

        /// <summary>
        /// Loads the layout XML and fills _layoutEl, _pageX/_pageY and _plotArea. A missing file,
        /// wrong root, missing PageSize/PlotArea element or missing attribute all end in a caught
        /// exception and a false result; fields read before the failure keep their new values.
        /// </summary>
        private Boolean ReadLayoutFile()
        {
            try
            {
                XDocument Doc = XDocument.Load(_layoutFile);
                // Element on the document returns the root only when it has this exact name, so
                // any other XML file yields null here.
                _layoutEl = Doc.Element("FlaresimSealLayout");
                if (_layoutEl == null)
                {
                    throw new fsexFlaresimException(String.Format("{0} does not appear to be a Flaresim seal drum layout file", _layoutFile));
                }
                // If PageSize is absent, PageEl is null and the next line throws
                // NullReferenceException, which the general catch turns into false.
                System.Xml.Linq.XElement PageEl = _layoutEl.Element("PageSize");
                _pageX = generics.ReadFileDbl(PageEl.Attribute("X").Value);
                _pageY = generics.ReadFileDbl(PageEl.Attribute("Y").Value);

                System.Xml.Linq.XElement PlotEl = _layoutEl.Element("PlotArea");
                // X1/X2 and Y1/Y2 are stored as min/max in the order given; no swap is done, so a
                // layout must list them in the order OutputSeal expects.
                _plotArea.XMin = generics.ReadFileDbl(PlotEl.Attribute("X1").Value);
                _plotArea.XMax = generics.ReadFileDbl(PlotEl.Attribute("X2").Value);
                _plotArea.YMin = generics.ReadFileDbl(PlotEl.Attribute("Y1").Value);
                _plotArea.YMax = generics.ReadFileDbl(PlotEl.Attribute("Y2").Value);

                return true;
            }
            catch (fsexFlaresimException fE)
            {
                return false;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unknown Exception reading layout file", E);
                return false;
            }
        }

        /// <summary>
        /// Prepares all state the drawing methods read. It stores the drum and its case, requires
        /// the drum to be non-null with ResultsOK true, reads the layout file, then chooses layout
        /// options. It must succeed before OutputSeal or OutputSealData run, and each public entry
        /// returns false immediately when it does not.
        /// </summary>
        public Boolean SetData(fswSealDrum TheObj, String LayoutFile)
        {
            try
            {
                _theSeal = TheObj;
                _case = _theSeal.GetCase();

                _layoutFile = LayoutFile;
                if (_theSeal == null) { return false; }
                if (!_theSeal.ResultsOK()) { return false; }

                if (!ReadLayoutFile()) { return false; }

                // When the drum's UseLayoutFile flag is set, layout options are read from the same
                // root element as the page data; otherwise the drum's own LayoutOpt object is used
                // as is.
                if (_theSeal.UseLayoutFile.Value)
                {
                    _layoutOpt = new drumLayoutOpt();
                    _layoutOpt.XmlRead(_layoutEl);
                }
                else
                {
                    _layoutOpt = _theSeal.LayoutOpt;
                }
                return true;
            }
            catch (fsexFlaresimException fE)
            {
                return false;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception creating drum report", E);
                return false;
            }
        }

        /// <summary>
        /// Draws the report onto an existing Graphics, fitting the page into the visible clip area
        /// with its aspect ratio kept and the unused space split evenly on both sides.
        /// </summary>
        public Boolean DrawSealReport(Graphics G, fswSealDrum TheObj, String LayoutFile)
        {
            try
            {
                if (!SetData(TheObj, LayoutFile)) { return false; }

                _cmP = new coordinateMapper();
                Double W = _pageX;
                Double H = _pageY;

                // Switching to pixels makes VisibleClipBounds and all later drawing coordinates
                // pixel values.
                G.PageUnit = GraphicsUnit.Pixel;
                RectangleF visRect = G.VisibleClipBounds;

                // Aspect ratios decide which axis gets padding. Example: page 297 by 210 (1.414)
                // into a 1000 by 500 area (2.0): the area is wider, so Padx = 1000 − 500 × 1.414 ≈
                // 292.9 and Pady = 0.
                Double RelW0H = W / H;
                Double RelW1H = visRect.Width / visRect.Height;

                Double Padx = 0;
                Double Pady = 0;
                if (RelW0H < RelW1H)
                {
                    Pady = 0;
                    Padx = (visRect.Width - visRect.Height * RelW0H);
                }
                else
                {
                    Padx = 0;
                    Pady = visRect.Height - visRect.Width / RelW0H;
                }

                // Source y runs H then 0 while sink y runs top then bottom, flipping the layout's
                // upward y to the device's downward y.
                _cmP.SetSourceExtents(0, H, W, 0);
                // Half the padding goes on each side. In the example above, x maps to about
                // 146.4..853.6 and y to 0..500.
                _cmP.SetSinkExtents(Padx / 2, Pady / 2, (Double)visRect.Width - Padx / 2, (Double)visRect.Height - Pady / 2);

                // The drum is drawn first so the text, logo and lines from OutputSealData appear
                // on top of it.
                if (!OutputSeal(G)) { return false; }
                if (!OutputSealData(G)) { return false; }
                return true;
            }
            catch (fsexFlaresimException fE)
            {
                return false;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception creating drum report", E);
                return false;
            }
        }

        /// <summary>
        /// Prints the report on one page, fitting the layout page inside the printer margin
        /// rectangle in the same aspect-preserving way as DrawSealReport, offset by the margin's
        /// left and top.
        /// </summary>
        public Boolean PrintSealReport(PrintPageEventArgs EV, fswSealDrum TheObj, String LayoutFile)
        {
            try
            {
                if (!SetData(TheObj, LayoutFile)) { return false; }

                _cmP = new coordinateMapper();
                Double W = _pageX;
                Double H = _pageY;

                Double rw = W / H;

                Double ML = EV.MarginBounds.Left;
                Double MT = EV.MarginBounds.Top;
                Double MW = EV.MarginBounds.Width;
                Double MH = EV.MarginBounds.Height;

                // Example: margins at 100,100 with size 650 by 900 (0.722) and a 297 by 210 page
                // (1.414). The page is relatively wider, so Pady = 900 − 650 / 1.414 ≈ 440.3 and
                // Padx = 0.
                Double rM = MW / MH;

                Double Padx = 0;
                Double Pady = 0;
                if (rw < rM)
                {
                    Pady = 0;
                    Padx = (MW - MH * rw);
                }
                else
                {
                    Padx = 0;
                    Pady = MH - MW / rw;
                }

                _cmP.SetSourceExtents(0, H, W, 0);
                // Continuing the example: sink x spans 100..750 and sink y spans about
                // 320.2..779.8, centring the page vertically within the margins.
                _cmP.SetSinkExtents(ML + Padx / 2, MT + Pady / 2, ML + (MW - Padx / 2), MT + (MH - Pady / 2));

                Boolean ret = true;

                using (Graphics G = EV.Graphics)
                {
                    ret = OutputSeal(G);
                    // The data layer is drawn only when the drum drew successfully; either failure
                    // makes the method return false.
                    if (ret)
                    {
                        ret = OutputSealData(G);
                    }
                }
                return ret;
            }
            catch (fsexFlaresimException fE)
            {
                return false;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception creating drum report", E);
                return false;
            }
        }

        /// <summary>
        /// Chooses the output format from the file extension and renders at a size derived from the
        /// page size. The EndsWith checks are case-sensitive, so a name ending ".PNG" returns false
        /// and writes nothing.
        /// </summary>
        public Boolean SaveSealReport(String FileName, fswSealDrum TheObj, String LayoutFile)
        {
            try
            {
                if (!SetData(TheObj, LayoutFile)) { return false; }

                // Only a fresh mapper is made here; each Gen method sets its extents for its own
                // output resolution.
                _cmP = new coordinateMapper();

                if (FileName.EndsWith(".jpg") || FileName.EndsWith(".bmp") || FileName.EndsWith(".png"))
                {
                    return GenSealBmp(FileName);
                }
                else if (FileName.EndsWith(".emf"))
                {
                    return GenSealEmf(FileName);
                }
                else if (FileName.EndsWith(".pdf"))
                {
                    return GenSealPDF(FileName);
                }
                else
                {
                    return false;
                }
            }
            catch (fsexFlaresimException fE)
            {
                return false;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception saving drum report", E);
                return false;
            }
        }

        /// <summary>
        /// Draws the drum into the layout's plot area. The plot area corners are converted to
        /// device units with _cmP and become the sink extents of a separate mapper handed to
        /// drawSeal. Only sink extents are set on it here. Any exception gives false.
        /// </summary>
        private Boolean OutputSeal(Graphics G)
        {
            try
            {
                coordinateMapper CMPseal = new coordinateMapper();
                drawSeal DrumDraw = new drawSeal(_theSeal, CMPseal);
                DrumDraw.SealLayout = _layoutOpt;

                Double XMin = _plotArea.XMin;
                Double XMax = _plotArea.XMax;
                Double YMin = _plotArea.YMin;
                Double YMax = _plotArea.YMax;

                // YMin is passed as the first sink y and YMax as the second, matching the
                // page-to-device flip in _cmP.
                CMPseal.SetSinkExtents(_cmP.SinkX(XMin), _cmP.SinkY(YMin), _cmP.SinkX(XMax), _cmP.SinkY(YMax));

                DrumDraw.DrawSeal(G);

                return true;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception drawing seal drum", E);
                return false;
            }
        }


        /// <summary>
        /// Renders the report to a bitmap sized from the page at screen resolution and saves it in
        /// the format given by the extension. The Graphics is disposed in finally before saving,
        /// and nothing is saved if drawing failed.
        /// </summary>
        private Boolean GenSealBmp(String FileName)
        {
            Double W = _pageX;
            Double H = _pageY;
            // Pixel size treats page units as millimetres: 297 / 25.4 × 96 DPI ≈ 1122.5, truncated
            // by the cast to 1122 pixels.
            Int32 px = (int)(W / 25.4 * fswGraphics.GetScreenDPI());
            Int32 py = (int)(H / 25.4 * fswGraphics.GetScreenDPI());
            _cmP.SetSourceExtents(0, H, W, 0);
            // The sink is the whole bitmap with no padding, because the bitmap already has the
            // page's aspect ratio, apart from truncation.
            _cmP.SetSinkExtents(0, 0, px, py);

            Bitmap bm = new Bitmap(px, py);
            Graphics G = Graphics.FromImage(bm);
            Boolean ret = true;
            try
            {

                ret = OutputSeal(G);
                if (ret)
                {
                    ret = OutputSealData(G);
                }
            }
            catch
            {
                ret = false;
            }
            finally
            {
                G.Dispose();
            }
            if (ret)
            {
                // These extension checks mirror those in SaveSealReport, so one of the three
                // branches always matches when this method is reached from there.
                if (FileName.EndsWith(".jpg"))
                {
                    bm.Save(FileName, ImageFormat.Jpeg);
                }
                else if (FileName.EndsWith(".bmp"))
                {
                    bm.Save(FileName, ImageFormat.Bmp);
                }
                else if (FileName.EndsWith(".png"))
                {
                    bm.Save(FileName, ImageFormat.Png);
                }
            }
            return ret;
        }

        /// <summary>
        /// Records the report into an enhanced metafile the same size in pixels as the bitmap
        /// export, then copies the metafile to FileName through fswGraphics. The file is copied
        /// whether or not drawing succeeded; ret only reports success.
        /// </summary>
        private Boolean GenSealEmf(String FileName)
        {
            Double W = _pageX;
            Double H = _pageY;
            Int32 px = (int)(W / 25.4 * fswGraphics.GetScreenDPI());
            Int32 py = (int)(H / 25.4 * fswGraphics.GetScreenDPI());
            _cmP.SetSourceExtents(0, H, W, 0);
            _cmP.SetSinkExtents(0, 0, px, py);

            Metafile mf;
            using (MemoryStream MS = new MemoryStream())
            {
                // A Graphics for a zero window handle gives a screen reference device context,
                // which the Metafile constructor needs to fix the recording resolution; its HDC is
                // released right after the metafile is created.
                using (Graphics ReferenceGraphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    IntPtr ReferenceDC = ReferenceGraphics.GetHdc();
                    // The frame rectangle is given in pixels to match the mapper's sink extents;
                    // EmfPlusOnly records only GDI+ records.
                    mf = new Metafile(MS, ReferenceDC, new RectangleF(0, 0, (float)px, (float)py), MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
                    ReferenceGraphics.ReleaseHdc();
                }
            }
            Boolean ret = true;
            using (Graphics G = Graphics.FromImage(mf))
            {
                // High-quality smoothing, interpolation, pixel offset and compositing settings are
                // recorded into the metafile and apply when it is played back.
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                G.InterpolationMode = InterpolationMode.HighQualityBicubic;
                G.PixelOffsetMode = PixelOffsetMode.HighQuality;
                G.CompositingQuality = CompositingQuality.HighQuality;

                MetafileHeader header = mf.GetMetafileHeader();
                G.ScaleTransform(1.0F, 1.0F);
                G.PageUnit = GraphicsUnit.Pixel;

                // Clipping to the frame keeps any drawing outside the page from widening the
                // recorded bounds.
                G.SetClip(new RectangleF(0, 0, (float)px, (float)py));

                ret = OutputSeal(G);
                if (ret)
                {
                    ret = OutputSealData(G);
                }
            }
            // The handle is taken after the using block has disposed the recording Graphics, so
            // the metafile is complete; it is deleted after copying to free the GDI handle.
            IntPtr eh = mf.GetHenhmetafile();
            fswGraphics.CopyEnhMetaFile(eh, FileName);
            fswGraphics.DeleteEnhMetaFile(eh);

            return ret;
        }

        /// <summary>
        /// Builds a single-page PDF whose media box is the page size at the PDF resolution and
        /// draws into it through sealReportpdf. Any exception, including one from Save, yields
        /// false; the document is saved even when a drawing step returned false.
        /// </summary>
        private Boolean GenSealPDF(String FileName)
        {
            Boolean ret = true;
            try
            {
                Double W = _pageX;
                Double H = _pageY;
                Int32 px = (int)(W / 25.4 * fswGraphics.GetPDFDPI());
                Int32 py = (int)(H / 25.4 * fswGraphics.GetPDFDPI());
                _cmP.SetSourceExtents(0, H, W, 0);
                _cmP.SetSinkExtents(0, 0, px, py);

                WebSupergoo.ABCpdf13.Drawing.PDFDocument Doc = new WebSupergoo.ABCpdf13.Drawing.PDFDocument();

                WebSupergoo.ABCpdf13.Doc D = Doc.Doc;
                // MediaBox and Rect both become "0 0 px py", so the drawing rectangle covers the
                // whole page. Example: a 210 mm width at 72 DPI gives 210 / 25.4 × 72 ≈ 595 units.
                D.MediaBox.String = String.Format("0 0 {0:D} {1:D}", px, py);
                D.Rect.String = D.MediaBox.String;

                WebSupergoo.ABCpdf13.Drawing.Graphics G = Doc.AddPage().Graphics;

                // Created only after SetData and after _cmP's extents are set, because its
                // constructor captures the mapper and layout element from this instance.
                sealReportpdf drum = new sealReportpdf(this);
                ret = drum.OutputSeal(G);
                if (ret)
                {
                    ret = drum.OutputSealData(G);
                }
                Doc.Save(FileName);
            }
            catch
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Draws the non-drum layers in a fixed order (case data, text, units, logo, lines, then
        /// variable values) and stops at the first layer that reports failure. Later layers draw
        /// over earlier ones.
        /// </summary>
        private Boolean OutputSealData(Graphics G)
        {
            if (!reportBasics.OutputCaseData(G, _layoutEl, _cmP, _case)) { return false; }
            if (!reportBasics.OutputText(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasics.OutputUnits(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasics.OutputLogo(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasics.OutputLines(G, _layoutEl, _cmP)) { return false; }

            if (!OutputData(G)) { return false;  }
            return true;
        }

        /// <summary>
        /// Draws each Data element of the layout. X, Y, Font and Size are required; Style is
        /// optional and defaults to "Normal". The optional Var child names the value fetched
        /// through GetText. Elements with no Var, or whose value comes back empty, are skipped;
        /// this is how GetText hides values that do not apply. A missing required attribute, or a
        /// Size that is not an integer such as "8.5", throws and returns false, and later Data
        /// elements are not drawn.
        /// </summary>
        private Boolean OutputData(Graphics G)
        {
            try
            {
                IEnumerable<XElement> Elems = from d in _layoutEl.Elements("Data") select d;
                foreach (XElement Elem in Elems)
                {
                    String Text = "";
                    Double x = generics.ReadFileDbl(Elem.Attribute("X").Value);
                    Double y = generics.ReadFileDbl(Elem.Attribute("Y").Value);
                    String N = fswIsoPlotOptions.GetFontName(Elem.Attribute("Font").Value);
                    Int32 S = Convert.ToInt32(Elem.Attribute("Size").Value);

                    String T = "Normal";
                    XAttribute Att = Elem.Attribute("Style");
                    if (Att != null) { T = Att.Value; }

                    XElement El = Elem.Element("Var");
                    String VarId = "";
                    if (El != null)
                    {
                        VarId = El.Value;
                        Text = GetText(VarId);
                    }
                    if (Text != "")
                    {
                        Font F = new Font(N, S, generics.GetFontStyle(T));
                        Brush B = Brushes.Black;
                        StringFormat FMT = new StringFormat();
                        FMT.Alignment = StringAlignment.Near;
                        // Text starts at the anchor point horizontally and is centred on it
                        // vertically.
                        FMT.LineAlignment = StringAlignment.Center;
                        // Only Description is drawn into a box, so it can wrap; X2 and Y2 are
                        // read, and therefore required, for that variable alone.
                        if (VarId == "Description")
                        {
                            Double x2 = generics.ReadFileDbl(Elem.Attribute("X2").Value);
                            Double y2 = generics.ReadFileDbl(Elem.Attribute("Y2").Value);

                            // Width and height are differences in device space, so X2,Y2 must map
                            // to the right of and below X,Y to give a positive box.
                            RectangleF RF = new RectangleF(_cmP.SinkFX(x), _cmP.SinkFY(y), _cmP.SinkFX(x2) - _cmP.SinkFX(x), _cmP.SinkFY(y2) - _cmP.SinkFY(y));
                            G.DrawString(Text, F, B, RF, FMT);
                        }
                        else
                        {
                            G.DrawString(Text, F, B, _cmP.SinkFX(x), _cmP.SinkFY(y), FMT);
                        }
                    }
                }
                return true;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception processing graphic report variable data", E);
                return false;
            }
        }

        /// <summary>
        /// Maps a layout variable id to its display string. Numeric values use the "sigfig"
        /// interface format, and flags become "Yes"/"No". Values that do not apply to the drum's
        /// calculation type or vessel type return "", so OutputData leaves them off. Any
        /// unrecognised id also returns "". It is public because sealReportpdf uses it for the PDF
        /// data layer.
        /// </summary>
        public String GetText(String varid)
        {
            switch (varid)
            {
                case "GasDensity": return _theSeal.GasDensity.GetInterfaceValueFormat("sigfig");
                case "GasViscosity": return _theSeal.GasViscosity.GetInterfaceValueFormat("sigfig");
                case "SealLiquidDensity": return _theSeal.SealLiquidDensity.GetInterfaceValueFormat("sigfig");
                case "GasMassFlow": return _theSeal.GasMassFlow.GetInterfaceValueFormat("sigfig");
                case "GasVolumeFlow": return _theSeal.GasVolumeFlow.GetInterfaceValueFormat("sigfig");
                case "PropertyMethod": return _theSeal.PropertyMethod.Value;
                case "Temperature": return _theSeal.Temperature.GetInterfaceValueFormat("sigfig");
                case "Pressure": return _theSeal.Pressure.GetInterfaceValueFormat("sigfig");
                case "VapourFraction": return _theSeal.VapourFraction.GetInterfaceValueFormat("sigfig");
                // The flash method text depends on the property method. "User Specified" and
                // unknown methods give "". For REFPROP and Symmetry Fluids Engine, ThermoObject is
                // cast to the matching thermo type, and a null ThermoObject breaks out to the
                // empty result below. A ThermoObject of another type makes the cast throw, which
                // OutputData catches.
                case "FlashMethod":
                    {
                        switch (_theSeal.PropertyMethod.Value)
                        {
                            case "User Specified":
                                {
                                    return "";
                                }
                            case "REFPROP":
                                {
                                    if (_theSeal.ThermoObject != null)
                                    {
                                        Flaresim.FlaresimThermo.thermoRefprop rp = (Flaresim.FlaresimThermo.thermoRefprop)_theSeal.ThermoObject;
                                        return rp.FlashMethod.Value;
                                    }
                                    break;
                                }
                            case "Symmetry Fluids Engine":
                                {
                                    if (_theSeal.ThermoObject != null)
                                    {
                                        Flaresim.FlaresimThermo.thermoVMG sf = (Flaresim.FlaresimThermo.thermoVMG)_theSeal.ThermoObject;
                                        return sf.FlashMethod.Value;
                                    }
                                    break;
                                }
                            default:
                                {
                                    return "";
                                }
                        }
                        return "";
                    }
                case "CalculationType" : return _theSeal.CalculationType.Value;
                case "VesselType": return _theSeal.SealDrumType.Value;
                case "SettlingVelocityMethod" : return _theSeal.SettlingVelocityMethod.Value;
                case "EndType": return _theSeal.EndType.Value;
                // Sizing inputs such as delta-P sizes are blank in Rating mode; for example, a
                // Rating drum shows nothing for PositiveDeltaPSize.
                case "PositiveDeltaPSize" :
                    {
                        return _theSeal.CalculationType.Value == "Rating" ? "": _theSeal.PositiveDeltaPSize.GetInterfaceValueFormat("sigfig");
                    }
                case "NegativeDeltaPSize" :
                    {
                        return _theSeal.CalculationType.Value == "Rating" ? "" : _theSeal.NegativeDeltaPSize.GetInterfaceValueFormat("sigfig");
                    }
                case "DiplegHeightFromBase" :
                    {
                        return _theSeal.DiplegHeightFromBase.GetInterfaceValueFormat("sigfig") ;
                    }
                case "VapourDisengagementMultiplier":
                    {
                        // The disengagement multiplier is shown for every vessel type except
                        // "Horizontal".
                        return _theSeal.SealDrumType.Value == "Horizontal" ? "": _theSeal.VapourDisengagementMultipler.GetInterfaceValueFormat("sigfig");
                    }
                case "LDRatio":
                    {
                        // L/D ratio is shown only when both conditions hold: Sizing calculation
                        // and a Horizontal drum.
                        return _theSeal.CalculationType.Value == "Sizing" && _theSeal.SealDrumType.Value == "Horizontal" ? _theSeal.LDRatio.GetInterfaceValueFormat("sigfig") : "";
                    }
                case "DropletDiameter" :
                    {
                        return _theSeal.CalculationType.Value == "Sizing" && _theSeal.UseSettlingVelocity ?  _theSeal.DropletDiameter.GetInterfaceValueFormat("sigfig") : "";
                    }
                case "Length":
                    {
                        // Geometry inputs (Length, Diameter, DiplegHeight, SealDepth,
                        // LiquidHeight) are blank in Sizing mode, where the Calc values are shown
                        // instead.
                        return _theSeal.CalculationType.Value == "Sizing" ? "" : _theSeal.Length.GetInterfaceValueFormat("sigfig");
                    }
                case "Diameter":
                    {
                        return _theSeal.CalculationType.Value == "Sizing" ? "" : _theSeal.Diameter.GetInterfaceValueFormat("sigfig");
                    }
                case "DiplegHeight":
                    {
                        return _theSeal.CalculationType.Value == "Sizing" ? "" : _theSeal.DiplegHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "SealDepth":
                    {
                        return _theSeal.CalculationType.Value == "Sizing" ? "" : _theSeal.SealDepth.GetInterfaceValueFormat("sigfig");
                    }
                case "LiquidHeight":
                    {
                        return _theSeal.CalculationType.Value == "Sizing" ? "" : _theSeal.LiquidHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "HeaderUseNominal":
                    {
                        return _theSeal.InNozzleUseNominal.Value ? "Yes" : "No";
                    }
                case "HeaderSchedule":
                    {
                        return _theSeal.InNozzleSchedule.Value;
                    }
                case "HeaderCalculatedVelocity":
                    {
                        return _theSeal.InNozzleCalcVelocity.GetInterfaceValueFormat("sigfig");
                    }
                case "HeaderInternalDiameter":
                    {
                        return _theSeal.InNozzleIntDiameter.GetInterfaceValueFormat("sigfig");
                    }
                case "HeaderNominalDiameter":
                    {
                        return _theSeal.InNozzleNomDiameter.Value;
                    }
                case "HeaderWallThickness":
                    {
                        return _theSeal.InNozzleWallThickness.GetInterfaceValueFormat("sigfig");
                    }
                case "HeaderElbowRadiusRatio":
                    {
                        return _theSeal.InNozzleBendRatio.GetInterfaceValueFormat("sigfig");
                    }
                case "HeaderLocation":
                    {
                        return _theSeal.InNozzleLocation.GetInterfaceValueFormat("sigfig");
                    }
                case "ElbowVolumeMethod":
                    {
                        return _theSeal.ElbowVolumeMethod.Value;
                    }
                case "HeaderEntryLocation":
                    {
                        return _theSeal.HeaderEntry.Value;
                    }
                case "OutletNozzleUseNominal":
                    {
                        return _theSeal.OutNozzleUseNominal.Value ? "Yes" : "No";
                    }
                // Ids are matched literally, so a layout's Var must use this exact spelling to get
                // the outlet nozzle schedule.
                case "OutetNozzleSchedule":
                    {
                        return _theSeal.OutNozzleSchedule.Value;
                    }
                case "OutletNozzleCalculatedVelocity":
                    {
                        return _theSeal.OutNozzleCalcVelocity.GetInterfaceValueFormat("sigfig");
                    }
                case "OutletNozzleInternalDiameter":
                    {
                        return _theSeal.OutNozzleIntDiameter.GetInterfaceValueFormat("sigfig");
                    }
                case "OutletNozzleNominalDiameter" :
                    {
                        return _theSeal.OutNozzleNomDiameter.Value;
                    }
                case "CalcDiameter":
                    {
                        return _theSeal.CalcDiameter.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcTanTanLength":
                    {
                        return _theSeal.CalcLengthTanTan.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcLDRatio":
                    {
                        return _theSeal.CalcLDRatio.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcDiplegHeight" :
                    {
                        return _theSeal.CalcDiplegHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "SufficientCapacity":
                    {
                        return _theSeal.SufficientCapacity.Value;
                    }
                case "CalcSealDepth":
                    {
                        return _theSeal.CalcSealDepth.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcPositiveDeltaP":
                    {
                        return _theSeal.CalcPositiveDeltaP.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcNegativeDeltaP":
                    {
                        return _theSeal.CalcNegativeDeltaP.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcLiquidHeight":
                    {
                        return _theSeal.CalcLiquidHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcLiquidVolume":
                    {
                        return _theSeal.CalcLiquidVolume.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcDiplegLiquidHeight":
                    {
                        return _theSeal.CalcDiplegLiquidHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "MinXSectionArea":
                    {
                        return _theSeal.MinXSectionArea.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcXSectionArea":
                    {
                        return _theSeal.CalcXSectionArea.GetInterfaceValueFormat("sigfig");
                    }
                case "MinGasDisengagementHeight":
                    {
                        return _theSeal.MinGasDisengagementHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcGasDisengagementHeight":
                    {
                        return _theSeal.CalcGasDisengagementHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "CalcDropDiameter":
                    {
                        return _theSeal.CalcDropDiameter.GetInterfaceValueFormat("sigfig");
                    }
                case "GasMinFlowPath":
                    {
                        return _theSeal.GasMinFlowPath.GetInterfaceValueFormat("sigfig");
                    }
                case "GasActualFlowPath":
                    {
                        return _theSeal.GasActFlowPath.GetInterfaceValueFormat("sigfig");
                    }
                case "GasSuperficialVelocity" :
                    {
                        return _theSeal.GasSuperficialVelocity.GetInterfaceValueFormat("sigfig");
                    }
                case "DropletSettlingHeight" :
                    {
                        return _theSeal.DropletSettlingHeight.GetInterfaceValueFormat("sigfig");
                    }
                case "DropletSettlingVelocity" :
                    {
                        return _theSeal.DropletSettlingVelocity.GetInterfaceValueFormat("sigfig");
                    }
                case "DropletSettlingTime" :
                    {
                        return _theSeal.DropletSettlingTime.GetInterfaceValueFormat("sigfig");
                    }
                case "Description":
                    {
                        return _theSeal.Description;
                    }
                default:
                    {
                        return "";
                    }
            }
        }
    }

    /// <summary>
    /// Draws the same report through ABCpdf graphics for the PDF export, taking the drum, case,
    /// plot area, layout options, layout element and mapper from a prepared sealReport.
    /// </summary>
    public class sealReportpdf
    {
        private sealReport _dRep;
        private XElement _layoutEl;
        private coordinateMapper _cmP;

        /// <summary>
        /// Captures the report's CMP and LayoutEl at construction, so the report must already have
        /// run SetData and created its mapper; otherwise these fields are null or belong to an
        /// earlier render.
        /// </summary>
        public sealReportpdf(sealReport TheReport)
        {
            _dRep = TheReport;
            _cmP = _dRep.CMP;
            _layoutEl = _dRep.LayoutEl;
        }

        /// <summary>
        /// Renders the drum as an image into a memory stream and places that image over the plot
        /// area, rather than drawing the drum as vectors on the PDF graphics.
        /// </summary>
        public Boolean OutputSeal(WebSupergoo.ABCpdf13.Drawing.Graphics G)
        {
            try
            {
                fswSealDrum _theDrum = _dRep.TheSeal;
                coordinateMapper CMPDrum = new coordinateMapper();
                drawSeal DrumDraw = new drawSeal(_theDrum, CMPDrum);
                DrumDraw.SealLayout = _dRep.TheLayout;

                Double XMin = _dRep.PlotArea.XMin;
                Double XMax = _dRep.PlotArea.XMax;
                Double YMin = _dRep.PlotArea.YMin;
                Double YMax = _dRep.PlotArea.YMax;

                // The sink extents match the GDI path so drawSeal lays out the drum for the same
                // device-space rectangle the image is placed in.
                CMPDrum.SetSinkExtents(_cmP.SinkX(XMin), _cmP.SinkY(YMin), _cmP.SinkX(XMax), _cmP.SinkY(YMax));
                MemoryStream Ms = new MemoryStream();
                DrumDraw.DrawSealDrumImage(Ms);
                WebSupergoo.ABCpdf13.Drawing.Image Im = WebSupergoo.ABCpdf13.Drawing.Image.FromStream(Ms);
                Double w = _cmP.SinkFX(XMax) - _cmP.SinkFX(XMin);
                // Height is SinkFY(YMin) − SinkFY(YMax), positive because a larger layout y maps
                // to a smaller device y; the top-left corner is therefore at SinkFY(YMax).
                Double h = _cmP.SinkFY(YMin) - _cmP.SinkFY(YMax);

                G.DrawImage(Im, _cmP.SinkFX(XMin), _cmP.SinkFY(YMax), w, h);

                return true;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception drawing grid Drum", E);
                return false;
            }
        }

        /// <summary>
        /// Same layer order and stop-on-first-failure behaviour as sealReport.OutputSealData, using
        /// the PDF versions of the shared report helpers and the report's case.
        /// </summary>
        public Boolean OutputSealData(WebSupergoo.ABCpdf13.Drawing.Graphics G)
        {
            if (!reportBasicspdf.OutputCaseData(G, _layoutEl, _cmP, _dRep.Case)) { return false; }
            if (!reportBasicspdf.OutputText(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasicspdf.OutputUnits(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasicspdf.OutputLogo(G, _layoutEl, _cmP)) { return false; }
            if (!reportBasicspdf.OutputLines(G, _layoutEl, _cmP)) { return false; }
            if (!OutputData(G)) { return false; }

            return true;
        }

        /// <summary>
        /// PDF counterpart of sealReport.OutputData with the same attribute rules, skipping and
        /// Description box. It uses ABCpdf font, brush and string format types, and the values come
        /// from the report's GetText.
        /// </summary>
        private Boolean OutputData(WebSupergoo.ABCpdf13.Drawing.Graphics G)
        {
            try
            {
                IEnumerable<XElement> Elems = from d in _layoutEl.Elements("Data") select d;
                foreach (XElement Elem in Elems)
                {
                    String Text = "";
                    Double x = generics.ReadFileDbl(Elem.Attribute("X").Value);
                    Double y = generics.ReadFileDbl(Elem.Attribute("Y").Value);
                    String N = fswIsoPlotOptions.GetFontName(Elem.Attribute("Font").Value);
                    Int32 S = Convert.ToInt32(Elem.Attribute("Size").Value);

                    String T = "Normal";
                    XAttribute Att = Elem.Attribute("Style");
                    if (Att != null) { T = Att.Value; }

                    XElement El = Elem.Element("Var");
                    String VarId = "";
                    if (El != null)
                    {
                        VarId = El.Value;
                        Text = _dRep.GetText(VarId);
                    }
                    if (Text != "")
                    {
                        // The style name is turned into a System.Drawing FontStyle and then
                        // converted to ABCpdf's font style, so both outputs accept the same Style
                        // values.
                        WebSupergoo.ABCpdf13.Drawing.Font F = new WebSupergoo.ABCpdf13.Drawing.Font(N, (float)S, WebSupergoo.ABCpdf13.Drawing.FontInfoConvert.ToFontStyle(generics.GetFontStyle(T)));
                        WebSupergoo.ABCpdf13.Drawing.Brush B = new WebSupergoo.ABCpdf13.Drawing.SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.Black);
                        WebSupergoo.ABCpdf13.Drawing.StringFormat FMT = new WebSupergoo.ABCpdf13.Drawing.StringFormat();
                        FMT.Alignment = StringAlignment.Near;
                        FMT.LineAlignment = StringAlignment.Center;
                        if (VarId == "Description")
                        {
                            Double x2 = generics.ReadFileDbl(Elem.Attribute("X2").Value);
                            Double y2 = generics.ReadFileDbl(Elem.Attribute("Y2").Value);

                            // The same box rule as the GDI path applies: X2 and Y2 are needed only
                            // for Description and should lie right of and below X,Y in device
                            // space.
                            RectangleF RF = new RectangleF(_cmP.SinkFX(x), _cmP.SinkFY(y), _cmP.SinkFX(x2) - _cmP.SinkFX(x), _cmP.SinkFY(y2) - _cmP.SinkFY(y));
                            G.DrawString(Text, F, B, RF, FMT);
                        }
                        else
                        {
                            G.DrawString(Text, F, B, _cmP.SinkFX(x), _cmP.SinkFY(y), FMT);
                        }
                    }
                }
                return true;
            }
            catch (Exception E)
            {
                fsexFlaresimException fE = new fsexFlaresimException("Unexpected exception processing graphic report variable data", E);
                return false;
            }
        }

    }
}
