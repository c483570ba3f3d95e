/*
 * Displays the isopleth plot for one object and one isopleth type, and lets the user open
 * customise and zoom windows and pick a zoom region by dragging on the plot. SetInfo binds the
 * object and builds the plot and legend drawers, which are given their own coordinate mappers.
 * UpdatePlot refetches results, rebuilds the metre-to-pixel mapping through ResetScale, SetIsoMap
 * and SetLegMap, recalculates contours and invalidates the panel, whose Paint handler then draws
 * everything. While zoom mode is on, a left-button drag shows a dashed rectangle over a cached
 * image, and on release its corners, converted to metres and rounded to multiples of 5, are passed
 * to the zoom window. SetInfo must run before UpdatePlot, because the drawers, the contour and the
 * options are only assigned there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    public class viewIsopleth2 : UserControl
    {

        private isoplot2 _iPlot;
        private isolegend2 _iLegend;
        private fswObj _isoObj;
        private contour _contour;
        private fswIsoPlotOptions _opts;
        private fswIsoPlotOptions.isoContour[] _conSet;
        private dnumResultArray _results;
        private int _isoIndex;
        /// <summary>
        /// Maps case coordinates in metres to panel pixels; ResetScale sets it, and the isopleth
        /// and legend sink extents are derived from it.
        /// </summary>
        private coordinateMapper _plotMap;
        private coordinateMapper _isoMap;
        private coordinateMapper _legMap;
        private viewIsoCustomise2 _isoCustomise;
        private viewIsoZoom2 _isoZoom;
        private string _desc;
        /// <summary>
        /// True only after the contour update returns a non-negative code; it gates contour and
        /// legend drawing.
        /// </summary>
        private bool _contourOk;
        private Point _dragStart;
        private Point _dragEnd;
        private bool _dragging;
        private Pen _dragPen;
        private bool _inZoom;
        /// <summary>
        /// Image of the plot rendered at mouse-down, blitted under the drag rectangle on each
        /// repaint instead of redrawing the whole plot; set to null on mouse-up.
        /// </summary>
        private Bitmap _isoCache;
        /// <summary>
        /// Last drag rectangle in panel pixels, recomputed on each drag repaint and on release.
        /// </summary>
        private Rectangle _prevRect;
        /// <summary>
        /// Plot-area pixel bounds captured at mouse-down; GetDragWindowSize clamps the drag end to
        /// them.
        /// </summary>
        private int _zoomXmax;
        private int _zoomYmax;
        private int _zoomXmin;
        private int _zoomYmin;

        public viewIsopleth2()
        {
            InitializeComponent();
            _isoObj = null;
            // The isopleth and legend mappers are handed to the drawers in SetInfo, and their sink
            // extents are set later by SetIsoMap and SetLegMap.
            _plotMap = new coordinateMapper();
            _isoMap = new coordinateMapper();
            _legMap = new coordinateMapper();
            _inZoom = false;

            _dragging = false;
            _dragPen = new Pen(Brushes.Black, 0.5F);
            _dragPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;        // set here to avoid repetition during dragging
        }

        public void NewSize(int Width, int Height)
        {
            // gPanel is anchored on all sides inside the group box, so it resizes with it.
            grpIsopleth.Size = new System.Drawing.Size(Width, Height);            // handles scaling
        }

        public IIsopleth TheIso
        {
            get
            {
                // A null object gives null; an object that does not implement IIsopleth makes the
                // cast throw.
                return (IIsopleth)_isoObj;
            }
        }

        public fswObj TheObj
        {
            get
            {
                return _isoObj;
            }
        }

        public fswIsoPlotOptions.isoContour[] Contours
        {
            get
            {
                return _conSet;
            }
        }

        public string Description                                               // description, eg. Overpressure, Radiation etc.
        {
            get
            {
                return _desc;
            }
            set
            {
                _desc = value;
            }
        }
        public int IsoType
        {
            get
            {
                return _isoIndex;
            }
        }
        public void SetInfo(fswObj Obj, int IsoType)                            // called by fswObj.GetIsopleth(), after object has been constructed
        {
            _isoObj = Obj;
            // The cast throws if Obj does not implement IIsopleth, before any drawer is created.
            IIsopleth _io = (IIsopleth)Obj;
            _isoIndex = IsoType;
            _desc = _io.IsoTitle(_isoIndex);
            grpIsopleth.Text = _desc + " Isopleth";
            _contour = _io.GetIsoContour(_isoIndex);
            _results = _io.GetIsoValues(_isoIndex);                              // no need to unscale (may not need to unscale ever, results always in SI)
            _opts = _io.GetIsoOptions(_isoIndex);                                // fswImpactModel internal, so address copied
            // The isopleth mapper goes to the plot drawer and the legend mapper to the legend
            // drawer; their sink extents are not valid until UpdatePlot runs SetIsoMap and
            // SetLegMap.
            _iPlot = new isoplot2(_isoObj , _isoMap);
            _iPlot.Axis1 = _io.GetPlotAxis1(_isoIndex);
            _iPlot.Axis2 = _io.GetPlotAxis2(_isoIndex);
            _iPlot.PlotOptions = _io.GetIsoOptions(IsoType);
            _iPlot.PlotFlame = _io.GetPlotFlame(_isoIndex);
            _iLegend = new isolegend2(_isoObj, _legMap);
            _iLegend.PlotOptions = _io.GetIsoOptions(IsoType);
            // Until UpdatePlot succeeds, Paint draws only axes and fixed items.
            _contourOk = false;                                                  // isopleth contribution not calculated
        }

        public void ResetScale()
        {  // called when object or grpIsopleth resized, because plot size frozen at first user pick
            IIsopleth _io = (IIsopleth)_isoObj;
            // plotRatio is the axis-2 range over the axis-1 range; it only matters when it exceeds
            // 1.1.
            double plotRatio = _io.GetPlotAxis2(_isoIndex).Range / _io.GetPlotAxis1(_isoIndex).Range;
            double pxGroupRatio = (double)gPanel.Width / (double)gPanel.Height;
            double xSize = _isoObj.GetCase().CaseSummary.XSize;
            double ySize = _isoObj.GetCase().CaseSummary.YSize;
            double ratio = xSize / ySize;
            double plotHeight;      // Height of region which is not used by plot 
            double plotWidth;       // Width of region which is not used by plot
            // Example: a 349x269 panel gives pxGroupRatio about 1.297; a 200 m by 100 m case gives
            // ratio 2, so the width limits, plotWidth is 0 and plotHeight is 269 - 174.5 = 94.5,
            // leaving 47.25 px above and below the plot.
            if (ratio < pxGroupRatio)
            {
                // limit to height
                plotHeight = 0;
                plotWidth = gPanel.Width - gPanel.Height * ratio;
            }
            else
            {
                // limit to width
                plotWidth = 0;
                plotHeight = gPanel.Height - gPanel.Width / ratio;
            }
            if (plotRatio > 1.1)
            { // screen area is squished more than real life
                // This loop can only run in the height-limited case, because plotWidth stays 0
                // otherwise and the first test fails. Example: panel 349x269, ratio 0.5, plotRatio
                // 2: plotWidth starts at 214.5 and drops by 1 while plotHeight drops by 2,
                // stopping after 110 steps at 104.5, just under 0.3 x 349. plotHeight ends at
                // -220, so the sink extents reach past the top and bottom of the panel.
                while (plotWidth >= 0.3 * gPanel.Width && (gPanel.Width - plotWidth) / (plotRatio / 1.1) < gPanel.Height)
                {
                    plotWidth -= 1;      
                    plotHeight -= 1 / ratio;
                }
            }
            // source coordinates in metres, sink in pixels
            _plotMap.SetSourceExtents(0, ySize, xSize, 0);
            // The argument order pairs source (0, YSize) with the top-left sink corner and (XSize,
            // 0) with the bottom-right, so the y value grows upward on screen; the margin is split
            // evenly on both sides.
            _plotMap.SetSinkExtents(plotWidth / 2, plotHeight / 2, gPanel.Width - plotWidth / 2, gPanel.Height - plotHeight / 2);
            if (_iPlot != null)
            {
                // The drawers cache sink coordinates, so a new scale makes them recompute on the
                // next draw.
                _iPlot.AxesOK = false;                                 // need to recalculate sink coords for axes
            }
            if (_iLegend != null)
            {
                _iLegend.LegendOK = false;                             // need to recalculate sink coords for legend
            }
        }

        /// <summary>
        /// Converts the plot area from the options, in metres, to pixels through _plotMap, so it
        /// must run after ResetScale.
        /// </summary>
        private void SetIsoMap()
        {                                                         // only use for drawing isopleth lines:
            double xmin = _opts.PlotArea.XMin;
            double xmax = _opts.PlotArea.XMax;
            double ymin = _opts.PlotArea.YMin;
            double ymax = _opts.PlotArea.YMax;
            _isoMap.SetSinkExtents(_plotMap.SinkX(xmin), _plotMap.SinkY(ymin), _plotMap.SinkX(xmax), _plotMap.SinkY(ymax));
        }

        /// <summary>
        /// Same as SetIsoMap, but for the legend area.
        /// </summary>
        private void SetLegMap()
        {                                                         // only use for drawing legend:
            double xmin = _opts.LegendArea.XMin;
            double xmax = _opts.LegendArea.XMax;
            double ymin = _opts.LegendArea.YMin;
            double ymax = _opts.LegendArea.YMax;
            _legMap.SetSinkExtents(_plotMap.SinkX(xmin), _plotMap.SinkY(ymin), _plotMap.SinkX(xmax), _plotMap.SinkY(ymax));
        }

        public void UpdatePlot(string NewDesc)
        {
            _desc = NewDesc;
            UpdatePlot();
        }
        /// <summary>
        /// The order matters: results and units first, then scaling, then the title and unit
        /// strings, then the element maps, then contours. A contour failure throws an
        /// fsexFlaresimException, which the first catch swallows, leaving _contourOk false. Any
        /// other exception is wrapped and rethrown. In every case finally invalidates the panel, so
        /// it repaints with whatever is valid.
        /// </summary>
        public void UpdatePlot()
        {                                                                    //assume results are current (Object has been calculated)
            try
            {
                IIsopleth _io = (IIsopleth)_isoObj;
                _results = _io.GetIsoValues(_isoIndex);                         // Required to ensure isoplot areas are correct
                // Sets the results to the interface unit, so the unit symbols read below match the
                // displayed values.
                _results.SetInterfaceUnit();
                ResetScale();                                               // set any axes maps
                _iPlot.TitleString = _isoObj.Name;                          // must set before sink map (called within plot method)
                _iPlot.DescString = _desc + " Isopleth";                    // isoplot2 handles the formatting depending on _desc type (CO, OP, IT)
                _iPlot.OffsetString = _io.GridOffsetString;
                _iPlot.OffsetValue = _io.Offset.InterfaceValue;
                _iPlot.IsoUnitString = _results.CurrentUnit.Symbol;
                _iPlot.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;       // no significant overhead, since getting pointer not creating object        
                _iLegend.DescString = _desc;
                _iLegend.IsoUnitString = _results.CurrentUnit.Symbol;
                SetIsoMap();
                SetLegMap();                                                // set any plot element maps
                //finally paint contours:
                _contourOk = false;
                // we know that results are current
                if (!_results.IsEmpty)
                {
                    int code = 0;
                    code = _contour.UpdateAll();                      // contour will find results if not available
                    // -12 and -13 have their own messages; any other negative code is reported
                    // with its number.
                    if (code == -12) 
                    {
                        throw new fsexFlaresimException("Unable to calculate contours:\n" + "All results are lower than the minimum contour");
                    }
                    if (code == -13)
                    {
                        throw new fsexFlaresimException("Unable to calculate contours:\n" + "There is no contour lying between the minimum and maximum result");
                    }
                    if (code < 0)
                    {
                        throw new fsexFlaresimException(String.Format("Unable to calculate contours:\nError {0:G}",code));
                    }
                    if (code >= 0)
                    {                                                  // Assume still have _iAxis coordinate mappings
                        _conSet = _opts.Contour;                    // retrieves the array of _contourCount isoContours                        
                        _contourOk = true;
                    }
                }
            }
            catch (fsexFlaresimException) {// control to go on ...
            }
            catch (Exception E) 
            {
                throw new fsexFlaresimException("Unexpected error updating isopleth: ",E);
            }
            finally 
            {
                gPanel.Invalidate();
            }
        }

        /// <summary>
        /// The customise window is created once through the case and registered on the object;
        /// later clicks send the case's view to the back and activate the existing window.
        /// </summary>
        private void btnCustomise_Click(object sender, EventArgs e)
        {
            IIsopleth _io = (IIsopleth)_isoObj;
            if (_isoCustomise == null)
            {                                      // isoToolbox not exist
                fswCase _case = _isoObj.GetCase();
                _isoCustomise = _case.CreateIsoCustomise();
                _isoCustomise.SetIsopleth(this, _isoIndex);                   // updates values
                _io.IsoCustomise = _isoCustomise;
            }
            else
            {
                _isoObj.GetView().SendToBack();                                                    // view containing case
                _isoCustomise.Activate();
            }
        }

        public void DeleteIsoCustomise()                                                            // called when user closes a viewIsoCustomise2 form
        {
            IIsopleth _io = (IIsopleth)_isoObj;
            // The null check makes repeated calls no-ops.
            if (_isoCustomise != null)
            {                                     // perhaps repeated keypress
                _isoObj.GetCase().DeleteIsoCustomise(_isoCustomise);
                _isoCustomise = null;
                _io.IsoCustomise = null;
            }
        }

        /// <summary>
        /// Zoom mode is switched on by this click and stays on until DeleteIsoZoom, so drag-to-zoom
        /// only works while a zoom window exists.
        /// </summary>
        private void btnZoom_Click(object sender, EventArgs e)
        {
            IIsopleth _io = (IIsopleth)_isoObj;
            if (_isoZoom == null)
            {                                      // isoZoom not exist
                fswCase _case = _isoObj.GetCase();
                _isoZoom = _case.CreateIsoZoom();
                _isoZoom.SetIsopleth(this, _isoIndex);                        // updates values
                _io.IsoZoom = _isoZoom;
            }
            else
            {
                _isoObj.GetView().SendToBack();                                                    // as above
                _isoZoom.Activate();
            }
            _inZoom = true;
        }

        public void DeleteIsoZoom()                                                                // called when user closes a viewIsoZoom2 form
        {
            IIsopleth _io = (IIsopleth)_isoObj;
            if (_isoZoom != null)
            {                                       // perhaps repeated keypress
                _isoObj.GetCase().DeleteIsoZoom(_isoZoom);
                _isoZoom = null;
                _io.IsoZoom = null;
            }
            // Also ends any drag in progress, so the next mouse-up does nothing.
            _inZoom = false;
            _dragging = false;
        }

        public void Export()
        {
            try
            {
                // If _results is null, the test throws a NullReferenceException, which the last
                // catch rethrows as an fsexFlaresimException. The fsexFlaresimException raised
                // here is swallowed by the first catch, so a failed check just returns with no
                // file written.
                if (_isoObj == null || _results.IsEmpty || !_contour.ResultsOk)
                {
                    throw new fsexFlaresimException("Unable to export plot, check results");
                }
                SaveFileDialog saveIso = new SaveFileDialog();           //create an instance of the save file dialog
                saveIso.Title = "Save " + _desc + " isopleth";
                saveIso.InitialDirectory = fswFlaresim.UserFolderPath;
                saveIso.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Windows Bitmap (*.bmp)|*.bmp|Enhanced Metafile (*.emf)|*.emf|PDF File (*.pdf)|*.pdf|Autocad DXF File (*.dxf)|*.dxf|Autocad DWG File (*.dwg)|*.dwg";
                saveIso.OverwritePrompt = true;                          //prompt to overwrite if file exists
                if (saveIso.ShowDialog() == DialogResult.OK)
                {
                    string strFileName = saveIso.FileName;               //Get file path and note that the specified file extension is ignored
                    IIsopleth theIso = (IIsopleth)_isoObj;               //Get the isopleth object
                    if (theIso != null)
                    {
                        // Only the chosen path is passed on; the filter index is not read here.
                        theIso.ExportIsoFile(_isoIndex, false, strFileName);
                    }
                }
            }
            catch (fsexFlaresimException)
            { // no action; exit 
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unknown exception : ", e);
            }
        }

        /// <summary>
        /// While dragging, only the cached bitmap and the dashed rectangle are drawn. Otherwise the
        /// axes, contours (filled if the option is set), legend with in-plot receptor points, and
        /// fixed items are drawn in that order. Every exception is swallowed, so a failing draw
        /// leaves a partial image.
        /// </summary>
        private void gPanel_Paint(System.Object sender, PaintEventArgs e)
        {
            if (_isoObj == null)
            {
                base.OnPaint(e);
                return;
            }
            Graphics gp = e.Graphics;
            // If _contourOk is false, this list stays empty and unused.
            List<fswRPoint> recs = new List<fswRPoint>();                  // Initialised only to allow compiler to stop complaining as not used if _ContourOk fails
            try
            {
                if (_dragging)
                {
                    gp.DrawImageUnscaled(_isoCache, 0, 0);
                    _prevRect = GetDragWindowSize().GetRectangle();
                    gp.DrawRectangle(_dragPen, _prevRect.Left, _prevRect.Top, _prevRect.Width, _prevRect.Height);
                    return;
                }
                else
                {
                    _iPlot.UpdateAxes(gp);
                    if (_contourOk)
                    {
                        _iPlot.PlotContours(gp, _contour, _conSet);               // uses saved/current extents to automatically draw axial region around plot
                        if (_iPlot.PlotOptions.FillContours)
                        {
                            _iPlot.FillContours(gp, _contour, _conSet);
                        }
                        recs = _iPlot.ReceptorPointsInPlot();
                        _iLegend.DrawLegend(gp, _contour, _conSet, recs);           // draws legend and uses plot items extents to draw axial region around box
                    }
                    // but want this always drawn (to signal maybe results not OK)
                    _iPlot.PlotFixedItems(gp);                                   // at end as plots over anything else
                }
            }
            catch
            { // ignore flaresimExceptions and generic errors
            }
        }

        private void gPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // The cached image draws fixed items before the contours and never fills them, so
            // during a drag it can look different from the normal paint.
            if (_inZoom && e.Button == MouseButtons.Left)
            {
                try
                {
                    _isoCache = new Bitmap(gPanel.Width,gPanel.Height,System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                    Graphics graph = Graphics.FromImage(_isoCache);
                    _iPlot.UpdateAxes(graph);
                    _iPlot.PlotFixedItems(graph);
                    if (_contourOk)
                    {
                        _iPlot.PlotContours(graph, _contour, _conSet);               // uses saved/current extents to automatically draw axial region around plot
                        List<fswRPoint> recs = _iPlot.ReceptorPointsInPlot();
                        _iLegend.DrawLegend(graph, _contour, _conSet, recs);           // draws legend and uses plot items extents to draw axial region around box
                    }
                    graph.Dispose();
                    _dragStart = new Point(e.X, e.Y);
                    // The plot-area bounds are truncated to whole pixels before they clamp the
                    // drag.
                    _zoomXmax = (int)_iPlot.PAMaxX;
                    _zoomYmax = (int)_iPlot.PAMaxY;
                    _zoomXmin = (int)_iPlot.PAMinX;
                    _zoomYmin = (int)_iPlot.PAMinY;
                    // Capturing the mouse keeps MouseMove and MouseUp coming to the panel when the
                    // pointer leaves it.
                    gPanel.Capture = true;
                    _prevRect = new Rectangle(_dragStart, new Size(0, 0));
                    _dragging = true;
                    // If the form does not implement IDoubleBuffer, the cast throws. The empty
                    // catch then swallows it, and with _dragging already true the drag still goes
                    // ahead without double buffering. A null form skips the call.
                    IDoubleBuffer _form = (IDoubleBuffer)this.FindForm();
                    if (_form != null)
                    {
                        _form.EnableMyDoubleBuffer();
                    }
                }
                catch
                {
                }
            }
        }

        private void gPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                _dragEnd = new Point(e.X, e.Y);
                // Repaints only when the end point differs from the start.
                if (_dragStart != _dragEnd)
                {
                    gPanel.Invalidate();
                }
            }
        }

        private void gPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                IDoubleBuffer _form = (IDoubleBuffer)this.FindForm();
                if (_form != null)
                {
                    _form.DisableMyDoubleBuffer();
                }
                gPanel.Capture = false;
                _dragEnd = new Point(e.X, e.Y);
                _dragging = false;
                // GetDragWindowSize also clamps _dragEnd to the plot area.
                _prevRect = GetDragWindowSize().GetRectangle();     // same as in Paint
                // Pixel edges are mapped to metres and rounded to a multiple of 5. Example: 123.4
                // / 5 = 24.68, rounded to 25, gives 125. Math.Round rounds halves to even, so 12.5
                // gives 2.5, which rounds to 2, giving 10.
                double array1Min = 5*System.Math.Round(_isoMap.SourceX(_prevRect.Left)/5,0);
                double array1Max = 5*System.Math.Round(_isoMap.SourceX(_prevRect.Right)/5,0);
                // Screen y grows downward, so the bottom edge gives the lower value and the top
                // edge the higher one.
                double array2Min = 5*System.Math.Round(_isoMap.SourceY(_prevRect.Bottom)/5,0);
                double array2Max = 5*System.Math.Round(_isoMap.SourceY(_prevRect.Top)/5,0);
                // The vertical range goes to the zoom window's Axis1 and the horizontal range to
                // Axis2. _isoZoom is non-null here because _dragging can only start while _inZoom
                // is set.
                _isoZoom.Axis1.MinValue.InterfaceValue = array2Min;
                _isoZoom.Axis1.MaxValue.InterfaceValue = array2Max;
                _isoZoom.Axis2.MinValue.InterfaceValue = array1Min;
                _isoZoom.Axis2.MaxValue.InterfaceValue = array1Max;
                _isoZoom.UpdateData();
                _isoCache = null;
                gPanel.Invalidate();
            }
        }

        /// <summary>
        /// Top-left corner and size of the drag rectangle in panel pixels.
        /// </summary>
        struct DragWindowInfo
        {
            public Size WindowSize;
            public Point TopLeft;

            public DragWindowInfo(Size size, Point topLeft)
            {
                WindowSize = size;
                TopLeft = topLeft;
            }

            public Rectangle GetRectangle()
            {
                return new Rectangle(TopLeft, WindowSize);
            }
        }

        /// <summary>
        /// Turns the start and end points into a top-left corner with a non-negative size, whatever
        /// the drag direction. The end point is clamped, and _dragEnd itself is changed, but only
        /// on the side it moves toward. Example: start (100,50), end (400,20), with _zoomXmax 330
        /// and _zoomYmin 30, takes the right-and-up branch: the end becomes (330,30) and the result
        /// is corner (100,30), size 230x20.
        /// </summary>
        private DragWindowInfo GetDragWindowSize()
        {
            Point corner1 = new Point(0, 0);
            Point corner2 = new Point(0, 0);
            // drag line [start,end] will be top-left to bottom-right
            if (_dragStart.X < _dragEnd.X)
            {                       // to the right
                // Equal y values fall to the "up" branch and give a height of 0.
                if (_dragStart.Y < _dragEnd.Y)
                {                  // down
                    corner1 = _dragStart;
                    _dragEnd.X = _dragEnd.X > _zoomXmax ? _zoomXmax : _dragEnd.X;
                    _dragEnd.Y = _dragEnd.Y > _zoomYmax ? _zoomYmax : _dragEnd.Y;
                    corner2 = _dragEnd;
                }
                else
                {                              // up
                    _dragEnd.X = _dragEnd.X > _zoomXmax ? _zoomXmax : _dragEnd.X;
                    _dragEnd.Y = _dragEnd.Y < _zoomYmin ? _zoomYmin : _dragEnd.Y;
                    corner1 = new Point(_dragStart.X, _dragEnd.Y);
                    corner2 = new Point(_dragEnd.X, _dragStart.Y);
                }
            }
            else if (_dragEnd.X < _dragStart.X)
            {                  // to the left
                if (_dragStart.Y < _dragEnd.Y)
                {                  // down
                    _dragEnd.X = _dragEnd.X < _zoomXmin ? _zoomXmin : _dragEnd.X;
                    _dragEnd.Y = _dragEnd.Y > _zoomYmax ? _zoomYmax : _dragEnd.Y;
                    corner1 = new Point(_dragEnd.X, _dragStart.Y);
                    corner2 = new Point(_dragStart.X, _dragEnd.Y);
                }
                else
                {                              // up
                    _dragEnd.X = _dragEnd.X < _zoomXmin ? _zoomXmin : _dragEnd.X;
                    _dragEnd.Y = _dragEnd.Y < _zoomYmin ? _zoomYmin : _dragEnd.Y;
                    corner1 = _dragEnd;
                    corner2 = _dragStart;
                }
            }
            int width = corner2.X - corner1.X;
            int height = corner2.Y - corner1.Y;
            return new DragWindowInfo(new Size(width, height), corner1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stays null unless the designer adds non-visual components; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the group box holding the two buttons and the drawing panel, and wires the click,
        /// paint and mouse handlers that drive this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnZoom = new System.Windows.Forms.Button();
            this.grpIsopleth = new System.Windows.Forms.GroupBox();
            this.gPanel = new System.Windows.Forms.Panel();
            this.btnCustomise = new System.Windows.Forms.Button();
            this.grpIsopleth.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnZoom
            // 
            this.btnZoom.Location = new System.Drawing.Point(3, 16);
            this.btnZoom.Name = "btnZoom";
            this.btnZoom.Size = new System.Drawing.Size(118, 22);
            this.btnZoom.TabIndex = 2;
            this.btnZoom.Text = "Zoom";
            this.btnZoom.UseVisualStyleBackColor = true;
            this.btnZoom.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // grpIsopleth
            // 
            this.grpIsopleth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpIsopleth.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpIsopleth.Controls.Add(this.gPanel);
            this.grpIsopleth.Controls.Add(this.btnZoom);
            this.grpIsopleth.Controls.Add(this.btnCustomise);
            this.grpIsopleth.Location = new System.Drawing.Point(0, 0);
            this.grpIsopleth.Name = "grpIsopleth";
            this.grpIsopleth.Size = new System.Drawing.Size(361, 325);
            this.grpIsopleth.TabIndex = 6;
            this.grpIsopleth.TabStop = false;
            this.grpIsopleth.Text = "Isopleth";
            // 
            // gPanel
            // 
            this.gPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gPanel.BackColor = System.Drawing.SystemColors.Window;
            this.gPanel.Location = new System.Drawing.Point(5, 46);
            this.gPanel.Name = "gPanel";
            this.gPanel.Size = new System.Drawing.Size(349, 269);
            this.gPanel.TabIndex = 3;
            this.gPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.gPanel_Paint);
            this.gPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gPanel_MouseDown);
            this.gPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gPanel_MouseMove);
            this.gPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gPanel_MouseUp);
            // 
            // btnCustomise
            // 
            this.btnCustomise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomise.Location = new System.Drawing.Point(237, 16);
            this.btnCustomise.Name = "btnCustomise";
            this.btnCustomise.Size = new System.Drawing.Size(118, 22);
            this.btnCustomise.TabIndex = 1;
            this.btnCustomise.Text = "Customise";
            this.btnCustomise.UseVisualStyleBackColor = true;
            this.btnCustomise.Click += new System.EventHandler(this.btnCustomise_Click);
            // 
            // viewIsopleth2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpIsopleth);
            this.Name = "viewIsopleth2";
            this.Size = new System.Drawing.Size(361, 325);
            this.grpIsopleth.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnZoom;
        private System.Windows.Forms.GroupBox grpIsopleth;
        /// <summary>
        /// Drawing surface; its size feeds ResetScale, and its pixel coordinates are those used by
        /// the drag.
        /// </summary>
        private System.Windows.Forms.Panel gPanel;
        private System.Windows.Forms.Button btnCustomise;
    }
}
