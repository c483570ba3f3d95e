/*
 * Renders an isopleth plot, a receptor's polar plot or a placeholder error graphic to a file, and
 * the file name's extension picks raster image, EMF, PDF or DXF output. A caller first passes an
 * object and an isopleth index to SetInfo, which caches that isopleth's title, contour, results
 * and options. GenPlot then dispatches to one generator per format. Each isopleth generator builds
 * a plot and a legend renderer, sizes a page in millimetres, and ties the plot and legend mappers
 * to a page mapper so that rectangles given relative to the page land in output units. It then
 * refreshes the contours and draws fixed items, contours and the legend. The polar and error
 * generators are static and need no setup, and gReportItem carries the choices for one graphic
 * report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Flaresim.FlaresimImage
{
	/// <summary>
	/// SetInfo overwrites the cached isopleth data on each call, while the three mappers persist
	/// between calls and the generators reset their extents before use.
	/// </summary>
	public class fswPlotGen
	{
		/// <summary>
		/// Null until SetInfo runs, and every isopleth generator returns false at once while it is
		/// null.
		/// </summary>
		private fswObj _isoObj;
		private contour _contour;
		private fswIsoPlotOptions _opts;
		/// <summary>
		/// Assigned only when contouring succeeds, so it is read only under _contourOk.
		/// </summary>
		private fswIsoPlotOptions.isoContour[] _conSet;
		private dnumResultArray _results;
		/// <summary>
		/// Picks which isopleth of the object every IIsopleth lookup below refers to.
		/// </summary>
		private int _isoIndex;

		/// <summary>
		/// Converts page coordinates (millimetres in the raster and PDF paths) to output units;
		/// _isoMap and _legMap take their sink rectangles from it, so it must be set before
		/// SetIsoMap or SetLegMap runs.
		/// </summary>
		private coordinateMapper _plotMap;
		private coordinateMapper _isoMap;
		private coordinateMapper _legMap;

		private string _desc;
		/// <summary>
		/// Gates contour drawing and the legend; SetInfo clears it and every generator recomputes
		/// it before drawing.
		/// </summary>
		private bool _contourOk;

		/// <summary>
		/// When true, the object's own Axis1/Axis2 are used instead of the per-isopleth plot axes.
		/// </summary>
		private bool _useGridAxis;

		/// <summary>
		/// The mappers are created here so SetIsoMap and SetLegMap always have objects to call
		/// into; no isopleth is attached until SetInfo.
		/// </summary>
		public fswPlotGen()
		{
			_isoObj = null;

			_plotMap = new coordinateMapper();
			_isoMap = new coordinateMapper();
			_legMap = new coordinateMapper();
		}

		/// <summary>
		/// Obj must implement IIsopleth, because it is cast directly and the cast throws otherwise.
		/// Clearing _contourOk stops the contour state left by an earlier object from carrying into
		/// the next plot.
		/// </summary>
		public void SetInfo(fswObj Obj, int IsoType, bool UseGridAxis)
		{
			_isoObj = Obj;
			IIsopleth iso = (IIsopleth)Obj;

			_isoIndex = IsoType;
			_desc = iso.IsoTitle(_isoIndex);
			_contour = iso.GetIsoContour(_isoIndex);
			_results = iso.GetIsoValues(_isoIndex);
			_opts = iso.GetIsoOptions(_isoIndex);

			_useGridAxis = UseGridAxis;

			_contourOk = false;
		}

		public bool GenPlot(string FileName)
		{
			// Dispatch is a case-sensitive suffix test, so a name ending in ".JPG", or in any
			// extension not listed, matches no branch and returns false without writing a file.
			if (FileName.EndsWith(".jpg") || FileName.EndsWith(".bmp") || FileName.EndsWith(".png"))
				return GenBmp(FileName);
			else if (FileName.EndsWith(".emf"))
				return GenEmf(FileName);
			else if (FileName.EndsWith(".pdf"))
				return GenPDF(FileName);
			else if (FileName.EndsWith(".dxf") || FileName.EndsWith(".dwg"))
				return GenDxf(FileName);

			// We should never get here...
			return false;
		}

		/// <summary>
		/// Pushes the options' plot-area corners through _plotMap and makes the results the iso
		/// map's sink. For example, with a page 254 mm wide mapped to 960 pixels, a plot area from
		/// x 25.4 to 228.6 becomes sink x 96 to 864.
		/// </summary>
		private void SetIsoMap()
		{
			double minx = _opts.PlotArea.XMin;
			double maxx = _opts.PlotArea.XMax;
			double miny = _opts.PlotArea.YMin;
			double maxy = _opts.PlotArea.YMax;

			_isoMap.SetSinkExtents(_plotMap.SinkX(minx), _plotMap.SinkY(miny), 
				_plotMap.SinkX(maxx), _plotMap.SinkY(maxy));
		}

		/// <summary>
		/// Does the same conversion for the legend rectangle. In GenDxf it runs only after _plotMap
		/// has been given extents in drawing units.
		/// </summary>
		private void SetLegMap()
		{
			double minx = _opts.LegendArea.XMin;
			double maxx = _opts.LegendArea.XMax;
			double miny = _opts.LegendArea.YMin;
			double maxy = _opts.LegendArea.YMax;

			_legMap.SetSinkExtents(_plotMap.SinkX(minx), _plotMap.SinkY(miny), 
				_plotMap.SinkX(maxx), _plotMap.SinkY(maxy));
		}

		/// <summary>
		/// Raster path. Unlike the other formats, it takes the page size from the case summary
		/// rather than the preferences, and it saves one bitmap as JPEG, BMP or PNG.
		/// </summary>
		private bool GenBmp(string FileName)
		{
			bool ok = true;
			if (_isoObj == null) return false;

			IIsopleth iso = (IIsopleth)_isoObj; 

			// Set the plotting coordinates...
			isoplot2 plot = new isoplot2(_isoObj, _isoMap);
			if (_useGridAxis)
			{
				plot.Axis1 = iso.Axis1;
				plot.Axis2 = iso.Axis2;
			}
			else
			{
				plot.Axis1 = iso.GetPlotAxis1(_isoIndex);
				plot.Axis2 = iso.GetPlotAxis2(_isoIndex);
			}
			plot.PlotOptions = iso.GetIsoOptions(_isoIndex);

			isolegend2 legend = new isolegend2(_isoObj, _legMap);
			legend.PlotOptions = iso.GetIsoOptions(_isoIndex);
			
			double sourceXsize = _isoObj.GetCase().CaseSummary.XSize;
			double sourceYsize = _isoObj.GetCase().CaseSummary.YSize;
			// Millimetres become pixels at screen resolution: 254 mm at 96 DPI is 10 inches, which
			// gives 960 pixels.
			int xsize = (int)((sourceXsize/25.4)*fswGraphics.GetScreenDPI());
			int ysize = (int)((sourceYsize/25.4)*fswGraphics.GetScreenDPI());

			// The source y extent is listed from sourceYsize down to 0 against a sink from 0 to
			// ysize, which pairs page y = sourceYsize with the bitmap's top row.
			_plotMap.SetSourceExtents(0.0, sourceYsize, sourceXsize, 0.0);
			_plotMap.SetSinkExtents(0.0, 0.0, xsize, ysize);

			// The results are switched to the interface unit before CurrentUnit.Symbol is read for
			// the plot and legend labels.
			_results.SetInterfaceUnit();

			plot.TitleString = _isoObj.Name;
			plot.DescString = _desc + " Isopleth";
			plot.OffsetString = iso.GridOffsetString;
			plot.OffsetValue = iso.Offset.InterfaceValue;
			plot.IsoUnitString = _results.CurrentUnit.Symbol;
			plot.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			plot.PlotFlame = iso.GetPlotFlame(_isoIndex);

			legend.DescString = _desc;
			legend.IsoUnitString = _results.CurrentUnit.Symbol;

			// Both sub-maps are derived from the _plotMap extents set just above, so calling them
			// any earlier would map through stale extents.
			SetIsoMap();
			SetLegMap();

			_contourOk = false;
			// Contouring is skipped for empty results and counts as failed when UpdateAll returns
			// a negative value. In either case axes and fixed items are still drawn, but no
			// contours or legend.
			if (!_results.IsEmpty)
				if (_contour.UpdateAll() >= 0)
				{
					_conSet = _opts.Contour;
					_contourOk = true;
				}

			// Must do this *after* contouring has been updated on the old grid...
			plot.UpdateScaling();

			// Draw a bitmap...
			List<fswRPoint> points = new List<fswRPoint>();
			points = plot.ReceptorPointsInPlot();
			// The legend column count comes from the receptor points inside the plot. Several
			// columns force the bitmap to at least 610 pixels wide, and one column raises any
			// width under 500 to 550. Only the bitmap grows: _plotMap keeps the width set earlier.
			int numLegCol = legend.GetLegendColumnNumber(points);
			if (numLegCol > 1 && xsize < 610) xsize = 610;
			if (numLegCol == 1 && xsize < 500) xsize = 550;
			Bitmap plotBitmap = new Bitmap(xsize, ysize);
			// The same encoder parameters are passed with every format saved below.
			EncoderParameter enc1 = new EncoderParameter(Encoder.Quality, 100L);
			EncoderParameters encoders = new EncoderParameters(1);
			encoders.Param[0] = enc1;

			Graphics G = Graphics.FromImage(plotBitmap);

			try
			{
				// Plot stuff...

				plot.DrawAxes(G);
				plot.PlotFixedItems(G);

				// Contours are stroked before any fill, and the legend gets the same contour set
				// and receptor list so its entries match the plot.
				if (_contourOk)
				{
					plot.PlotContours(G, _contour, _conSet);
					if (plot.PlotOptions.FillContours)
						plot.FillContours(G, _contour, _conSet);
					legend.DrawLegend(G, _contour, _conSet, points);
				}
			}
			catch
			{
				// A drawing failure is recorded, but the bitmap is still saved below, so a partly
				// drawn image can be written while the method returns false.
				ok = false;
			}
			finally
			{
				G.Dispose();
			}

			// Save the plot... (the file is opened here, not by GDI+, so its name is read as the
			// program's other file names are)
			using (FileStream fs = File.Create(FileName))
			if (FileName.EndsWith(".jpg"))
				plotBitmap.Save(fs, GetEncoderInfo("image/jpeg"), encoders);
			else if (FileName.EndsWith(".bmp"))
				plotBitmap.Save(fs, GetEncoderInfo("image/bmp"), encoders);
			else if (FileName.EndsWith(".png"))
				plotBitmap.Save(fs, GetEncoderInfo("image/png"), encoders);
			plotBitmap.Dispose();

			return ok;
		}

		/// <summary>
		/// Vector path. It follows GenBmp's steps but sizes the page from the preferences and
		/// records the drawing into an EMF+ metafile.
		/// </summary>
		private bool GenEmf(string FileName)
		{
			bool ok = true;
			if (_isoObj == null) return false;

			IIsopleth iso = (IIsopleth)_isoObj; 

			// Set the plotting coordinates...
			isoplot2 plot = new isoplot2(_isoObj, _isoMap);
			if (_useGridAxis)
			{
				plot.Axis1 = iso.Axis1;
				plot.Axis2 = iso.Axis2;
			}
			else
			{
				plot.Axis1 = iso.GetPlotAxis1(_isoIndex);
				plot.Axis2 = iso.GetPlotAxis2(_isoIndex);
			}
			plot.PlotOptions = iso.GetIsoOptions(_isoIndex);

			isolegend2 legend = new isolegend2(_isoObj, _legMap);
			legend.PlotOptions = iso.GetIsoOptions(_isoIndex);
			
			double sourceXsize = fswFlaresim.Preferences.PlotXSize;
			double sourceYsize = fswFlaresim.Preferences.PlotYSize;
			int xsize = (int)((sourceXsize/25.4)*fswGraphics.GetScreenDPI());
			int ysize = (int)((sourceYsize/25.4)*fswGraphics.GetScreenDPI());

			_plotMap.SetSourceExtents(0.0, sourceYsize, sourceXsize, 0.0);
			_plotMap.SetSinkExtents(0.0, 0.0, xsize, ysize);

			_results.SetInterfaceUnit();

			plot.TitleString = _isoObj.Name;
			plot.DescString = _desc + " Isopleth";
			plot.OffsetString = iso.GridOffsetString;
			plot.OffsetValue = iso.Offset.InterfaceValue;
			plot.IsoUnitString = _results.CurrentUnit.Symbol;
			plot.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			plot.PlotFlame = iso.GetPlotFlame(_isoIndex);

			legend.DescString = _desc;
			legend.IsoUnitString = _results.CurrentUnit.Symbol;

			SetIsoMap();
			SetLegMap();

			_contourOk = false;
			if (!_results.IsEmpty)
				if (_contour.UpdateAll() >= 0)
				{
					_conSet = _opts.Contour;
					_contourOk = true;
				}

			// Must do this *after* contouring has been updated on the old grid...
			plot.UpdateScaling();

			List<fswRPoint> points = new List<fswRPoint>();
			points = plot.ReceptorPointsInPlot();
			int numLegCol = legend.GetLegendColumnNumber(points);
			if (numLegCol > 1 && xsize < 610) xsize = 610;
			if (numLegCol == 1 && xsize < 500) xsize = 550;
			// Now, draw an EMF graphic...
			Metafile metafile;
			// The metafile needs a reference device context. The desktop's context is borrowed
			// through a Graphics made from a null window handle and released once the metafile
			// exists.
			using (MemoryStream stream = new MemoryStream())
			{
				using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
				{
					IntPtr hdc = g.GetHdc();
					metafile = new Metafile(stream, hdc,
						new RectangleF(0, 0, xsize, ysize),
						MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
					g.ReleaseHdc();
				}
			}

			// A pixel page unit and an identity scale make one drawing unit equal one frame pixel,
			// and the clip keeps drawing inside the xsize by ysize frame.
			using (Graphics G = Graphics.FromImage(metafile))
			{
				// Making this higher gives a really fine quality EMF but it takes forever
				// to save in some case (especially for IDL and other high-resolution cases).
				G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				G.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				// This makes it smoother....
				G.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				G.ScaleTransform(1.0f, 1.0f);
				G.PageUnit = GraphicsUnit.Pixel;
				G.SetClip(new System.Drawing.RectangleF(0, 0, xsize, ysize));
				//
				// Plot stuff...
				//
				plot.DrawAxes(G);
				plot.PlotFixedItems(G);

				if (_contourOk)
				{
					plot.PlotContours(G, _contour, _conSet);
					if (plot.PlotOptions.FillContours)
						plot.FillContours(G, _contour, _conSet);
					legend.DrawLegend(G, _contour, _conSet, points);
				}
			}

			// The enhanced-metafile handle lets fswGraphics copy the drawing to FileName. The
			// handle is then deleted and the metafile disposed, so neither may be used afterwards.
			IntPtr hEnhMetaFile = metafile.GetHenhmetafile();

			fswGraphics.CopyEnhMetaFile(hEnhMetaFile, FileName);
			fswGraphics.DeleteEnhMetaFile(hEnhMetaFile);
			metafile.Dispose();

			// ok is never set false here: there is no catch, so a drawing or copy exception
			// reaches the caller instead.
			return ok;
		}

		/// <summary>
		/// PDF path. The page is sized from the preferences at the PDF resolution, and fonts are
		/// one point smaller while the page is drawn. Contours go down both as an image and as
		/// vector lines before the fixed items are laid over them.
		/// </summary>
		private bool GenPDF(string FileName)
		{
			bool ok = true;
			if (_isoObj == null) return false;

			IIsopleth iso = (IIsopleth)_isoObj;

			// Set the plotting coordinates...
			isoplot2pdf plot = new isoplot2pdf(_isoObj, _isoMap);
			if (_useGridAxis)
			{
				plot.Axis1 = iso.Axis1;
				plot.Axis2 = iso.Axis2;
			}
			else
			{
				plot.Axis1 = iso.GetPlotAxis1(_isoIndex);
				plot.Axis2 = iso.GetPlotAxis2(_isoIndex);
			}

			plot.PlotOptions = iso.GetIsoOptions(_isoIndex);
			// The original sizes are kept so they can be written back after the save. Each size
			// above 4 drops by one, so 10 becomes 9 and 5 becomes 4, while 4 or less is left
			// alone.
			int xsaxis = plot.PlotOptions.XAxisFontSize;
			int ysaxis = plot.PlotOptions.YAxisFontSize;
			int sdesc = plot.PlotOptions.DescFontSize;
			int sscale = plot.PlotOptions.ScaleFontSize;
			int slegend = plot.PlotOptions.LegendFontSize;
			int slegdesc = plot.PlotOptions.LegDescFontSize;
			if (plot.PlotOptions.XAxisFontSize > 4) plot.PlotOptions.XAxisFontSize -= 1;
			if (plot.PlotOptions.YAxisFontSize > 4) plot.PlotOptions.YAxisFontSize -= 1;
			if (plot.PlotOptions.DescFontSize > 4) plot.PlotOptions.DescFontSize -= 1;
			if (plot.PlotOptions.ScaleFontSize > 4) plot.PlotOptions.ScaleFontSize -= 1;
			if (plot.PlotOptions.LegendFontSize > 4) plot.PlotOptions.LegendFontSize -= 1;
			if (plot.PlotOptions.LegDescFontSize > 4) plot.PlotOptions.LegDescFontSize -= 1;

			isolegend2pdf legend = new isolegend2pdf(_legMap);
			legend.PlotOptions = iso.GetIsoOptions(_isoIndex);

			double sourceXsize = fswFlaresim.Preferences.PlotXSize;
			double sourceYsize = fswFlaresim.Preferences.PlotYSize;
			int xsize = (int)((sourceXsize/25.4)*fswGraphics.GetPDFDPI());
			int ysize = (int)((sourceYsize/25.4)*fswGraphics.GetPDFDPI());

			_plotMap.SetSourceExtents(0.0, sourceYsize, sourceXsize, 0.0);
			_plotMap.SetSinkExtents(0.0, 0.0, xsize, ysize);

			_results.SetInterfaceUnit();

			plot.TitleString = _isoObj.Name;
			plot.DescString = _desc + " Isopleth";
			plot.OffsetString = iso.GridOffsetString;
			plot.OffsetValue = iso.Offset.InterfaceValue;
			plot.IsoUnitString = _results.CurrentUnit.Symbol;
			plot.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			plot.PlotFlame = iso.GetPlotFlame(_isoIndex);

			legend.DescString = _desc;
			legend.IsoUnitString = _results.CurrentUnit.Symbol;

			SetIsoMap();
			SetLegMap();

			_contourOk = false;
			if (!_results.IsEmpty)
				if (_contour.UpdateAll() >= 0)
				{
					_conSet = _opts.Contour;
					_contourOk = true;
				}

			// Must do this *after* contouring has been updated on the old grid...
			plot.UpdateScaling();

			List<fswRPoint> points = new List<fswRPoint>();
			points = plot.ReceptorPointsInPlot();
			int numLegCol = legend.GetLegendColumnNumber(points);
			// The PDF minimum widths are 480 for several legend columns and 400 for one, counted
			// in PDF-resolution units.
			if (numLegCol > 1 && xsize < 480) xsize = 480;
			if (numLegCol == 1 && xsize < 400) xsize = 400;
			// Now, draw a PDF graphic...
			WebSupergoo.ABCpdf13.Drawing.PDFDocument doc = new WebSupergoo.ABCpdf13.Drawing.PDFDocument();
			WebSupergoo.ABCpdf13.Doc pdoc = doc.Doc;

			// The media box and the drawing rectangle are both set to the page size, giving for
			// example "0 0 480 300".
			pdoc.MediaBox.String = string.Format("0 0 {0:D} {1:D}", xsize, ysize);
			pdoc.Rect.String = pdoc.MediaBox.String;
			WebSupergoo.ABCpdf13.Drawing.Graphics G = doc.AddPage().Graphics;
			try
			{
				// Drawing order: the contour image first, then vector contours and the legend, and
				// the fixed items last so they paint over the image.
				if (_contourOk)
				{
					//
					// This shows the isopleth as a bitmap, but it can blend the anti-aliased
					// isopleth lines with white to produce white lines...
					//
					plot.DrawPlotImage(G, _contour, _conSet);

					//
					// This maps the isopleth into contours, but it is only as accurate as
					// the display (72 DPI), so it tends to look "blockly"...
					//
					plot.PlotContours(G, _contour, _conSet);
					legend.DrawLegend(G, _contour, _conSet, points);
				}

				plot.PlotFixedItems(G);
			}
			catch
			{
				// A failure is recorded, but the partly drawn document is still saved below.
				ok = false;
			}
			finally
			{
				G = null;
			}

			doc.Save(FileName);

			// Put the font sizes back...
			plot.PlotOptions.XAxisFontSize = xsaxis;
			plot.PlotOptions.YAxisFontSize = ysaxis;
			plot.PlotOptions.DescFontSize = sdesc;
			plot.PlotOptions.ScaleFontSize = sscale;
			plot.PlotOptions.LegendFontSize = slegend;
			plot.PlotOptions.LegDescFontSize = slegdesc;

			return ok;
		}

		/// <summary>
		/// DXF path. It builds an fswDxfModel with a background layer and draws the contours into
		/// it. It then derives a _plotMap sink in the contour drawing's own units so the legend
		/// rectangle lines up with the contours, and saves the file only when nothing threw.
		/// </summary>
		private bool GenDxf(string FileName)
		{
			bool ok = true;
			if (_isoObj == null) return false;

			IIsopleth iso = (IIsopleth)_isoObj; 

			// Set the plotting coordinates...
			isoplot2dxf plot = new isoplot2dxf(_isoObj, _isoMap);
			if (_useGridAxis)
			{
				plot.Axis1 = iso.Axis1;
				plot.Axis2 = iso.Axis2;
			}
			else
			{
				plot.Axis1 = iso.GetPlotAxis1(_isoIndex);
				plot.Axis2 = iso.GetPlotAxis2(_isoIndex);
			}
			plot.PlotOptions = iso.GetIsoOptions(_isoIndex);

			isolegend2dxf legend = new isolegend2dxf(_legMap);
			legend.PlotOptions = iso.GetIsoOptions(_isoIndex);
			
			double sourceXsize = fswFlaresim.Preferences.PlotXSize;
			double sourceYsize = fswFlaresim.Preferences.PlotYSize;

			// Only the source side is set here. The sink is derived later from the iso map once
			// contours exist, and this path never calls SetIsoMap.
			_plotMap.SetSourceExtents(0.0, sourceYsize, sourceXsize, 0.0);

			_results.SetInterfaceUnit();

			plot.TitleString = _isoObj.Name;
			plot.DescString = _desc + " Isopleth";
			plot.OffsetString = iso.GridOffsetString;
			plot.OffsetValue = iso.Offset.InterfaceValue;
			plot.IsoUnitString = _results.CurrentUnit.Symbol;
			plot.LengthUnitString = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			plot.PlotFlame = iso.GetPlotFlame(_isoIndex);

			legend.DescString = _desc;
			legend.IsoUnitString = _results.CurrentUnit.Symbol;

			_contourOk = false;
			if (!_results.IsEmpty)
				if (_contour.UpdateAll() >= 0)
				{
					_conSet = _opts.Contour;
					_contourOk = true;
				}

			fswDxfModel model = new fswDxfModel();
			model.AddLayer("FS-BKGRND", Color.Transparent);
			try
			{
				// Must do this *after* contouring has been updated on the old grid...
				plot.UpdateScaling();

				model.UL = plot.MinRange/100.0;

				if (_contourOk)
				{
					plot.PlotContours(model, _contour, _conSet);

					double minX = 0.0;
					double minY = 0.0;
					double maxX = 0.0;
					double maxY = 0.0;
					plot.IsoMap.GetSourceExtents(ref minX, ref minY, ref maxX, ref maxY);

					// scaleX and scaleY are iso-source units per page unit across the plot area.
					// Example: an iso source x from 0 to 1000 over a plot area from 20 to 220
					// gives scaleX 5.
					double scaleX =  (maxX - minX)/(_opts.PlotArea.XMax - _opts.PlotArea.XMin);
					double scaleY = (maxY - minY)/(_opts.PlotArea.YMax - _opts.PlotArea.YMin);

					// This is set to look like the sink for the bitmap datum and is used in the legend map...
					double datumX = minX - _opts.PlotArea.XMin * scaleX;
					double datumY = minY - _opts.PlotArea.YMin *scaleY;

					// Because source y is listed as sourceYsize then 0, this sink maps page y p to
					// datumY + p * scaleY, so there is no vertical flip as there is in the raster
					// maps. In the example, a page 280 wide spans -100 to 1300.
					_plotMap.SetSinkExtents(datumX, datumY + sourceYsize * scaleY,
						datumX + sourceXsize * scaleX, datumY);

					// The legend map is derived only in this branch, so without contours no legend
					// is drawn and _legMap keeps its earlier extents.
					SetLegMap();

					List<fswRPoint> points = new List<fswRPoint>();
					points = plot.ReceptorPointsInPlot();
					legend.DrawLegend(model, _contour, _conSet, points);
				}

				plot.PlotFixedItems(model);
			}
			catch
			{
				ok = false;
			}
			finally
			{
				// The model is saved only on success, so a failure means this call writes nothing
				// to FileName.
				if (ok) model.Save(FileName);
			}

			model.Dispose();
			model = null;

			return ok;
		}

		/// <summary>
		/// Searches the installed GDI+ encoders in order by MIME type and returns the first match,
		/// or null when none matches.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0; j < encoders.Length; ++j)
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			return null;
		}

		/// <summary>
		/// Static dispatch for a receptor's polar plot, using the same case-sensitive suffixes as
		/// GenPlot. DXF is not offered here, so .dxf and .dwg names return false.
		/// </summary>
		public static bool GenPolarPlot(fswRPoint RPoint, string FileName)
		{
			if (FileName.EndsWith(".jpg") || FileName.EndsWith(".bmp") || FileName.EndsWith(".png"))
				return GenPolarBmp(RPoint, FileName);
			else if (FileName.EndsWith(".emf"))
				return GenPolarEmf(RPoint, FileName);
			else if (FileName.EndsWith(".pdf"))
				return GenPolarPDF(RPoint, FileName);
			
			// We should never get here...
			return false;
		}

		/// <summary>
		/// Draws the polar plot into a bitmap sized from the preferences at screen resolution. Any
		/// exception, including one from creating the file, becomes false.
		/// </summary>
		private static bool GenPolarBmp(fswRPoint RPoint, string FileName)
		{
			bool ok = true;

			try
			{
				double sourceXsize = fswFlaresim.Preferences.PlotXSize;
				double sourceYsize = fswFlaresim.Preferences.PlotYSize;
				int xsize = (int)((sourceXsize/25.4)*fswGraphics.GetScreenDPI());
				int ysize = (int)((sourceYsize/25.4)*fswGraphics.GetScreenDPI());

				Bitmap plotBitmap = new Bitmap(xsize, ysize);
				Graphics G = Graphics.FromImage(plotBitmap);

				RPoint.CreatePolarPlot(G, true);

				using (FileStream fs = File.Create(FileName))
				if (FileName.EndsWith(".jpg"))
					plotBitmap.Save(fs, ImageFormat.Jpeg);
				else if (FileName.EndsWith(".bmp"))
					plotBitmap.Save(fs, ImageFormat.Bmp);
				else if (FileName.EndsWith(".png"))
					plotBitmap.Save(fs, ImageFormat.Png);
			}
			catch
			{
				ok = false;
			}

			return ok;
		}

		/// <summary>
		/// Uses the same reference-context metafile setup and handle copy as GenEmf. Here the whole
		/// sequence is wrapped, so any exception yields false.
		/// </summary>
		private static bool GenPolarEmf(fswRPoint RPoint, string FileName)
		{
			bool ok = true;

			try
			{
				double sourceXsize = fswFlaresim.Preferences.PlotXSize;
				double sourceYsize = fswFlaresim.Preferences.PlotYSize;
				int xsize = (int)((sourceXsize/25.4)*fswGraphics.GetScreenDPI());
				int ysize = (int)((sourceYsize/25.4)*fswGraphics.GetScreenDPI());

				Metafile metafile;
				using (MemoryStream stream = new MemoryStream())
				{
					using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
					{
						IntPtr hdc = g.GetHdc();
						metafile = new Metafile(stream, hdc,
							new RectangleF(0, 0, xsize, ysize),
							MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
						g.ReleaseHdc();
					}
				}

				using (Graphics G = Graphics.FromImage(metafile))
				{
					// Making this higher gives a really fine quality EMF but it takes forever
					// to save in some case (especially for IDL and other high-resolution cases)

					G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					G.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
					// This makes it smoother....
					G.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
					// Not currently used
					MetafileHeader header = metafile.GetMetafileHeader();
					G.ScaleTransform(1.0f, 1.0f);
					G.PageUnit = GraphicsUnit.Pixel;
					G.SetClip(new System.Drawing.RectangleF(0, 0, xsize, ysize));

					RPoint.CreatePolarPlot(G, true);
				}

				IntPtr hEnhMetaFile = metafile.GetHenhmetafile();

				fswGraphics.CopyEnhMetaFile(hEnhMetaFile, FileName);
				fswGraphics.DeleteEnhMetaFile(hEnhMetaFile);
			}
			catch
			{
				ok = false;
			}

			return ok;
		}

		/// <summary>
		/// The page size is passed straight to CreatePolarPlotPDF, which receives sizes rather than
		/// a coordinate mapper.
		/// </summary>
		private static bool GenPolarPDF(fswRPoint RPoint, string FileName)
		{
			bool ok = true;

			try
			{
				double sourceXsize = fswFlaresim.Preferences.PlotXSize;
				double sourceYsize = fswFlaresim.Preferences.PlotYSize;
				int xsize = (int)((sourceXsize/25.4)*fswGraphics.GetPDFDPI());
				int ysize = (int)((sourceYsize/25.4)*fswGraphics.GetPDFDPI());

				WebSupergoo.ABCpdf13.Drawing.PDFDocument doc = new WebSupergoo.ABCpdf13.Drawing.PDFDocument();
				WebSupergoo.ABCpdf13.Doc pdoc = doc.Doc;

				pdoc.MediaBox.String = string.Format("0 0 {0:D} {1:D}", xsize, ysize);
				pdoc.Rect.String = pdoc.MediaBox.String;
				WebSupergoo.ABCpdf13.Drawing.Graphics G = doc.AddPage().Graphics;

				RPoint.CreatePolarPlotPDF(G, xsize, ysize);

				doc.Save(FileName);
			}
			catch
			{
				ok = false;
			}

			return ok;
		}
		// @20150119 - Added ability to generate "error" graphics (in case the original elsewhere doesn't exist)...

		public static bool CreateErrorGraphic(string GraphicType, string FileName)
		{
			// Matching uses the same case-sensitive suffixes as GenPlot, and unlisted extensions
			// return false.
			if (FileName.EndsWith(".jpg") || FileName.EndsWith(".bmp") || FileName.EndsWith(".png"))
				return GenErrorBmp(GraphicType, FileName);
			else if (FileName.EndsWith(".emf"))
				return GenErrorEmf(GraphicType, FileName);
			else if (FileName.EndsWith(".pdf"))
				return GenErrorPDF(GraphicType, FileName);

			// We should never get here...
			return false;
		}

		/// <summary>
		/// Uses a fixed 400 by 100 canvas whose centre is where DrawErrorGraphic writes. As in
		/// GenBmp, the bitmap is saved even if drawing failed.
		/// </summary>
		private static bool GenErrorBmp(string GraphicType, string FileName)
		{
			bool ok = true;

			int xsize = 400;
			int ysize = 100;

			Bitmap plotBitmap = new Bitmap(xsize, ysize);
			Graphics G = Graphics.FromImage(plotBitmap);

			try
			{
				DrawErrorGraphic(G, GraphicType);
			}
			catch
			{
				ok = false;
			}
			finally
			{
				G.Dispose();
			}

			// Save the plot...
			using (FileStream fs = File.Create(FileName))
			if (FileName.EndsWith(".jpg"))
				plotBitmap.Save(fs, ImageFormat.Jpeg);
			else if (FileName.EndsWith(".bmp"))
				plotBitmap.Save(fs, ImageFormat.Bmp);
			else if (FileName.EndsWith(".png"))
				plotBitmap.Save(fs, ImageFormat.Png);

			return ok;
		}

		/// <summary>
		/// Draws the error text into a metafile with the same 400 by 100 frame. There is no catch,
		/// so ok stays true and exceptions reach the caller.
		/// </summary>
		private static bool GenErrorEmf(string GraphicType, string FileName)
		{
			bool ok = true;

			int xsize = 400;
			int ysize = 100;

			// Now, draw an EMF graphic...
			Metafile metafile;
			using (MemoryStream stream = new MemoryStream())
			{
				using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
				{
					IntPtr hdc = g.GetHdc();
					metafile = new Metafile(stream, hdc,
						new RectangleF(0, 0, xsize, ysize),
						MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
					g.ReleaseHdc();
				}
			}

			using (Graphics G = Graphics.FromImage(metafile))
			{
				// Making this higher gives a really fine quality EMF but it takes forever
				// to save in some case (especially for IDL and other high-resolution cases)

				G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				G.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				// This makes it smoother....
				G.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				// Not used...
				MetafileHeader header = metafile.GetMetafileHeader();
				G.ScaleTransform(1.0f, 1.0f);
				G.PageUnit = GraphicsUnit.Pixel;
				G.SetClip(new System.Drawing.RectangleF(0, 0, xsize, ysize));

				DrawErrorGraphic(G, GraphicType);
			}

			IntPtr hEnhMetaFile = metafile.GetHenhmetafile();

			fswGraphics.CopyEnhMetaFile(hEnhMetaFile, FileName);
			fswGraphics.DeleteEnhMetaFile(hEnhMetaFile);

			return ok;
		}

		private static bool GenErrorPDF(string GraphicType, string FileName)
		{
			return false;
		}

		/// <summary>
		/// Centres one line of black 12-point Arial text at (200, 50), the middle of the 400 by 100
		/// canvas the error generators create. On a canvas of another size the text would sit
		/// off-centre.
		/// </summary>
		public static void DrawErrorGraphic(Graphics G, string GraphicType)
		{
			Brush fbrush = Brushes.Black;
			StringFormat format = new StringFormat();
			Font titleFont = new Font("Arial", 12.0f);
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			string fstr = string.Format("Error generating {0}", GraphicType);
			G.DrawString(fstr, titleFont, fbrush, 200.0f, 50.0f, format);
		}
	}

	//-----------------------------
	// A report item to control the
	// type of report to generate
	//-----------------------------
	public class gReportItem
	{
		/// <summary>
		/// These fields are set only in the constructor and exposed through getters alone, so an
		/// item cannot change after it is created.
		/// </summary>
		private globals.fswGraphicReportType _reportType;
		private fswObj _fswObject;
		private int _isoType;
		private string _layoutFile;

		public fswObj TheObject
		{
			get {return _fswObject;}
		}

		public int IsoType
		{
			get {return _isoType;}
		}

		public globals.fswGraphicReportType ReportType
		{
			get {return _reportType;}
		}

		public string LayoutFile
		{
			get {return _layoutFile;}
		}

		public gReportItem(globals.fswGraphicReportType TheType, fswObj TheObj, int IsoType, string TheLayout)
		{
			_reportType = TheType;
			_fswObject = TheObj;
			_isoType = IsoType;
			_layoutFile = TheLayout;
		}
	}
}
