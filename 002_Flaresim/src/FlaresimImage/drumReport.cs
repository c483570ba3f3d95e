using System;
using System.Linq;
using System.Xml.Linq;
using System.Drawing;
using Flaresim.ErrorHandling;
using System.Drawing.Imaging;
using PdfDrawing = WebSupergoo.ABCpdf13.Drawing;

namespace Flaresim.FlaresimImage
{
	public class drumReport
	{
		private double _pageX;	//	Page Width for drawing
		private double _pageY;	//	Page Height for drawing
		private string _layoutFile;
		private XElement   _layoutEl;
		private drumLayoutOpt  _layoutOpt;
		private fswIsoPlotOptions.areaItem _plotArea;
		private fswCase _case;
		private coordinateMapper _cmP;	//	Maps page dimensions to physical (non-case) dimensions on graphics
		private fswKODrum _theDrum;

		public drumReport ( )
		{
			_plotArea = new fswIsoPlotOptions.areaItem ( );
		}
		public XElement LayoutEl
		{
			get { return _layoutEl; }
		}
		public fswKODrum TheDrum
		{
			get { return _theDrum; }
		}
		public coordinateMapper CMP
		{
			get { return _cmP; }
		}
		public fswCase Case
		{
			get { return _case; }
		}
		public drumLayoutOpt TheLayout
		{
			get { return _layoutOpt; }
		}
		public fswIsoPlotOptions.areaItem PlotArea
		{
			get { return _plotArea; }
		}
		////////////////////////////////////////////
		///		Private Methods                ///
		////////////////////////////////////////////
		private bool ReadLayoutFile ( )
		{
			try
			{
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings ( );
				// DTDs are ignored and no resolver is set, so the file cannot pull in external
				// entities or documents.
				settings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
				settings.XmlResolver = null;
				XDocument doc;
				using ( System.Xml.XmlReader reader = System.Xml.XmlReader.Create ( _layoutFile , settings ) )
				{
					doc = XDocument.Load ( reader );
				}
				_layoutEl = doc.Element("FlaresimDrumLayout");
				if (_layoutEl == null)
				{
					throw new fsexFlaresimException ( string.Format ( "{0} does not appear to be a Flaresim drum layout file" , _layoutFile ) );
				}
				// PageSize and PlotArea must both exist with all attributes; a missing one throws
				// a null reference that the general catch turns into false.
				XElement el = _layoutEl.Element ( "PageSize" );
				_pageX = generics.ReadFileDbl ( el.Attribute ( "X" ).Value);
				_pageY = generics.ReadFileDbl ( el.Attribute ( "Y" ).Value );
				XElement plot = _layoutEl.Element ( "PlotArea" );
				_plotArea.XMin = generics.ReadFileDbl ( plot.Attribute ( "X1" ).Value );
				_plotArea.XMax = generics.ReadFileDbl ( plot.Attribute ( "X2" ).Value );
				_plotArea.YMin = generics.ReadFileDbl ( plot.Attribute ( "Y1" ).Value );
				_plotArea.YMax = generics.ReadFileDbl ( plot.Attribute ( "Y2" ).Value );

				return true;
			}
			catch ( fsexFlaresimException )
			{
				return false;
			}
			catch ( Exception e )
			{
				//	Unknown Excceptions
				new fsexFlaresimException ( "Unknown Exception reading layout file" , e );
				return false;
			}
		}
		public bool SetData ( fswKODrum TheObj , string LayoutFile )
		{
			try
			{
				// The fields are assigned before the checks, so after a false return they may hold
				// the rejected drum and file name.
				_theDrum = TheObj;
				_layoutFile = LayoutFile;
				if ( _theDrum == null)
				{
					return false;
				}
				_case = _theDrum.GetCase ( );
				// Only a drum with valid results is reported; a failed calculation yields false
				// and nothing is drawn.
				if ( ! _theDrum.ResultsOK ( ) )
				{
					return false;
				}
				//	Read the layout file
				if ( ! ReadLayoutFile ( ) )
				{
					return false;
				}
				//	Set the drum drawing options
				if ( _theDrum.UseLayoutFile.Value )
				{
					_layoutOpt = new drumLayoutOpt ( );
					_layoutOpt.XmlRead ( _layoutEl );
				}
				else
				{
					_layoutOpt = _theDrum.LayoutOpt;
				}
				return true;
			}
			catch ( fsexFlaresimException )
			{
				return false;
			}
			catch ( Exception e )
			{
				new fsexFlaresimException ( "Unexpected exception creating drum report" , e );
				return false;
			}
		}
		/// <summary>
		/// Draws a report of a drum object on a graphics surface.
		/// </summary>
		/// <param name="G">
		/// Graphics on which to draw the report
		/// </param>
		/// <param name="TheObj">
		/// Drum object being reported on.  Must have been calculated.
		/// </param>
		/// <param name="LayoutFile">
		/// File Containing the layout information.
		/// If string empty, then default values will be used.
		/// </param>
		/// <returns>
		/// True if report is produced, false otherwise.
		/// </returns>
		public bool DrawDrumReport ( Graphics G , fswKODrum TheObj , string LayoutFile )
		{
			try
			{
				// SetData must come first: it loads the page size, plot area and layout element
				// that the mapping and drawing below read.
				if ( ! SetData ( TheObj , LayoutFile ) )
				{
					return false;
				}
				_cmP = new coordinateMapper ( );
				double pX = _pageX;
				double pY = _pageY;
				//	Display objects on a graphics surface are drawn in pixels
				G.PageUnit = GraphicsUnit.Pixel;
				RectangleF rect = G.VisibleClipBounds;
				//	Coordinates used to draw the image all have arbitrary coordinates
				//	We need to construct the sink window (coordinates actually used on the target)
				//	This is chosed as the maximum area available on the target
				double rAspect = pX / pY;	//	width/height of required display
				// Example: a 297 x 210 page gives rAspect 1.414; a 1000 x 500 clip gives rAspectA
				// 2.0, so offsetWidth = 1000 - 500 * 1.414 = 293 and the page is drawn from x
				// 146.5 to 853.5, centred with equal side margins.
				double rAspectA = ((double) rect.Width / (double) rect.Height);
				//	Select maximum area available while mainitaining the aspect ratio
				//	Offset is the amount that must be added to the target width or height to provide a rectangle of the correct size
				double offsetHeight, offsetWidth;
				// Whichever side has spare room is reduced by its offset so the page keeps its own
				// aspect ratio and is never stretched to fill the target.
				if ( rAspect < rAspectA )	//	The available area is too wide, add to Width
				{
					offsetHeight = 0;
					offsetWidth =  rect.Width - rect.Height * rAspect;
				}
				else    //	The available area is too high, add to the height
				{
					offsetWidth = 0;
					offsetHeight = rect.Height - rect.Width / rAspect;
				}

				// The source y range is given from pY down to 0 so page y runs upward while sink y
				// runs downward; the plot area and data positions in the layout file rely on this
				// orientation.
				_cmP.SetSourceExtents ( 0 , pY , pX , 0 );
				//	Set the area to draw the image
				//	Mapping from drawing units to sink must maintain aspect ratio
				_cmP.SetSinkExtents (offsetWidth / 2 , offsetHeight / 2 , (rect.Width - offsetWidth / 2 ) , rect.Height - offsetHeight / 2 );
				//	Output the drum
				if ( ! OutputDrum ( G) )
				{
					return false;
				}
				//	Output the report data
				if ( ! OutputDrumData ( G) )
				{
					return false;
				}
				return true;
			}
			catch ( fsexFlaresimException )
			{
				return false;
			}
			catch ( Exception e )
			{
				//	Unknown Exceptions
				new fsexFlaresimException ( "Unexpected exception creating drum report" , e );
				return false;
			}
		}

		/// <summary>
		/// Sends a drum report to a printer.
		/// </summary>
		/// <param name="EV">
		/// Print Page Event Arguments (including graphics on which to draw).
		/// </param>
		/// <param name="TheObj">
		/// Drum object being reported on (must be calculated).
		/// </param>
		/// <param name="LayoutFile">
		/// Layout File.  If empty, default values are used.
		/// </param>
		/// <returns>True if the report is drawn.</returns>
		public bool PrintDrumReport ( System.Drawing.Printing.PrintPageEventArgs EV , fswKODrum TheObj , string LayoutFile )
		{
			try
			{
				if ( ! SetData ( TheObj , LayoutFile ) )
				{
					return false;
				}
				_cmP = new coordinateMapper ( );
				double pX = _pageX;
				double pY = _pageY;
				double rAspect = pX / pY;	//	width/height of required display
				//	For Printing the MarginBounds are the dimensions of the page
				RectangleF Extents = EV.MarginBounds;
				double oX = Extents.Left;
				double oY = Extents.Top;
				double oW = Extents.Width;
				double oH = Extents.Height;
				// Same fitting as on screen, but within the printer margin rectangle, so every
				// sink coordinate is shifted by the margin origin oX, oY.
				double rAspectA = oW / oH;
				//	Select maximum area available while mainitaining the aspect ratio
				//	Offset is the amount that must be added to the target width or height to provide a rectangle of the correct size
				double offsetHeight,offsetWidth;
				if ( rAspect < rAspectA )	//	The available area is too wide, add to Width
				{
					offsetHeight = 0;
					offsetWidth =  oW - oH * rAspect;
				}
				else    //	The available area is too high, add to the height
				{
					offsetWidth = 0;
					offsetHeight = oH - oW / rAspect;
				}

				_cmP.SetSourceExtents ( 0 , pY , pX , 0 );
				//	Set the area to draw the image
				//	Mapping from drawing units to sink must maintain aspect ratio
				_cmP.SetSinkExtents (oX + offsetWidth / 2 , oY + offsetHeight / 2 , oX + (oW - offsetWidth / 2) , oY + ( oH - offsetHeight / 2 ) );
				//	With the coordintes set this is the same as drawing to a screen
				bool ret = true;
				using ( Graphics G = EV.Graphics )
				{
					ret=OutputDrum ( G);
					if ( ! ret )
					{
						return false;
					}
					ret=OutputDrumData ( G);
					if ( ! ret )
					{
						return false;
					}
				}
				return ret;
			}
			catch ( fsexFlaresimException )
			{
				return false;
			}
			catch ( Exception e )
			{
				//	Unknown Exceptions
				new fsexFlaresimException ( "Unexpected exception creating drum report" , e );
				return false;
			}
		}

		/// <summary>
		/// Saves a drum report to a file.
		/// </summary>
		/// <param name="FileName">
		/// File Name for disk file (extension determines file type).
		/// </param>
		/// <param name="TheObj">
		/// Drum object (must be calculated).
		/// </param>
		/// <param name="LayoutFile">
		/// File containing layout information.
		/// If empty, then default values are used.
		/// </param>
		/// <returns>True if the report is created.</returns>
		public bool SaveDrumReport ( string FileName , fswKODrum TheObj , string LayoutFile )
		{
			try
			{
				if ( ! SetData ( TheObj , LayoutFile ) )
				{
					return false;
				}
				// A fresh mapper is needed because each Gen method sets its own source and sink
				// extents for the target resolution.
				_cmP = new coordinateMapper ( );
				//	Handle bitmap (won't work for large files (efficient?)
				if ( FileName.EndsWith ( ".jpg") || FileName.EndsWith ( ".bmp") || FileName.EndsWith ( ".png") )
				{
					return GenDrumBmp ( FileName );
				}
				if ( FileName.EndsWith ( ".emf" ) )
				{
					return GenDrumEmf ( FileName );
				}
				if ( FileName.EndsWith ( ".pdf" ) )
				{
					return GenDrumPDF ( FileName );
				}
				//	Currently this won't happen because name is generated from valid extensions
				return false;
			}
			catch ( fsexFlaresimException )
			{
				return false;
			}
			catch ( Exception e )
			{
				//	Unknown Exceptions
				new fsexFlaresimException ( "Unexpected exception saving drum report" , e );
				return false;
			}
		}
		/// <summary>
		/// The drum is drawn with its own mapper whose sink is the plot area converted through the
		/// page mapper, so the vessel fills only that area of the page.
		/// </summary>
		private bool OutputDrum ( Graphics G)
		{
			try
			{
				coordinateMapper trial = new coordinateMapper ( );
				drawDrum  drw = new drawDrum ( _theDrum , trial );
				drw.DrumLayout = _layoutOpt;

				//		Calculate extents for drawing
				double xMin = _plotArea.XMin;
				double xMax = _plotArea.XMax;
				double yMin = _plotArea.YMin;
				double yMax = _plotArea.YMax;
				//		Set size of drawing on sink device in page coordinates
				trial.SetSinkExtents (_cmP.SinkX ( xMin ) , _cmP.SinkY ( yMin ) , _cmP.SinkX ( xMax ) , _cmP.SinkY ( yMax ) );
				//		Draw the drum on the graphics sink device.
				drw.DrawVessel ( G);
				return true;
			}
			catch ( Exception e )
			{
				new fsexFlaresimException ( "Unexpected exception drawing KO Drum" , e );
				return false;
			}
		}

		private bool GenDrumBmp ( string FileName )
		{
			//	Page Size in mm
			double pX = _pageX;	//	Page Width
			double pY = _pageY;	//	Page Height
							//	Convert to pixels
			int pixX = (int) ( ( pX / 25.4 ) * fswGraphics.GetScreenDPI ( ) );
			int pixY = (int) ( (pY / 25.4 ) * fswGraphics.GetScreenDPI ( ) );
			//	Coordinates used to draw the image all have arbitrary coordinates
			//	We need to construct the sink window (coordinates actually used on the target)
			//	For a metafile these are the same as the source coordinates (for a printer, the ratio is kept)
			_cmP.SetSourceExtents ( 0 , pY , pX , 0 );
			//	Set the area to draw the image in pixels
			_cmP.SetSinkExtents (0 , 0 , pixX , pixY );
			// The bitmap holds the whole page at screen resolution, so a large page means a large
			// in-memory image.
			Bitmap Img = new Bitmap ( pixX , pixY );
			Graphics G = Graphics.FromImage ( Img );
			bool b = true;
			try
			{
				//	Output the drum graphics
				b = OutputDrum ( G);
				//	Output the report data
				if ( b )
				{
					b = OutputDrumData ( G);
				}
			}
			catch
			{
				b = false;
			}
			finally
			{
				// The graphics are released before saving so all drawing is flushed to the bitmap.
				G.Dispose ( );
			}
			// The file is written only when all drawing succeeded; on failure no file is produced.
			if ( b )
			{
				if ( FileName.EndsWith ( ".jpg" ) )
				{
					Img.Save ( FileName , ImageFormat.Jpeg );
				}
				else if ( FileName.EndsWith ( ".bmp" ) )
				{
					Img.Save ( FileName , ImageFormat.Bmp );
				}
				else if ( FileName.EndsWith ( ".png" ) )
				{
					Img.Save ( FileName , ImageFormat.Png );
				}
			}
			return b;
		}
		private bool GenDrumEmf ( string FileName )
		{
			//	Page Size in mm
			double pX = _pageX;	//	Page Width
			double pY = _pageY;	//	Page Height
							//	Convert to pixels
			int pixX = (int) ( ( pX / 25.4 ) * fswGraphics.GetScreenDPI ( ) );
			int pixY = (int) ( (pY / 25.4 ) * fswGraphics.GetScreenDPI ( ) );
			//	Coordinates used to draw the image all have arbitrary coordinates
			//	We need to construct the sink window (coordinates actually used on the target)
			//	For a metafile these are the same as the source coordinates (for a printer, the ratio is kept)
			_cmP.SetSourceExtents ( 0 , pY , pX , 0 );
			//	Set the area to draw the image in pixels
			//	This is the window for the device - NOT the same as source coords
			_cmP.SetSinkExtents (0 , 0 , pixX , pixY );
			Metafile MetaF;
			using ( System.IO.MemoryStream ms = new System.IO.MemoryStream ( ) )
			{
				using ( Graphics G = Graphics.FromHwndInternal ( System.IntPtr.Zero ) )
				{
					//	Create the metafile recorder with pixel coordinates
					IntPtr ipHdc = G.GetHdc ( );
					// A reference device context is needed to create the recording metafile;
					// EmfPlusOnly records GDI+ records only.
					MetaF = new Metafile (ms, ipHdc , new RectangleF (0,0,pixX,pixY), MetafileFrameUnit.Pixel , EmfType.EmfPlusOnly  );
					G.ReleaseHdc ( );
				}
			}
			bool b = true;
			// Drawing must finish and this graphics be disposed before the handle is taken, or the
			// metafile would be incomplete.
			using ( Graphics G = Graphics.FromImage ( MetaF ) )
			{
				G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				G.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				G.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				G.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				MetaF.GetMetafileHeader ( );
				G.ScaleTransform ( 1 , 1 );
				G.PageUnit = GraphicsUnit.Pixel;
				G.SetClip ( new RectangleF ( 0 , 0 , (float) pixX , (float) pixY ) );
				//	Output the drum graphics
				b = OutputDrum ( G);
				//	Output the report data
				if ( b )
				{
					b = OutputDrumData ( G);
				}
			}
			// The enhanced metafile handle is copied to disk and then deleted to release it.
			System.IntPtr h = MetaF.GetHenhmetafile ( );
			fswGraphics.CopyEnhMetaFile ( h , FileName  );
			fswGraphics.DeleteEnhMetaFile ( h );
			return b;
		}
		private bool GenDrumPDF ( string FileName )
		{
			bool b = true;
			try
			{
				//	Page Size in mm
				double pX = _pageX;	//	Page Width
				double pY = _pageY;	//	Page Height

				//	Convert to pixels
				int pixX = (int) ( ( pX / 25.4 ) * fswGraphics.GetPDFDPI ( ) );
				int pixY = (int) ( (pY / 25.4 ) * fswGraphics.GetPDFDPI ( ) );
	
				//	Coordinates used to draw the image all have arbitrary coordinates
				//	We need to construct the sink window (coordinates actually used on the target)
				//	For a metafile these are the same as the source coordinates (for a printer, the ratio is kept)
				_cmP.SetSourceExtents ( 0 , pY , pX , 0 );
				//	Set the area to draw the image in pixels
				//	This is the window for the device - NOT the same as source coords
				_cmP.SetSinkExtents (0 , 0 , pixX , pixY );
				PdfDrawing.PDFDocument theDoc = new PdfDrawing.PDFDocument ( );
				WebSupergoo.ABCpdf13.Doc inner = theDoc.Doc;
				// Media box and drawing rectangle both cover the full page in the same units as
				// the sink extents.
				inner.MediaBox.String = string.Format ( "0 0 {0:D} {1:D}" , pixX , pixY  );
				inner.Rect.String = inner.MediaBox.String;

				//	Set up graphics for PDF Document
				PdfDrawing.Graphics G = theDoc.AddPage ( ).Graphics;
				// The PDF path draws through a separate class because the ABCpdf graphics type is
				// not System.Drawing.Graphics.
				drumReportpdf drumrep = new drumReportpdf ( this);
				//	Output the drum graphics
				b = drumrep.OutputDrum ( G);
				//	Output report data
				if ( b )
				{
					b = drumrep.OutputDrumData ( G);
				}
				// The document is saved even if drawing failed part way, so a partial file can
				// exist while false is returned.
				theDoc.Save ( FileName );
			}
			catch
			{
				b = false;
			}
			return b;
		}
		////////////////////////////////////////////
		// Generic routines for any drawing surface
		////////////////////////////////////////////
		private bool OutputDrumData ( Graphics G)
		{
			//	Draw the text for the case
			if ( ! reportBasics.OutputCaseData ( G , _layoutEl , _cmP , _case ) )
			{
				return false;
			}
			//	Output the text variables
			if ( ! reportBasics.OutputText ( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the units
			if ( ! reportBasics.OutputUnits ( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the logo
			if ( ! reportBasics.OutputLogo ( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the lines
			if ( ! reportBasics.OutputLines ( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the data
			if ( ! OutputData ( G) )
			{
				return false;
			}
			return true;

		}

		/// <summary>
		/// Output the drawing area information.
		/// </summary>
		/// <param name="G">Graphics to draw to.</param>
		/// <returns>True if succeeded.</returns>
		private bool OutputData ( Graphics G)
		{
			try
			{
				var datas = from d 
									in _layoutEl.Elements ( "Data" )
											select d;
				foreach ( XElement el in datas )
				{
					string Text = "";
					double ax = generics.ReadFileDbl ( el.Attribute ( "X" ).Value );
					double ay = generics.ReadFileDbl ( el.Attribute ( "Y" ).Value );
					string FontName = fswIsoPlotOptions.GetFontName( el.Attribute ( "Font" ).Value );
					int FontSize = Convert.ToInt32 ( el.Attribute ( "Size" ).Value );
					string FontStyle = "Normal";
					XAttribute font = el.Attribute ( "Style" );
					if ( font != null )
					{
						FontStyle = font.Value;
					}
					XElement el2 = el.Element ( "Var" );
					string VarID = "";
					if ( el2 != null )
					{
						VarID = el2.Value;
						Text = GetText ( VarID );
					}
					// Elements with no Var child, an unknown id, or an empty value draw nothing.
					if ( Text != "" )
					{
						Font F = new Font ( FontName , (float) FontSize , generics.GetFontStyle ( FontStyle ) );
						Brush N = Brushes.Black;
						StringFormat SF = new StringFormat ( );
						SF.Alignment = StringAlignment.Near;
						SF.LineAlignment = StringAlignment.Center;
						// Description alone is drawn into a box from X,Y to X2,Y2 so long text
						// wraps; other items are drawn at a single point, vertically centred.
						if ( VarID == "Description" )
						{
							//	Work out the rectangle in which to print this
							double bx = generics.ReadFileDbl ( el.Attribute ( "X2" ).Value );
							double by = generics.ReadFileDbl ( el.Attribute ( "Y2" ).Value );
							RectangleF rect = new RectangleF ( _cmP.SinkFX ( ax) , _cmP.SinkFY ( ay) , _cmP.SinkFX ( bx) - _cmP.SinkFX ( ax ) , _cmP.SinkFY ( by ) - _cmP.SinkFY ( ay ) );
							G.DrawString ( Text , F , N , rect , SF );
						}
						else
						{
							G.DrawString ( Text , F , N ,  _cmP.SinkFX ( ax) , _cmP.SinkFY ( ay) , SF );
						}
					}
				}
				return true;
			}
			catch ( Exception e )
			{
				new fsexFlaresimException ( "Unexpected exception processing graphic report variable data" , e );
				return false;
			}
		}

		/// <summary>
		/// Maps a layout variable id to formatted text from the drum; unknown ids return an empty
		/// string so the item is skipped.
		/// </summary>
		public string GetText ( string varid )
		{
			switch ( varid )
			{
				case "GasDensity":
					return _theDrum.GasDensity.GetInterfaceValueFormat ( "sigfig" );
				case "GasViscosity":
					return _theDrum.GasViscosity.GetInterfaceValueFormat ( "sigfig" );
				case "LiquidDensity":
					return _theDrum.LiquidDensity.GetInterfaceValueFormat ( "sigfig" );
				case "GasMassFlow":
					return _theDrum.GasMassFlow.GetInterfaceValueFormat ( "sigfig" );
				case "GasVolumeFlow":
					return _theDrum.GasVolumeFlow.GetInterfaceValueFormat ( "sigfig" );
				case "LiquidMassFlow":
					return _theDrum.LiquidMassFlow.GetInterfaceValueFormat ( "sigfig" );
				case "LiquidVolumeFlow":
					return _theDrum.LiquidVolumeFlow.GetInterfaceValueFormat ( "sigfig" );
				case "PumpOutMassFlow":
					return _theDrum.PumpOutMassFlow.GetInterfaceValueFormat ( "sigfig" );
				case "PumpOutVolumeFlow":
					return _theDrum.PumpOutVolumeFlow.GetInterfaceValueFormat ( "sigfig" );
				case "IncludePumpOutFlow":
					if ( ! _theDrum.IncludePumpOutFlow.Value)
					{
						return "No";
					}
					return "Yes";
				case "PropertyMethod":
					return _theDrum.PropertyMethod.Value;
				case "Temperature":
					return _theDrum.Temperature.GetInterfaceValueFormat ( "sigfig" );
				case "Pressure":
					return _theDrum.Pressure.GetInterfaceValueFormat ( "sigfig" );
				case "VapourFraction":
					return _theDrum.VapourFraction.GetInterfaceValueFormat ( "sigfig" );
				// A flash method is shown only for the two thermo packages; any other method, or
				// no thermo object, gives an empty string.
				case "FlashMethod":
					switch ( _theDrum.PropertyMethod.Value)
					{
						case "User Specified":
							return "";
						case "REFPROP":
							if ( _theDrum.ThermoObject != null)
							{
								return ( (FlaresimThermo.thermoRefprop) _theDrum.ThermoObject).FlashMethod.Value;
							}
							break;
						case "Symmetry Fluids Engine":
							if ( _theDrum.ThermoObject != null)
							{
								return ( (FlaresimThermo.thermoVMG) _theDrum.ThermoObject).FlashMethod.Value;
							}
							break;
					}
					return "";
				case "CalculationType":
					return _theDrum.CalculationType.Value;
				case "VesselType":
					return _theDrum.VesselType.Value;
				case "SettlingVelocityMethod":
					return _theDrum.SettlingVelocityMethod.Value;
				case "EndType":
					return _theDrum.EndType.Value;
				// Length is an input only when not sizing, so it is blank for sizing runs.
				case "Length":
					if ( _theDrum.CalculationType.Value != "Sizing" )
					{
						return _theDrum.Length.GetInterfaceValueFormat ( "sigfig" );
					}
					return "";
				// In sizing, a vertical vessel has no diameter input and shows blank; rating uses
				// the rating diameter.
				case "Diameter":
					if ( _theDrum.CalculationType.Value == "Sizing" )
					{
						if ( _theDrum.VesselType.Value == "Vertical" )
						{
							return "";
						}
						return _theDrum.DiameterSize.GetInterfaceValueFormat ( "sigfig" );
					}
					return _theDrum.DiameterRate.GetInterfaceValueFormat ( "sigfig" );
				case "InitialLiquidLevel":
					return _theDrum.InitialLiquidLevel.GetInterfaceValueFormat ( "sigfig" );
				case "LiquidLevel":
					return _theDrum.LiquidLevel.GetInterfaceValueFormat ( "sigfig" );
				case "MaxAllowedLiquidLevel":
					return _theDrum.MaxAllowedLiquidLevel.GetInterfaceValueFormat ( "sigfig" );
				// L/D ratio and droplet diameter are sizing inputs and are blank in rating.
				case "LDRatio":
					if ( _theDrum.CalculationType.Value != "Rating")
					{
						return _theDrum.LDRatio.GetInterfaceValueFormat ( "sigfig" );
					}
					return "";
				case "DropletDiameter":
					if ( _theDrum.CalculationType.Value != "Rating")
					{
						return _theDrum.DropletDiameter.GetInterfaceValueFormat ( "sigfig" );
					}
					return "";
				// Hold-up time comes from the sizing or rating property according to the
				// calculation type.
				case "LiquidHoldupTime":
					if ( _theDrum.CalculationType.Value == "Sizing" )
					{
						return _theDrum.LiquidHoldUpTimeSize.GetInterfaceValueFormat ( "sigfig" );
					}
					return _theDrum.LiquidHoldUpTimeRate.GetInterfaceValueFormat ( "sigfig" );
				case "InletNozzleUseNominal":
					if ( ! _theDrum.InNozzleUseNominal.Value)
					{
						return "No";
					}
					return "Yes";
				case "InletNozzleSchedule":
					return _theDrum.InNozzleSchedule.Value;
				case "InletNozzleSpecifiedVelocity":
					return _theDrum.InNozzleSpecVelocity.GetInterfaceValueFormat ( "sigfig" );
				case "InletNozzleCalculatedVelocity":
					return _theDrum.InNozzleCalcVelocity.GetInterfaceValueFormat ( "sigfig" );
				case "InletNozzleInternalDiameter":
					return _theDrum.InNozzleIntDiameter.GetInterfaceValueFormat ( "sigfig" );
				case "InletNozzleNominalDiameter":
					return _theDrum.InNozzleNomDiameter.Value;
				case "OutletNozzleUseNominal":
					if ( ! _theDrum.OutNozzleUseNominal.Value)
					{
						return "No";
					}
					return "Yes";
				case "OutletNozzleSchedule":
					return _theDrum.OutNozzleSchedule.Value;
				case "OutletNozzleSpecifiedVelocity":
					return _theDrum.OutNozzleSpecVelocity.GetInterfaceValueFormat ( "sigfig" );
				case "OutletNozzleCalculatedVelocity":
					return _theDrum.OutNozzleCalcVelocity.GetInterfaceValueFormat ( "sigfig" );
				case "OutletNozzleInternalDiameter":
					return _theDrum.OutNozzleIntDiameter.GetInterfaceValueFormat ( "sigfig" );
				case "OutletNozzleNominalDiameter":
					return _theDrum.OutNozzleNomDiameter.Value;
				case "CalcTanTanLength":
					return _theDrum.CalcLengthTanTan.GetInterfaceValueFormat ( "sigfig" );
				case "CalcDiameter":
					return _theDrum.CalcDiameter.GetInterfaceValueFormat ( "sigfig" );
				case "VesselVolume":
					return _theDrum.VesselVolume.GetInterfaceValueFormat ( "sigfig" );
				case "CalcLDRatio":
					return _theDrum.CalcLDRatio.GetInterfaceValueFormat ( "sigfig" );
				case "CalcDropDiameter":
					return _theDrum.CalcDropDiameter.GetInterfaceValueFormat ( "sigfig" );
				case "CalcHoldUpTime":
					return _theDrum.CalcHoldUpTime.GetInterfaceValueFormat ( "sigfig" );
				case "CalcLiquidLevel":
					return _theDrum.CalcLiquidLevel.GetInterfaceValueFormat ( "sigfig" );
				case "SlopLiquidVolume":
					return _theDrum.SlopLiquidVolume.GetInterfaceValueFormat ( "sigfig" );
				case "HoldUpLiquidVolume":
					return _theDrum.HoldupLiquidVolume.GetInterfaceValueFormat ( "sigfig" );
				case "PumpOutLiquidVolume":
					return _theDrum.PumpOutLiquidVolume.GetInterfaceValueFormat ( "sigfig" );
				case "TotalLiquidVolume":
					return _theDrum.TotalLiquidVolume.GetInterfaceValueFormat ( "sigfig" );
				case "AdditionalHoldUpTime":
					return _theDrum.AdditionalHoldupTime.GetInterfaceValueFormat ( "sigfig" );
				case "TotalXSectionArea":
					return _theDrum.TotalXSectionArea.GetInterfaceValueFormat ( "sigfig" );
				case "GasXSectionArea":
					return _theDrum.GasXSectionArea.GetInterfaceValueFormat ( "sigfig" );
				case "LiqXSectionArea":
					return _theDrum.LiqXSectionArea.GetInterfaceValueFormat ( "sigfig" );
				case "GasActualFlowPath":
					return _theDrum.GasActFlowPath.GetInterfaceValueFormat ( "sigfig" );
				case "GasSuperficialVelocity":
					return _theDrum.GasSuperficialVelocity.GetInterfaceValueFormat ( "sigfig" );
				case "DropletSettlingHeight":
					return _theDrum.DropletSettlingHeight.GetInterfaceValueFormat ( "sigfig" );
				case "DropletSettlingVelocity":
					return _theDrum.DropletSettlingVelocity.GetInterfaceValueFormat ( "sigfig" );
				case "DropletSettlingTime":
					return _theDrum.DropletSettlingTime.GetInterfaceValueFormat ( "sigfig" );
				case "GasMinFlowPath":
					return _theDrum.GasMinFlowPath.GetInterfaceValueFormat ( "sigfig" );
				case "SufficientCapacity":
					return _theDrum.SufficientCapacity.Value;
				case "MaxLiquidHeight":
					return _theDrum.CalcMaxLiquidHeight.GetInterfaceValueFormat ( "sigfig" );
				case "LiquidHeight":
					return _theDrum.CalcLiquidHeight.GetInterfaceValueFormat ( "sigfig" );
				case "SlopLiquidHeight":
					return _theDrum.CalcSlopLiquidHeight.GetInterfaceValueFormat ( "sigfig" );
				case "MaxLiquidVolume":
					return _theDrum.CalcMaxLiquidVolume.GetInterfaceValueFormat ( "sigfig" );
				case "MaxResidenceTime":
					return _theDrum.CalcMaxResidenceTime.GetInterfaceValueFormat ( "sigfig" );
				case "Description":
					return _theDrum.Description;


			}
			return "";
		}
		}
	/// <summary>
	/// PDF version of the report drawing; it reuses the mapper, layout and drum held by the
	/// drumReport, so that report must have been set up first.
	/// </summary>
	public class drumReportpdf
	{
		private drumReport _dRep;
		private XElement _layoutEl;
		private coordinateMapper _cmP;
		public drumReportpdf ( drumReport TheReport)
		{
			_dRep = TheReport;
			// The mapper is read at construction, so the report's extents must already be set for
			// the PDF page.
			_cmP = _dRep.CMP;
			_layoutEl = _dRep.LayoutEl;

		}
		public bool OutputDrum(PdfDrawing.Graphics G)
		{
			try
			{
				fswKODrum TheObj = _dRep.TheDrum;
				coordinateMapper trial = new coordinateMapper ( );
				drawDrum  drw = new drawDrum ( TheObj , trial );
				//	Set the drum drawing options
				drw.DrumLayout = _dRep.TheLayout;
				//		Calculate extents for drawing
				double xMin = _dRep.PlotArea.XMin;
				double xMax = _dRep.PlotArea.XMax;
				double yMin = _dRep.PlotArea.YMin;
				double yMax = _dRep.PlotArea.YMax;

				//		Set size of drawing on sink device in page coordinates
				trial.SetSinkExtents (_cmP.SinkX ( xMin ) , _cmP.SinkY ( yMin ) , _cmP.SinkX ( xMax ) , _cmP.SinkY ( yMax ) );
				//		Draw the drum on a memory stream.
				System.IO.MemoryStream ms = new System.IO.MemoryStream ( );
				// The vessel is rendered to an image in a stream and placed on the PDF, since
				// drawDrum draws to System.Drawing only.
				drw.DrawVesselImage ( ms);

				//	Read this drawing into an image to be drawn on the PDF graphics
				PdfDrawing.Image img = PdfDrawing.Image.FromStream ( ms );
				double wX = _cmP.SinkFX ( xMax) - _cmP.SinkFX ( xMin );
				// Because page y runs upward, yMin maps below yMax; the top edge is SinkFY(yMax)
				// and the height is SinkFY(yMin) minus SinkFY(yMax).
				double hY = _cmP.SinkFY ( yMin) - _cmP.SinkFY ( yMax );
				G.DrawImage ( img , (double) _cmP.SinkFX ( xMin) , (double) _cmP.SinkFY ( yMax)  , wX , hY ); 
				return true;
			}
			catch ( Exception e )
			{
				new fsexFlaresimException ( "Unexpected exception drawing grid Drum" , e );
				return false;
			}
		}
		public bool OutputDrumData ( PdfDrawing.Graphics G)
		{
			//	Draw the text for the case
			if ( ! reportBasicspdf.OutputCaseData ( G , _layoutEl , _cmP , _dRep.Case ) )
			{
				return false;
			}
			//	Output the text variables
			if ( ! reportBasicspdf.OutputText( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the units
			if ( ! reportBasicspdf.OutputUnits( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the logo
			if ( ! reportBasicspdf.OutputLogo ( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the lines
			if ( ! reportBasicspdf.OutputLines ( G , _layoutEl , _cmP ) )
			{
				return false;
			}
			//	Output the data
			if ( ! OutputData ( G) )
			{
				return false;
			}
			return true;

		}

		/// <summary>
		/// Output the drawing area information.
		/// </summary>
		/// <param name="G">Graphics to draw to.</param>
		/// <returns>True if succeeded.</returns>
		private bool OutputData ( PdfDrawing.Graphics G)
		{
			try
			{
				var datas = from d 
										in _layoutEl.Elements ( "Data" )
											select d;
				foreach ( XElement el in datas )
				{
					string Text = "";
					double ax = generics.ReadFileDbl ( el.Attribute ( "X" ).Value );
					double ay = generics.ReadFileDbl ( el.Attribute ( "Y" ).Value );
					string FontName = fswIsoPlotOptions.GetFontName( el.Attribute ( "Font" ).Value );
					int FontSize = Convert.ToInt32 ( el.Attribute ( "Size" ).Value );
					string FontStyle = "Normal";
					XAttribute font = el.Attribute ( "Style" );
					if ( font != null )
					{
						FontStyle = font.Value;
					}
					XElement el2 = el.Element ( "Var" );
					string VarID = "";
					if ( el2 != null )
					{
						VarID = el2.Value;
						Text = _dRep.GetText ( VarID );
					}
					if ( Text != "" )
					{
						// The System.Drawing style from the layout is converted to the ABCpdf font
						// style.
						PdfDrawing.Font F = new PdfDrawing.Font ( FontName , (float) FontSize , PdfDrawing.FontInfoConvert.ToFontStyle ( generics.GetFontStyle ( FontStyle ) ) );
						PdfDrawing.Brush N = new PdfDrawing.SolidBrush ( PdfDrawing.Color.Black );
						PdfDrawing.StringFormat SF = new PdfDrawing.StringFormat ( );
						SF.Alignment = StringAlignment.Near;
						SF.LineAlignment = StringAlignment.Center;
						if ( VarID == "Description" )
						{
							//	Work out the rectangle in which to print this
							double bx = generics.ReadFileDbl ( el.Attribute ( "X2" ).Value );
							double by = generics.ReadFileDbl ( el.Attribute ( "Y2" ).Value );
							RectangleF rect = new RectangleF ( _cmP.SinkFX ( ax) , _cmP.SinkFY ( ay) , _cmP.SinkFX ( bx) - _cmP.SinkFX ( ax ) , _cmP.SinkFY ( by ) - _cmP.SinkFY ( ay ) );
							G.DrawString ( Text , F , N , rect , SF );
						}
						else
						{
							G.DrawString ( Text , F , N , (double) _cmP.SinkFX ( ax) , (double) _cmP.SinkFY ( ay) , SF );
						}
					}
				}
				return true;
			}
			catch ( Exception e )
			{
				new fsexFlaresimException ( "Unexpected exception processing graphic report variable data" , e );
				return false;
			}
		}
}
}
