/*
 * Draws a dimensioned seal drum schematic with GDI+, either onto a supplied Graphics or into a PNG
 * written to a MemoryStream. DrawSeal first calls ResetScale, which fits a user-unit window around
 * the drum into the mapper's pixel extents. It then reads sizes from the drum object, builds pens
 * and fonts from SealLayout, and hands off to the horizontal or vertical routine. Both routines
 * map every user length through SinkFX and SinkFY, and build the dipleg and outlet outlines with
 * CreateDipleg and CreateNozzle. Those builders leave pixel positions in _minX and _hdrCentre that
 * later annotation code reads, so call order within a routine matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing ;
using System.Drawing.Drawing2D;

namespace Flaresim.FlaresimImage
{
	/// <summary>
	/// Keeps the drum and mapper it was built with; each DrawSeal call rebuilds its pens, fonts and
	/// cached pixel sizes, so one instance can redraw after the drum's values change.
	/// </summary>
	public class drawSeal
	{
		#region private;
		/// <summary>
		/// The drum supplies every size drawn. The mapper turns user lengths into pixels, and
		/// ResetScale rewrites its source extents on every draw.
		/// </summary>
		private fswSealDrum _sealObj ;
		private coordinateMapper _DM ;
		private Pen _vesselPen ;
		private Pen _dimPen ;
		private drumLayoutOpt _layout ;
		private StringFormat _stringFormat ;
		private Font _dimFont ;
		private Font _titleFont ;
		private Font _labelFont ;
		private Brush _dimBrush ;
		/// <summary>
		/// _arrowPen and _flowPen get the same arrow cap as their start cap, so any line drawn with
		/// them carries its arrowhead at the first point passed to DrawLine.
		/// </summary>
		private Pen _arrowPen ;
		private Pen _flowPen ;
		private AdjustableArrowCap _dimArrow ;
		private double _len ;
		private double _diam ;
		private double _diplegH ;
		private double _hdrDiam ;
		/// <summary>
		/// Pixel sizes of the diameter, tangent length, dipleg height and inlet header, set by
		/// DrawSeal. Each is SinkFX(value) minus SinkFX(0), so the mapper's offset cancels.
		/// </summary>
		private float _dimDiam ;
		private float _dimLen ;
		private float _dimDipleg ;
		private float _dimHdr ;
		/// <summary>
		/// Pixel x of the inlet header's end. CreateDipleg writes it, and the header, flow and
		/// dipleg-height annotations that follow read it.
		/// </summary>
		private float _minX ;
		/// <summary>
		/// CreateDipleg writes this as the header's centre line y, then CreateNozzle overwrites it
		/// with the nozzle centre, so header annotations must be drawn before the outlet nozzle is
		/// built.
		/// </summary>
		private float _hdrCentre ; //Midpoint of inlet header in pixels 
		/// <summary>
		/// Set by ResetScale: false when the non-vertical layout has too little room under the
		/// drum, which moves the DLH and SD key text to the top right in DrawHorizontalSeal. It
		/// starts true, and the vertical branch of ResetScale leaves it as it is.
		/// </summary>
		private bool _keylocbase = true ;
		/// <summary>
		/// Equals the centre of the user window, where the title is drawn.
		/// </summary>
		private double _midX ; //midpoint of vessel in user coords
			#endregion ;

		#region constructors
		/// <summary>
		/// Only stores the two references; SealLayout stays unset until assigned.
		/// </summary>
		public drawSeal(fswSealDrum TheDrum,coordinateMapper TheMap)
		{
			_sealObj = TheDrum ;
			_DM = TheMap ;
		}
		#endregion;

		#region properties
		/// <summary>
		/// Colours, thicknesses, fonts and display switches. DrawSeal reads them for every pen and
		/// font, so they must be assigned before a calculated drum is drawn.
		/// </summary>
		public drumLayoutOpt SealLayout
		{
			get
			{
				return _layout ;
			}
			set
			{
				_layout = value ;
			}
		}

		#endregion;

		#region methods

		#region public methods;

		/// <summary>
		/// Rescales the mapper and clears to white; if the drum has no valid results, it writes a
		/// centred notice and stops. Otherwise it caches the drum sizes in interface units and
		/// their pixel equivalents, and creates the pens, fonts and arrow cap from SealLayout. It
		/// then calls the horizontal routine for "Horizontal" drums and the vertical routine for
		/// every other type.
		/// </summary>
		public void DrawSeal(Graphics G)
		{
			// ResetScale runs before the results check, so the mapper is refitted even when only
			// the notice is shown.
			ResetScale() ;
			G.Clear(Color.White) ;
			if (!_sealObj.ResultsOK())
			{
				StringFormat strF = new StringFormat();
				Font BaseFont = new Font("Arial", 10f) ;
				strF.Alignment = StringAlignment.Center ;
				strF.LineAlignment = StringAlignment.Center ;
				string strMsg = "Seal drum not calculated" ;
				// The notice is centred on the clip bounds, so its position follows the area being
				// painted.
				G.DrawString(strMsg,BaseFont,Brushes.Black,G.ClipBounds.Width/2,G.ClipBounds.Height/2,strF);

				return ;
			}
			_len = _sealObj.CalcLengthTanTan.InterfaceValue ;
			_diam = _sealObj.CalcDiameter.InterfaceValue ;
			_diplegH = _sealObj.CalcDiplegHeight.InterfaceValue ;
			// The inlet nozzle diameter is read in internal units and converted, so it matches the
			// other interface-unit sizes given to the mapper.
			_hdrDiam = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_sealObj.InNozzleIntDiameter.Value) ;
			// A pixel length is the difference of two mapped points; e.g. if SinkFX(0) is 120 and
			// SinkFX(2) is 320, a 2-unit diameter spans 200 pixels.
			_dimDiam = _DM.SinkFX(_diam) - _DM.SinkFX(0) ;
			_dimLen = _DM.SinkFX(_len) - _DM.SinkFX(0) ;
			_dimHdr = _DM.SinkFX(_hdrDiam) - _DM.SinkFX(0) ;
			_dimDipleg = _DM.SinkFX(_diplegH) - _DM.SinkFX(0) ;
			_vesselPen = new Pen(_layout.VesselColour,(float)_layout.VesselThick) ;
			_flowPen = new Pen(_layout.VesselColour,(float)_layout.VesselThick);
			_dimPen = new Pen(_layout.DimensionColour,(float)_layout.DimensionThick) ;
			_stringFormat = new StringFormat();
			_dimFont = new Font(_layout.DimensionFont,(float)_layout.DimensionFontSize,generics.GetFontStyle(_layout.DimensionFontStyle)) ;
			_dimBrush = new SolidBrush(_layout.DimensionColour) ;
			_titleFont = new Font(_layout.TitleTextFont,(float)_layout.TitleTextFontSize,generics.GetFontStyle(_layout.TitleTextFontStyle)) ;
			_labelFont = new Font(_layout.LabelFont,(float)_layout.LabelFontSize,generics.GetFontStyle(_layout.LabelFontStyle)) ;
			_arrowPen = new Pen(_layout.DimensionColour,(float)_layout.DimensionThick) ;
			// Width and height 4, filled, with a small middle inset; this one cap object is shared
			// by both arrow pens.
			_dimArrow = new AdjustableArrowCap(4,4,true) ;
			_dimArrow.MiddleInset = 1 ;
			_arrowPen.CustomStartCap = _dimArrow ;
			_flowPen.CustomStartCap = _dimArrow ;

			// Any type other than "Horizontal", including "Stack Base", goes to DrawVerticalSeal,
			// which tells "Vertical" apart from the rest itself.
			if (_sealObj.SealDrumType.Value == "Horizontal")
				DrawHorizontalSeal(G) ;
			else
				DrawVerticalSeal(G) ;

		}

		/// <summary>
		/// Renders into Buf as a PNG at one and a half times the mapper's current sink size; e.g. a
		/// 400 by 300 sink gives a 600 by 450 bitmap. The mapper's sink extents are replaced by the
		/// bitmap's bounds and stay that way after the call. DrawSeal then refits the source window
		/// to the new aspect ratio.
		/// </summary>
		public void DrawSealDrumImage(MemoryStream Buf)
		{
			double UXMin = 0, UXMax = 0, UYMin = 0, UYMax = 0 ;
			double w, h ;

			// The ref arguments come in the order min x, max y, max x, min y, the same order
			// SetSinkExtents takes below.
			_DM.GetSinkExtents(ref UXMin, ref UYMax, ref UXMax, ref UYMin) ;

			w = (UXMax - UXMin) * 1.5 ; 
			h = System.Math.Abs(UYMax - UYMin) * 1.5 ;
			// Casting to int truncates the enlarged size to whole pixels.
			Bitmap Img = new Bitmap((int)w,(int)h) ;
			Graphics G = Graphics.FromImage(Img) ;
			// Puts pixel y 0 at the top and h at the bottom, matching the bitmap's own
			// coordinates.
			_DM.SetSinkExtents(0,h,w,0) ;

			G.Clear(Color.White) ;
			DrawSeal(G) ;
			Img.Save(Buf,System.Drawing.Imaging.ImageFormat.Png) ;
		}
		#endregion;

		#region private methods;
		/// <summary>
		/// Picks a user-unit window that holds the drum, dipleg and annotations and has the sink's
		/// aspect ratio, then passes it to the mapper. Vertical and stack-base drums are centred
		/// across the width; every other type, including horizontal, is laid out along x with the
		/// dipleg's reach added. Worked vertical case with L 6, D 2, dipleg 3 and aspect 1: h is
		/// 12, w is 12, x is 5 and y is 3, so the window spans -5 to 7 across and -3 to 9 up.
		/// </summary>
		private void ResetScale()
		{
			double UXmin = 0, UXmax = 0, UYmin = 0, UYmax = 0 ;
			_DM.GetSinkExtents(ref UXmin, ref UYmax, ref UXmax, ref UYmin) ;
			//UYMin is located at the cell's top left corner

			double SinkW = UXmax - UXmin ;
			double SinkH = System.Math.Abs(UYmax - UYmin) ;
			double ar = SinkW / SinkH ; //Aspect ratio

			double w, h, x , y ; //Width and height of vessel plot in user coords

			if (_sealObj.SealDrumType.Value == "Vertical" ||  _sealObj.SealDrumType.Value == "Stack Base")
			{
				// Height allows the tangent length plus three diameters, and at least twice the
				// input dipleg height. Width then follows the aspect ratio but is never under four
				// diameters; when that limit applies, height is derived again to keep the ratio.
				h = _sealObj.CalcLengthTanTan.InterfaceValue + (3 * _sealObj.CalcDiameter.InterfaceValue) ;
				if (h < 2*_sealObj.DiplegHeight.InterfaceValue)
					h = 2*_sealObj.DiplegHeight.InterfaceValue ;
				w = ar * h ;
				if (w < 4 * _sealObj.CalcDiameter.InterfaceValue)
				{
					w = 4*_sealObj.CalcDiameter.InterfaceValue;
					h = w/ar;
				}
				// x is the distance from the window's left edge to the drum's left wall, which
				// centres the drum across the width. y leaves 1.5 diameters under the bottom
				// tangent for the diameter dimension.
				x =  (w / 2) - (0.5 * _sealObj.CalcDiameter.InterfaceValue) ;
				y = 1.5 * _sealObj.CalcDiameter.InterfaceValue ;
			}
			else //Vertical Side
			{	
				_keylocbase = false ;
				// Width must cover the longer of two spans: the drum plus two diameters, or the
				// dipleg height plus the part of the drum beyond the inlet plus 1.5 diameters.
				// InNozzleLocation is taken as a fraction of the tangent length.
				double h1 = _sealObj.CalcLengthTanTan.InterfaceValue + 2 * _sealObj.CalcDiameter.InterfaceValue ;
				double h2= _sealObj.CalcDiplegHeight.InterfaceValue + _sealObj.CalcLengthTanTan.InterfaceValue  * (1 - _sealObj.InNozzleLocation.CalculationValue) ;
				h2 += 1.5 * _sealObj.CalcDiameter.InterfaceValue ;
				w = System.Math.Max(h1,h2) ;
				h = w / ar ;
				// Height is then raised, if needed, to at least two diameters and to 1.5 dipleg
				// heights above the dipleg base; each time, width is widened to keep the aspect
				// ratio.
				if (h < (2 * _sealObj.CalcDiameter.InterfaceValue))
				{
					h = 2*_sealObj.CalcDiameter.InterfaceValue ;
					w = h*ar ;
				}
				if (h < (1.5 * _sealObj.CalcDiplegHeight.InterfaceValue + _sealObj.DiplegHeightFromBase.InterfaceValue) ) 
				{
					h = 1.5 * _sealObj.CalcDiplegHeight.InterfaceValue + _sealObj.DiplegHeightFromBase.InterfaceValue ;
					w = h * ar ;
				}

				// Places the right tangent 0.75 diameters inside the right edge. Worked case L 10,
				// D 2, dipleg 3, inlet 0.5, base 1, aspect 2: w is 14, h is 7, x is 2.5 and y is
				// 2. Since 7 minus 2 is not above 7.5, the key text goes top right.
				x = w - _sealObj.CalcLengthTanTan.InterfaceValue - 0.75 * _sealObj.CalcDiameter.InterfaceValue;
				y = _sealObj.CalcDiameter.InterfaceValue ;
				// When enough height is left, the margin under the drum is doubled to hold the DLH
				// and SD key lines drawn at y = -D.
				if ( ( h - y) > _sealObj.CalcDiameter.InterfaceValue + _sealObj.DiplegHeightFromBase.InterfaceValue + 1.5 * _sealObj.CalcDiplegHeight.InterfaceValue )
				{
					_keylocbase = true ;
					y *= 2;
				}
			}
			_midX = (w / 2) - x  ;
			_DM.SetSourceExtents(0 - x , 0 - y , w - x, h - y) ;
		}

		/// <summary>
		/// Draws an upright drum with x across and y up from the bottom tangent. It covers heads,
		/// walls and dipleg; the tangent-length, dipleg-base, diameter, header, dipleg-height,
		/// liquid-level and seal-depth annotations; the outlet nozzle; and the title. "Vertical"
		/// drums get a head at each end. Any other type gets a 60 degree cone up to the outlet
		/// diameter and a bottom head standing on a skirt.
		/// </summary>
		private void DrawVerticalSeal(Graphics G)
		{
			if (_sealObj.SealDrumType.Value == "Vertical")
			{
				if (_sealObj.EndType.Value == "Ellipsoidal")
				{
					// Ellipsoidal heads are half of a 2:1 ellipse, one diameter wide and half a
					// diameter tall, so each head rises 0.25 D past its tangent. Sweeping from 180
					// through 360 draws the upper half on screen; 0 to 180 draws the lower half.
					RectangleF ellipseRect = new RectangleF(_DM.SinkFX(0.0),_DM.SinkFY(_len+0.25*_diam),_dimDiam, 0.5F*_dimDiam) ; 
					G.DrawArc(_vesselPen,ellipseRect,180,180) ;
					ellipseRect = new RectangleF(_DM.SinkFX(0.0),_DM.SinkFY(0.0+0.25*_diam),_dimDiam, 0.5F*_dimDiam) ; 
					G.DrawArc(_vesselPen,ellipseRect,0,180) ;
				}
				else if (_sealObj.EndType.Value == "Hemispherical")
				{
					// Hemispherical heads use a full D by D circle, so they reach 0.5 D past each
					// tangent.
					RectangleF ellipseRect = new RectangleF(_DM.SinkFX(0.0),_DM.SinkFY(_len+0.5*_diam),_dimDiam, _dimDiam) ; 
					G.DrawArc(_vesselPen,ellipseRect,180,180) ;
					ellipseRect = new RectangleF(_DM.SinkFX(0.0),_DM.SinkFY(0.0+0.5*_diam),_dimDiam, _dimDiam) ; 
					G.DrawArc(_vesselPen,ellipseRect,0,180) ;
				}
				else if (_sealObj.EndType.Value == "Flat")
				{
					G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(0),_DM.SinkFX(_diam),_DM.SinkFY(0)) ;
					G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(_len),_DM.SinkFX(_diam),_DM.SinkFY(_len)) ;
				}
			}
			else
			{
				double Ntid = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_sealObj.OutNozzleIntDiameter.Value);
				// The cone narrows from the drum diameter to the outlet diameter at 60 degrees
				// from horizontal. With D 2 and an outlet of 0.5, each side runs 0.75 in and tan
				// 60 times 0.75, about 1.30, up.
				double tanL = 0.5 * (_diam - Ntid );
				double tanH = System.Math.Tan(System.Math.PI/3) * tanL ;
				G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(_len),_DM.SinkFX(tanL),_DM.SinkFY(_len + tanH)) ;
				G.DrawLine(_vesselPen,_DM.SinkFX(_diam - tanL),_DM.SinkFY(_len + tanH),_DM.SinkFX(_diam),_DM.SinkFY(_len)) ;
				if (_sealObj.EndType.Value == "Ellipsoidal")
				{
					RectangleF ellipseRect = new RectangleF(_DM.SinkFX(0.0),_DM.SinkFY(0.0+0.25*_diam),_dimDiam, 0.5F*_dimDiam) ; 
					G.DrawArc(_vesselPen,ellipseRect,0,180) ;
					// A skirt runs from the bottom tangent down 0.3 D, enough to enclose the 0.25
					// D ellipsoidal head; the hemispherical case uses 0.6 D for its 0.5 D head.
					PointF[] points = {
						new PointF(_DM.SinkFX(0),_DM.SinkFY(0)),
						new PointF(_DM.SinkFX(0),_DM.SinkFY(0-0.3*_diam)),
						new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0-0.3*_diam)),
						new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0))
					} ;
					G.DrawLines(_vesselPen,points) ;

				}
				else if (_sealObj.EndType.Value == "Hemispherical")
				{
					RectangleF ellipseRect = new RectangleF(_DM.SinkFX(0.0),_DM.SinkFY(0.0+0.5*_diam),_dimDiam, _dimDiam) ; 
					G.DrawArc(_vesselPen,ellipseRect,0,180) ;
					PointF[] points = {
						new PointF(_DM.SinkFX(0),_DM.SinkFY(0)),
						new PointF(_DM.SinkFX(0),_DM.SinkFY(0-0.6*_diam)),
						new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0-0.6*_diam)),
						new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0))
					} ;
					G.DrawLines(_vesselPen,points) ;
				}
				else if (_sealObj.EndType.Value == "Flat")
				{
					G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(0),_DM.SinkFX(_diam),_DM.SinkFY(0)) ;
				}
			}
			// The walls are drawn before the dipleg, whose white fill then hides the parts of
			// walls and heads it crosses.
			G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(0),_DM.SinkFX(0),_DM.SinkFY(_len)) ;
			G.DrawLine(_vesselPen,_DM.SinkFX(_diam),_DM.SinkFY(0),_DM.SinkFX(_diam),_DM.SinkFY(_len)) ;
			// Places the dipleg's left wall so the pipe is centred on the drum axis, with its open
			// end at the dipleg height above base.
			PointF p1 = new PointF(_DM.SinkFX(0.5 * _diam - 0.5 * _hdrDiam),_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			// CreateDipleg also sets _minX and _hdrCentre, which the header and dipleg-height
			// annotations below depend on.
			GraphicsPath Path = CreateDipleg(p1) ;
			G.FillPath(Brushes.White,Path) ;
			G.DrawPath(_vesselPen,Path) ;
			//Get Tan-Tan 
			string strT = string.Format("L = {0} {1}",generics.ExtendedFormatDbl(_len,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Center;
			_stringFormat.LineAlignment = StringAlignment.Center;
			// The measured height sets the gap left in the dimension line around the text;
			// wrapping is limited to twice the diameter in pixels.
			SizeF size = G.MeasureString(strT,_dimFont,(int)(_dimDiam * 2),_stringFormat) ;
			float tanW = _dimDiam ;
			G.DrawString(strT,_dimFont,_dimBrush,_DM.SinkFX(_diam) + tanW,_DM.SinkFY(_len/2),_stringFormat);
			p1 = new PointF(_DM.SinkFX(_diam),_DM.SinkFY(_len)) ;
			PointF p2 = new PointF(_DM.SinkFX(_diam) + tanW * 1.1F,_DM.SinkFY(_len));
			G.DrawLine(_dimPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0)) ;
			p2 = new PointF(_DM.SinkFX(_diam) + tanW * 1.1F,_DM.SinkFY(0));
			G.DrawLine(_dimPen,p1,p2);
			// Each arrow runs from a tangent toward the centred text and stops 0.8 text heights
			// short of its centre, with the arrowhead on the tangent line.
			p1 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(_len)) ;
			p2 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(_len *0.5) - 0.8F * size.Height);
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(0)) ;
			p2 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(_len *0.5) + 0.8F * size.Height);
			G.DrawLine(_arrowPen,p1,p2);
			
			//get dipleg height above floor;
			tanW = _dimDiam  * 0.2F;
			// An extension line runs from the dipleg's right wall out past the drum. The two
			// arrows point inward from outside at the dipleg base and at the bottom tangent, each
			// one header width long.
			p1 = new PointF(_DM.SinkFX(_diam * 0.5 )+ _dimHdr*0.5F,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			p2 = new PointF(_DM.SinkFX(_diam) + tanW * 1.5F ,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			G.DrawLine(_dimPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			p2 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue) - _dimHdr);
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(0)) ;
			p2 = new PointF(_DM.SinkFX(_diam) + tanW,_DM.SinkFY(0) + _dimHdr);
			G.DrawLine(_arrowPen,p1,p2);
			strT = string.Format("Dipleg above base = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.DiplegHeightFromBase.InterfaceValue,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			// Near alignment starts the text left of the arrows, below the bottom tangent.
			_stringFormat.Alignment = StringAlignment.Near ;
			size = G.MeasureString(strT,_dimFont,(int)(_dimDiam * 2),_stringFormat) ;
			G.DrawString(strT,_dimFont,_dimBrush,_DM.SinkFX(_diam) + tanW * 0.5F,_DM.SinkFY(0) + _dimHdr + 0.8F *size.Height,_stringFormat) ;

			//Vessel Diameter
			strT = string.Format("D = {0} {1}",generics.ExtendedFormatDbl(_diam,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Far ;
			_stringFormat.LineAlignment = StringAlignment.Center ;
			size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat) ;
			tanW = 1.1F* size.Width/2;
			// The diameter dimension sits 0.6 D below the bottom tangent, with arrows pointing at
			// each wall from outside. The right-aligned text ends at x = -0.6 D, beyond the left
			// arrow's tail.
			G.DrawString(strT,_dimFont,_dimBrush,_DM.SinkFX(0 - _diam * 0.6),_DM.SinkFY(0-_diam*0.6),_stringFormat) ;
			p1 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0)) ;
			p2 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0 - _diam * 0.7)) ;
			G.DrawLine(_dimPen,p1,p2) ;
			p1 = new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0)) ;
			p2 = new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0 - _diam * 0.7)) ;
			G.DrawLine(_dimPen,p1,p2) ;
			p1 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0 - _diam * 0.6)) ;
			p2 = new PointF(_DM.SinkFX(0 - _diam * 0.5),_DM.SinkFY(0 - _diam * 0.6)) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			p1 = new PointF(_DM.SinkFX(_diam),_DM.SinkFY(0 - _diam * 0.6)) ;
			p2 = new PointF(_DM.SinkFX(_diam * 1.5),_DM.SinkFY(0 - _diam * 0.6)) ;
			G.DrawLine(_arrowPen,p1,p2) ;

			//inlet header diameter;
			float DX = _DM.SinkFX(0) - _minX ;
			// DX is the pixel run from the header's end to the drum's left wall. The header,
			// dipleg-height and liquid-level annotations are spaced as fractions of it, so they
			// scale with how far the header reaches out.
			tanW = DX * 0.1F ;
			// Two arrows outside the header point at its top and bottom edges; the ID label goes
			// above the upper one.
			p1 = new PointF(_minX + tanW,_hdrCentre - _dimHdr/2);
			p2 = new PointF(_minX + tanW,_hdrCentre - _dimHdr/2 - _dimHdr);
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_minX + tanW,_hdrCentre + _dimHdr/2);
			p2 = new PointF(_minX + tanW,_hdrCentre + _dimHdr/2 + _dimHdr);
			G.DrawLine(_arrowPen,p1,p2);
			// The header ID is formatted with one decimal in small-length units, unlike the
			// sig-fig lengths elsewhere.
			strT = string.Format("ID = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.InNozzleIntDiameter.InterfaceValue,"###0.0"),
				fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Center ;
			size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat) ;
			G.DrawString(strT,_dimFont,_dimBrush,_minX + tanW,_hdrCentre - 1.5F* _dimHdr - 0.8F * size.Height ,_stringFormat);
			// The flow arrow sits left of the header's end, with its arrowhead nearest the pipe so
			// it points into the header.
			p1 = new PointF(_minX - _dimHdr * 0.5F, _hdrCentre) ;
			p2 = new PointF(_minX - 2*_dimHdr , _hdrCentre) ;
			G.DrawLine(_flowPen,p1,p2);

			// The mass-flow label needs both the layout switch and a known flow; the flow is
			// converted from internal to interface units before formatting.
			if (_layout.LabelDisplay && !_sealObj.GasMassFlow.IsUnknown)
			{
				_stringFormat.Alignment = StringAlignment.Far ;
				double SealFlow = _sealObj.GasMassFlow.Value;
				string strW = string.Format("F = {0} {1}",
					generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(SealFlow),"sigfig"),
					fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol);
				SizeF s2 = G.MeasureString(strW,_labelFont,(int)_dimLen,_stringFormat);
				PointF pTip = new PointF(_minX - s2.Width,_hdrCentre) ;
				G.DrawString(strW,_labelFont,Brushes.Black,_minX - 0.5F * _dimHdr,_hdrCentre - 0.8F*s2.Height,_stringFormat) ;
			}

			//dipleg height
			tanW = DX*0.6F;
			// Dipleg height is dimensioned 0.6 DX left of the wall, from the header's lower edge
			// down to the dipleg base, with the text centred at mid dipleg height.
			strT = string.Format("Dipleg H = {0} {1}",
				generics.ExtendedFormatDbl(_diplegH,"sigfig"),
				fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Far ;
			_stringFormat.LineAlignment = StringAlignment.Center ;
			size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat);
			float diplegMidY = _DM.SinkFY(_diplegH *0.5 + _sealObj.DiplegHeightFromBase.InterfaceValue) ;
			p1 = new PointF(_DM.SinkFX(0) - tanW, _hdrCentre + _dimHdr/2);
			p2 = new PointF(_DM.SinkFX(0) - tanW,diplegMidY - 0.8F * size.Height);
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(0) - tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			p2 = new PointF(_DM.SinkFX(0) - tanW,diplegMidY + 0.8F * size.Height);
			G.DrawLine(_arrowPen,p1,p2);
			// An extension line at the dipleg base runs from the header's end to the dipleg's left
			// wall.
			p1 = new PointF(_minX,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			p2 = new PointF(_DM.SinkFX(_diam/2) - _dimHdr/2,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue)); 
			G.DrawLine(_dimPen,p1,p2);
			G.DrawString(strT,_labelFont,Brushes.Black,_DM.SinkFX(0) - DX*0.5F,diplegMidY,_stringFormat);
			
			//liquid height.
			tanW = DX*0.2F;
			// Draws the liquid level across the drum in the layout's liquid-level colour and
			// thickness, labelled LH just inside the left wall.
			p1 = new PointF(_DM.SinkFX(0),_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue)); 
			p2 = new PointF(_DM.SinkFX(_diam), _DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue));
			Pen Pen1 = new Pen(_layout.NormLLColour,_layout.NormLLThick);
			G.DrawLine(Pen1,p1,p2);
			SolidBrush LBrush = new SolidBrush(_layout.NormLLColour);
			_stringFormat.Alignment = StringAlignment.Near;
			size = G.MeasureString("LH",_labelFont,(int)(_dimDiam * 0.49),_stringFormat);
			G.DrawString("LH",_labelFont,LBrush,_DM.SinkFX(0) + 0.1F * _dimHdr,_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue) - 0.6F*size.Height,_stringFormat);
			p1 = new PointF(_DM.SinkFX(0),_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue)); 
			p2 = new PointF(_DM.SinkFX(0) - 0.4F * DX,_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue)); 
			G.DrawLine(_dimPen,p1,p2);
			// Seal-depth arrows sit 0.2 DX left of the wall; one points down at the liquid level
			// from above, the other up at the dipleg base from below.
			p1 = new PointF(_DM.SinkFX(0) - tanW,_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue)); 
			p2 = new PointF(_DM.SinkFX(0) - tanW,_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue) - _dimHdr); 
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(0) - tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue)); 
			p2 = new PointF(_DM.SinkFX(0) - tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue) + _dimHdr); 
			G.DrawLine(_arrowPen,p1,p2);
			//SealDepth
			strT = string.Format("Seal Depth = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.CalcSealDepth.InterfaceValue ,"sigfig"),
				fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Far ;
			_stringFormat.LineAlignment = StringAlignment.Center ;
			// The seal-depth text reuses the height measured for LH to sit below the lower arrow.
			G.DrawString(strT,_labelFont,Brushes.Black,_DM.SinkFX(0) - DX*0.1F,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue) + _dimHdr + 0.8F *size.Height,_stringFormat);

			//outlet
			double outDiam = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_sealObj.OutNozzleIntDiameter.Value) ;
			// Pixel width of the outlet nozzle, also used as the spacing unit for its label and
			// arrows.
			float OutletW = _DM.SinkFX(outDiam) - _DM.SinkFX(0);
			strT= string.Format("ID = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.OutNozzleIntDiameter.InterfaceValue ,"sigfig"),
				fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
			size = G.MeasureString(strT,_labelFont,(int)(_dimDiam * 0.49),_stringFormat);
			GraphicsPath nPath;
			// A vertical drum with top header entry takes its outlet out of the right wall just
			// under the top tangent. Every other case puts a vertical nozzle on the top end,
			// raised by CalculateNozzleOffset to where a pipe of the outlet diameter meets the
			// head or cone.
			if ( (_sealObj.SealDrumType.Value == "Vertical") && (_sealObj.HeaderEntry.Value == "Top"))
			{
				PointF pNoz = new PointF(_DM.SinkFX(_diam),_DM.SinkFY(_len - 0.5 * outDiam));
				// The white rectangle clears the vessel outline where the nozzle joins, before the
				// open nozzle path is drawn over it.
				G.FillRectangle(Brushes.White,_DM.SinkFX(_diam) - OutletW,_DM.SinkFY(_len - 0.5 *outDiam),2.6F*OutletW,OutletW) ;
				// CreateNozzle overwrites _hdrCentre, so it must follow the header annotations
				// above.
				nPath = CreateNozzle(pNoz,outDiam,false);
				p1 = new PointF(_DM.SinkFX(_diam) + OutletW,_DM.SinkFY(_len - 0.5 * outDiam)) ;
				p2 = new PointF(_DM.SinkFX(_diam) + OutletW,_DM.SinkFY(_len - 0.5 * outDiam) - _dimHdr) ;
				G.DrawLine(_arrowPen,p1,p2) ;
				p1 = new PointF(_DM.SinkFX(_diam) + OutletW,_DM.SinkFY(_len - 1.5 * outDiam)) ;
				p2 = new PointF(_DM.SinkFX(_diam) + OutletW,_DM.SinkFY(_len - 1.5 * outDiam) + _dimHdr) ;
				G.DrawLine(_arrowPen,p1,p2) ;
				_stringFormat.Alignment = StringAlignment.Near ;
				G.DrawString(strT,_labelFont,Brushes.Black,_DM.SinkFX(_diam) + OutletW * 0.6F,_DM.SinkFY(_len - 0.5 * outDiam) - _dimHdr - 0.2F * size.Height,_stringFormat) ;
			}
			else
			{
				double NozzDx = CalculateNozzleOffset(outDiam) ;
				PointF pNoz = new PointF(_DM.SinkFX((_diam - outDiam)*0.5),_DM.SinkFY(_len + NozzDx));
				G.FillRectangle(Brushes.White,_DM.SinkFX((_diam - outDiam) * 0.5),_DM.SinkFY(_len + NozzDx) - 2* OutletW,OutletW,2.1F*OutletW) ;
				nPath = CreateNozzle(pNoz,outDiam,true);
				p1 = new PointF(_DM.SinkFX((_diam - outDiam) * 0.5),_DM.SinkFY(_len + NozzDx) -OutletW) ;
				p2 = new PointF(_DM.SinkFX((_diam - outDiam) * 0.5) - _dimHdr ,_DM.SinkFY(_len + NozzDx) -OutletW) ;
				G.DrawLine(_arrowPen,p1,p2) ;
				p1 = new PointF(_DM.SinkFX((_diam + outDiam) * 0.5  ),_DM.SinkFY(_len + NozzDx) -OutletW) ;
				p2 = new PointF(_DM.SinkFX((_diam + outDiam) * 0.5) + _dimHdr,_DM.SinkFY(_len + NozzDx) -OutletW) ;
				G.DrawLine(_arrowPen,p1,p2) ;
				_stringFormat.Alignment = StringAlignment.Near ;
				G.DrawString(strT,_labelFont,Brushes.Black,_DM.SinkFX((_diam + outDiam) * 0.5  )+ 1.2F* OutletW,_DM.SinkFY(_len + NozzDx) -OutletW,_stringFormat) ;
			}

			//end of items that change wen horizontal or vertical
			G.DrawPath(_vesselPen,nPath) ;
		
			// Centres the title on _midX, one title-font height down from the top of the drawing
			// surface.
			if (_layout.TitleDisplay)
			{
				_stringFormat.Alignment = StringAlignment.Center ;
				size = G.MeasureString(_sealObj.Name,_titleFont) ;
				G.DrawString(_sealObj.Name,_titleFont,Brushes.Black,_DM.SinkFX(_midX),size.Height,_stringFormat) ;
			}

		}

		/// <summary>
		/// Draws a drum lying along x from 0 to L, with y up from its bottom. It covers heads and
		/// shell; the tangent-length, diameter, header, flow, dipleg-base, liquid-level, DLH and SD
		/// annotations; the outlet on the top right; the key text; and finally the dipleg. The
		/// dipleg path is built early because the annotations need _minX. It is filled and outlined
		/// last so its white fill covers the liquid line and shell where they cross it.
		/// </summary>
		private void DrawHorizontalSeal(Graphics G)
		{
			SizeF size ;
			PointF p1, p2 ;
			float tanW, tanH ;

			
			if (_sealObj.EndType.Value == "Ellipsoidal")
			{
				// Heads are half ellipses centred on each tangent: sweeping 90 to 270 gives the
				// left half, 270 to 450 the right. Ellipsoidal heads are 0.5 D wide, hemispherical
				// ones D wide.
				RectangleF ellipseRect = new RectangleF(_DM.SinkFX(-0.25*_diam),_DM.SinkFY(_diam), 0.5F*_dimDiam,_dimDiam) ; 
				G.DrawArc(_vesselPen,ellipseRect,90,180) ;
				ellipseRect = new RectangleF(_DM.SinkFX(_len - 0.25*_diam),_DM.SinkFY(_diam), 0.5F*_dimDiam, _dimDiam) ; 
				G.DrawArc(_vesselPen,ellipseRect,270,180) ;
			}
			else if (_sealObj.EndType.Value == "Hemispherical")
			{
				RectangleF ellipseRect = new RectangleF(_DM.SinkFX(-0.50*_diam),_DM.SinkFY(_diam), _dimDiam, _dimDiam) ; 
				G.DrawArc(_vesselPen,ellipseRect,90,180) ;
				ellipseRect = new RectangleF(_DM.SinkFX(_len - 0.5*_diam),_DM.SinkFY(_diam), _dimDiam, _dimDiam) ; 
				G.DrawArc(_vesselPen,ellipseRect,270,180) ;
			}
			else if (_sealObj.EndType.Value == "Flat")
			{
				G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(0),_DM.SinkFX(0),_DM.SinkFY(_diam)) ;
				G.DrawLine(_vesselPen,_DM.SinkFX(_len),_DM.SinkFY(0),_DM.SinkFX(_len),_DM.SinkFY(_diam)) ;

			}
			G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(0),_DM.SinkFX(_len),_DM.SinkFY(0)) ;
			G.DrawLine(_vesselPen,_DM.SinkFX(0),_DM.SinkFY(_diam),_DM.SinkFX(_len),_DM.SinkFY(_diam)) ;

			//Draw dipleg;
			double x = _sealObj.InNozzleLocation.CalculationValue * _len ;
			// InNozzleLocation is a fraction of the tangent length; e.g. 0.5 on a 10-unit drum
			// puts the dipleg centre at x 5. The start point is shifted left by half the header
			// width so the pipe is centred there.
			PointF pLL = new PointF(_DM.SinkFX(x)- _dimHdr/2,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue)); 
			GraphicsPath Path = CreateDipleg(pLL); 
			//Tan-Tan mark
			p1 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0)) ; 
			// Extension lines hang 0.8 D in pixels below the bottom at each tangent.
			p2 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0) + 0.8F * _dimDiam) ;
			G.DrawLine(_dimPen,p1,p2) ;
			p1 = new PointF(_DM.SinkFX(_len),_DM.SinkFY(0)) ; 
			p2 = new PointF(_DM.SinkFX(_len),_DM.SinkFY(0) + 0.8F * _dimDiam) ;
			G.DrawLine(_dimPen,p1,p2) ;
			string strT = string.Format("L = {0} {1}",
			generics.ExtendedFormatDbl(_len,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			p1 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0) + 0.7F * _dimDiam) ; 
			p2 = new PointF(_DM.SinkFX( _len * 0.2),_DM.SinkFY(0) + 0.7F * _dimDiam) ;
			_stringFormat.Alignment = StringAlignment.Center ;
			_stringFormat.LineAlignment = StringAlignment.Center ;
			size = G.MeasureString(strT,_dimFont,(int)(_dimLen * 0.8),_stringFormat) ;
			// Each arrow fills half of what is left of 90 percent of the length after the text.
			// E.g. 500 pixels and 100-pixel text give 175-pixel arrows, drawn from each tangent
			// mark toward the text with their heads on the marks.
			tanH = (float)((0.90 * _dimLen - size.Width)/2);
			G.DrawString(strT,_dimFont,_dimBrush,_DM.SinkFX(_len /2),_DM.SinkFY(0) + 0.7F * _dimDiam,_stringFormat);
			p1 = new PointF(_DM.SinkFX(0), _DM.SinkFY(0) + 0.7F * _dimDiam);
			p2 = new PointF(_DM.SinkFX(0) + tanH,_DM.SinkFY(0) + 0.7F * _dimDiam); 
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(_len), _DM.SinkFY(0) + 0.7F * _dimDiam);
			p2 = new PointF(_DM.SinkFX(_len) - tanH,_DM.SinkFY(0) + 0.7F * _dimDiam); 
			G.DrawLine(_arrowPen,p1,p2);
			strT = string.Format("D = {0} {1}",
				generics.ExtendedFormatDbl(_diam,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			size = G.MeasureString(strT,_dimFont,(int)(_dimLen * 0.8),_stringFormat) ;
			_stringFormat.Alignment = StringAlignment.Far ;
			// tanH is reused as the pixel x of the diameter dimension, 0.6 D left of the drum and
			// cut to a whole pixel. Arrows run from the bottom and top lines toward mid height,
			// where the right-aligned text fills the gap they leave.
			tanH = (int)_DM.SinkFX(0 - 0.6 * _diam);
			G.DrawString(strT,_dimFont,_dimBrush,tanH + 0.2F * size.Height,_DM.SinkFY(_diam /2),_stringFormat);
			p1 = new PointF(_DM.SinkFX(0 - 0.8 * _diam),_DM.SinkFY(0)) ;
			p2 = new PointF(_DM.SinkFX(0),_DM.SinkFY(0)) ;
			G.DrawLine(_dimPen,p1,p2);
			p1 = new PointF(_DM.SinkFX(0 - 0.8 * _diam),_DM.SinkFY(_diam)) ;
			p2 = new PointF(_DM.SinkFX(0),_DM.SinkFY(_diam)) ;
			G.DrawLine(_dimPen,p1,p2);
			p1 = new PointF(tanH ,_DM.SinkFY(0));
			p2 = new PointF(tanH , _DM.SinkFY(_diam /2) + size.Height) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			p1 = new PointF(tanH ,_DM.SinkFY(_diam));
			p2 = new PointF(tanH , _DM.SinkFY(_diam /2) - size.Height) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			//inlet header diameter;
			float DX = pLL.X - _minX ;
			// Here DX is measured from the header's end to the dipleg's left wall rather than to
			// the drum.
			tanW = DX * 0.1F ;
			p1 = new PointF(_minX + tanW,_hdrCentre - _dimHdr/2);
			p2 = new PointF(_minX + tanW,_hdrCentre - _dimHdr/2 - _dimHdr);
			G.DrawLine(_arrowPen,p1,p2);
			p1 = new PointF(_minX + tanW,_hdrCentre + _dimHdr/2);
			p2 = new PointF(_minX + tanW,_hdrCentre + _dimHdr/2 + _dimHdr);
			G.DrawLine(_arrowPen,p1,p2);
			strT = string.Format("ID = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.InNozzleIntDiameter.InterfaceValue,"###0.0"),
				fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Center ;
			size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat) ;
			G.DrawString(strT,_dimFont,_dimBrush,_minX + tanW,_hdrCentre - 1.5F* _dimHdr - 0.8F * size.Height ,_stringFormat);
			p1 = new PointF(_minX - _dimHdr * 0.5F, _hdrCentre) ;
			p2 = new PointF(_minX - 2*_dimHdr , _hdrCentre) ;
			G.DrawLine(_flowPen,p1,p2);
			if (_layout.LabelDisplay && !_sealObj.GasMassFlow.IsUnknown)
			{
				_stringFormat.Alignment = StringAlignment.Far ;
				double SealFlow = _sealObj.GasMassFlow.Value;
				string strW = string.Format("F = {0} {1}",
					generics.ExtendedFormatDbl(fswFlaresim.UnitMgr.MassFlow.ConvertToInterfaceUnits(SealFlow),"sigfig"),
					fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol);
				SizeF s2 = G.MeasureString(strW,_labelFont,(int)_dimLen,_stringFormat);
				p2 = new PointF(_minX - s2.Width,_hdrCentre) ;
				G.DrawString(strW,_labelFont,Brushes.Black,_minX - 0.5F * _dimHdr,_hdrCentre - 0.8F*s2.Height,_stringFormat) ;
			}
			// When the flow label is shown, p2 has been moved to the label's left end, so this
			// stroke lengthens the flow line under the label; otherwise it retraces the first one.
			G.DrawLine(_flowPen,p1,p2);

			if (_layout.TitleDisplay)
			{
				_stringFormat.Alignment = StringAlignment.Center ;
				size = G.MeasureString(_sealObj.Name,_titleFont) ;
				G.DrawString(_sealObj.Name,_titleFont,Brushes.Black,_DM.SinkFX(_midX),size.Height,_stringFormat) ;
			}
			// The outlet stands on the top shell 1.5 outlet diameters in from the right tangent;
			// its white rectangle erases the shell line under the opening.
			double outDiam = fswFlaresim.UnitMgr.Length.ConvertToInterfaceUnits(_sealObj.OutNozzleIntDiameter.Value) ;
			float OtlW = _DM.SinkFX(outDiam) - _DM.SinkFX(0);
			strT = string.Format("ID = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.OutNozzleIntDiameter.InterfaceValue ,"sigfig"),
				fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
			size = G.MeasureString(strT,_labelFont,(int)(_dimDiam * 0.49),_stringFormat) ;
			PointF pNoz = new PointF(_DM.SinkFX(_len - outDiam*1.5),_DM.SinkFY(_diam));
			G.FillRectangle(Brushes.White,pNoz.X,pNoz.Y-2*OtlW,OtlW,2.1F*OtlW) ;
			// CreateNozzle replaces _hdrCentre here; no header annotation follows.
			GraphicsPath nPath = CreateNozzle(pNoz,outDiam,true);
			p1 = new PointF(pNoz.X, pNoz.Y - OtlW) ;
			p2 = new PointF(pNoz.X - _dimHdr ,pNoz.Y - OtlW ) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			// An extension from the left arrow's tail rises to the ID label placed above the
			// nozzle's left side.
			p1 = new PointF(pNoz.X - _dimHdr,pNoz.Y - 2.3F * OtlW) ;
			G.DrawLine(_dimPen,p2,p1) ;
			p1 = new PointF(pNoz.X + OtlW ,pNoz.Y - OtlW) ;
			p2 = new PointF(pNoz.X + OtlW + _dimHdr,pNoz.Y - OtlW) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			_stringFormat.Alignment = StringAlignment.Near ;
			G.DrawString(strT,_labelFont,Brushes.Black,pNoz.X - _dimHdr - 0.2F * size.Height,pNoz.Y - 2.3F * OtlW - 0.3F * size.Height,_stringFormat);
			G.DrawPath(_vesselPen,nPath) ;
			//dipleg height
			tanW = pLL.X + _dimHdr + 0.5F * _dimHdr;
			p1 = new PointF(pLL.X + _dimHdr ,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue)) ;
			p2 = new PointF(pLL.X + 2 * _dimHdr,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue)) ;
			G.DrawLine(_dimPen,p1,p2) ;
			p1 = new PointF(tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue)) ;
			p2 = new PointF(tanW,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue) - 0.2F * _dimDiam) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			p1 = new PointF(tanW,_DM.SinkFY(0)) ;
			p2 = new PointF(tanW,_DM.SinkFY(0) + 0.2F * _dimDiam) ;
			G.DrawLine(_arrowPen,p1,p2) ;
			strT = string.Format("Dipleg above base = {0} {1}",
				generics.ExtendedFormatDbl(_sealObj.DiplegHeightFromBase.InterfaceValue,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
			_stringFormat.Alignment = StringAlignment.Center ;
			size = G.MeasureString(strT,_dimFont,(int)(_dimDiam * 2),_stringFormat);
			// The centred label switches to left or right alignment at a tangent when it would
			// otherwise spill past either end of the drum.
			if (tanW - size.Width/2 < _DM.SinkFX(0))
			{
				_stringFormat.Alignment = StringAlignment.Near;
				tanW = _DM.SinkFX(0) + 0.2F * size.Height ;
			}
			else if (tanW + size.Width/2 > _DM.SinkFX(_len))
			{
				_stringFormat.Alignment = StringAlignment.Far ;
				tanW = _DM.SinkFX(_len) - 0.2F * size.Height ;
			}
			G.DrawString(strT,_dimFont,_dimBrush,tanW,_DM.SinkFY(0) + 0.2F * _dimDiam + 0.3F * size.Height,_stringFormat) ;
			//liquid height.
			double Ollen = System.Math.Abs(0.5 * _diam - _sealObj.CalcLiquidHeight.InterfaceValue) * 2;
			// The liquid line reaches the head walls. Ollen is twice the level's distance from the
			// axis, treated as a chord so CalculateNozzleOffset returns the head's depth at that
			// level. With a hemispherical D 2 and a level of 0.6, Ollen is 0.8 and the line
			// extends about 0.92 past each tangent.
			double Ldx = CalculateNozzleOffset(Ollen) ;
			p1 = new PointF(_DM.SinkFX(0 - Ldx),_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue)); 
			p2 = new PointF(_DM.SinkFX(_len + Ldx), _DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue));
			Pen Pen1 = new Pen(_layout.NormLLColour,_layout.NormLLThick);
			G.DrawLine(Pen1,p1,p2);
			SolidBrush LBrush = new SolidBrush(_layout.NormLLColour);
			_stringFormat.Alignment = StringAlignment.Far ;
			size = G.MeasureString("LH",_labelFont,(int)(_dimDiam * 0.49),_stringFormat); 
			G.DrawString("LH",_labelFont,LBrush,_DM.SinkFX(_len) - 0.1F * _dimHdr,_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue) - 0.6F*size.Height,_stringFormat);
			//write dipleg height from base and dipleg height based on where inlet dipleg is located
			tanW = pLL.X - DX *0.4F ;
			// By default DLH is dimensioned 0.4 DX and SD 0.2 DX left of the dipleg.
			tanH = pLL.X - DX * 0.2F ;
			_stringFormat.Alignment = StringAlignment.Center ;
			_stringFormat.LineAlignment = StringAlignment.Center ;
			strT = string.Format("DLH",Array.Empty<object>()); 
			size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat); 
			// If half of DX would reach past the left tangent, both dimensions move right of the
			// dipleg, with extension lines from its top and its base drawn out to them.
			if (pLL.X - 0.5F * DX < _DM.SinkFX(0))
			{
				p2 = new PointF(pLL.X, _DM.SinkFY(_diplegH + _sealObj.DiplegHeightFromBase.InterfaceValue));
				p1 = new PointF(pLL.X + _dimHdr + 0.6F *DX, p2.Y); 
				G.DrawLine(_dimPen,p2,p1);
				p2 = new PointF(pLL.X + _dimHdr, pLL.Y);
				p1 = new PointF(pLL.X + _dimHdr + 0.6F *DX, p2.Y); 
				G.DrawLine(_dimPen,p2,p1);
				tanW = pLL.X + _dimHdr + 0.5F *DX;
				tanH = pLL.X + _dimHdr + 0.3F *DX;
			}
			else
			{
				p1 = new PointF(pLL.X, pLL.Y);
				p2 = new PointF(pLL.X - 0.6F *DX, p1.Y); 
				G.DrawLine(_dimPen,p1,p2);
			}

			// The DLH label sits one text height below the top shell. Its two arrows come down
			// from the dipleg top and up from the base, with heads on those levels.
			float yPoint = _DM.SinkFY(_diam) + size.Height ;
			p2 = new PointF(tanW, _DM.SinkFY(_diplegH + _sealObj.DiplegHeightFromBase.InterfaceValue));
			p1 = new PointF(tanW,yPoint - 0.5F * size.Height); 
			G.DrawLine(_arrowPen,p2,p1);
			p2 = new PointF(tanW, pLL.Y);
			p1 = new PointF(tanW,yPoint + 0.5F * size.Height); 
			G.DrawLine(_arrowPen,p2,p1);
			G.DrawString(strT,_labelFont,Brushes.Black,tanW,yPoint,_stringFormat);
			// SD arrows, each half the base height long, point up at the dipleg base from below
			// and down at the liquid level from above. The SD label sits above the upper arrow.
			p2 = new PointF(tanH , _DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue));
			p1 = new PointF(tanH ,_DM.SinkFY(_sealObj.DiplegHeightFromBase.InterfaceValue/2));
			G.DrawLine(_arrowPen,p2,p1) ;
			p2 = new PointF(tanH, _DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue));
			p1 = new PointF(tanH ,_DM.SinkFY(_sealObj.CalcLiquidHeight.InterfaceValue + _sealObj.DiplegHeightFromBase.InterfaceValue/2));
			G.DrawLine(_arrowPen,p2,p1) ;			
			strT = string.Format("SD",Array.Empty<object>()); 
			G.DrawString(strT,_labelFont,Brushes.Black,tanH,p1.Y - 0.5F * size.Height,_stringFormat);
			// When ResetScale left room, the full DLH and SD values go under the drum at y = -D,
			// starting from the header's end. Otherwise they are right-aligned half a diameter
			// past the right tangent, three and four text heights from the top.
			if (_keylocbase)
			{
				_stringFormat.Alignment = StringAlignment.Near ;
				strT = string.Format("Dipleg Height (DLH) = {0} {1}",
				generics.ExtendedFormatDbl(_diplegH,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
				size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat) ;
				G.DrawString(strT,_labelFont,Brushes.Black,_minX,_DM.SinkFY(0 - _diam),_stringFormat);
				strT = string.Format("Seal Depth (SD) = {0} {1}",
					generics.ExtendedFormatDbl(_sealObj.CalcSealDepth.InterfaceValue,"sigfig"),fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);

				G.DrawString(strT,_labelFont,Brushes.Black,_minX,_DM.SinkFY(0 - _diam) + size.Height,_stringFormat);
			}
			else
			{
				_stringFormat.Alignment = StringAlignment.Far ;
				strT = string.Format("Dipleg Height (DLH) = {0} {1}",
					generics.ExtendedFormatDbl(_diplegH,"sigfig"),fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol);
				size = G.MeasureString(strT,_dimFont,(int)_dimLen,_stringFormat) ;
				yPoint = _DM.SinkFX(_len + 0.5 *_diam) ;
				G.DrawString(strT,_labelFont,Brushes.Black,yPoint,3 * size.Height,_stringFormat);
				strT = string.Format("Seal Depth (SD) = {0} {1}",
					generics.ExtendedFormatDbl(_sealObj.CalcSealDepth.InterfaceValue,"sigfig"),fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol);
				

				G.DrawString(strT,_labelFont,Brushes.Black,yPoint,4 * size.Height,_stringFormat);
			}
			G.FillPath(Brushes.White,Path) ;
			G.DrawPath(_vesselPen,Path) ;

		}

		/// <summary>
		/// Returns how far above a tangent line a pipe of the given diameter, centred on the drum
		/// axis, meets the end. It uses the 60 degree cone for stack-base drums, an ellipse with
		/// semi-axes D/2 and D/4 for ellipsoidal heads, a circle of radius D/2 for hemispherical
		/// heads, and 0 otherwise. With D 2 and a 0.5 pipe, the ellipsoid gives about 0.48 and the
		/// hemisphere about 0.97. A pipe wider than D gives NaN for either curved head.
		/// </summary>
		private double CalculateNozzleOffset(double NozzleDiam)
		{
			if (_sealObj.SealDrumType.Value == "Stack Base")
			{
				double tanL = 0.5 * (_diam - NozzleDiam ) ;
				return System.Math.Tan(System.Math.PI/3) * tanL ;
			}

			if (_sealObj.EndType.Value == "Ellipsoidal")
			{
				double ko = _diam * _diam ; 
				return System.Math.Sqrt(_diam/4 * (_diam/4) * (1 - NozzleDiam* NozzleDiam/ko)) ;

			}
			if (_sealObj.EndType.Value == "Hemispherical")
			{
				double Radius = _diam/2 ; 
				return System.Math.Cos(System.Math.Asin(NozzleDiam/2 / Radius))*Radius ;
			}
			return 0 ;
		}
		/// <summary>
		/// Builds the closed inlet-pipe outline in pixels, starting from Start, the lower left of
		/// its open end. It has a four-tooth sawtooth across the open end, the right wall up, outer
		/// and inner bends sharing one centre, the header run to _minX, and an S-shaped break
		/// across the header's end. Bend radius is the header width times InNozzleBendRatio, so the
		/// vertical leg is the dipleg height less that radius. It sets _minX and _hdrCentre for the
		/// callers' annotations.
		/// </summary>
		private GraphicsPath CreateDipleg(PointF Start)
		{
			GraphicsPath Path = new GraphicsPath() ;
			float mX = 0.25F*_dimHdr ;
			float my = mX/2;
			PointF[] points = {
				Start,
				new PointF(Start.X,Start.Y + mX),
				new PointF(Start.X + my,Start.Y),
				new PointF(Start.X + mX,Start.Y + mX),
				new PointF(Start.X + mX + my,Start.Y),
				new PointF(Start.X + 2*mX,Start.Y + mX),
				new PointF(Start.X + 2*mX + my,Start.Y),
				new PointF(Start.X + 3*mX,Start.Y + mX),
				new PointF(Start.X + 3*mX + my,Start.Y),
				new PointF(Start.X + 4*mX,Start.Y + mX),
				new PointF(Start.X + 4*mX,Start.Y)
			} ;
			Path.AddLines(points) ;
			float Bender = _dimHdr * (float)_sealObj.InNozzleBendRatio.Value ;
			float H = _dimDipleg - Bender ;
			Path.AddLine(Start.X + _dimHdr,Start.Y,Start.X + _dimHdr,Start.Y - H) ;
			float W = Bender + _dimHdr ;
			RectangleF rr = new RectangleF(Start.X - Bender - W,Start.Y - H - W,2*W,2*W) ;
			Path.AddArc(rr,0,-90) ;
			// The header run is half the vertical leg. For non-horizontal drums whose header would
			// still end beyond 75 percent of the wall's pixel x, it is doubled. E.g. Start.X 200,
			// bend 10 and leg 100 give 140; with the wall at 150 that exceeds 112.5, so _minX
			// becomes 90.
			_minX = Start.X - Bender - H/2 ;
			if ((_sealObj.SealDrumType.Value != "Horizontal") && ( _minX > 0.75 * _DM.SinkFX(0) ))
				_minX -= H/2 ;
			Path.AddLine(Start.X - Bender,Start.Y - H - W , _minX,Start.Y - H - W) ;
			//Inlet header
			float dR = _dimHdr / 2 ;
			// Each break arc spans half the header width with a bow of a tenth of it. re is the
			// circle radius for that chord and bow (chord squared over eight bows, plus half the
			// bow), and Theta is the arc's angle in degrees. With a 20-pixel header: chord 10, bow
			// 2, radius 7.25, Theta about 87 degrees.
			float dr = _dimHdr/10 ;
			float re = 0.5F * ((dR*dR/(4*dr) + dr)) ;
			float Theta = 2 * (float)System.Math.Asin(dR/(2*re)) * 57.29578F ;
			// The header's centre line lies halfway between the run's top edge and its bottom
			// edge, one header width lower.
			_hdrCentre = Start.Y - H - W + _dimHdr/2;
			rr = new RectangleF(_minX-dr,_hdrCentre - _dimHdr/4 - re ,2*re,2*re) ;
			Path.AddArc(rr,180+Theta/2,-Theta) ;
			rr = new RectangleF(_minX+dr-2*re,_hdrCentre + _dimHdr/4 -re ,2*re,2*re) ;
			Path.AddArc(rr,360-Theta/2,Theta) ;
			// Traces the header's bottom edge back to the inner bend, then the left wall down to
			// Start; CloseAllFigures joins the last point to the first.
			Path.AddLine(_minX,Start.Y - H - Bender , Start.X - Bender , Start.Y - H - Bender) ;
			rr = new RectangleF(Start.X - 2*Bender,Start.Y - _dimDipleg ,2*Bender,2*Bender) ;
			Path.AddArc(rr,270,90) ;
			Path.AddLine(Start.X,Start.Y - H, Start.X,Start.Y) ;
			Path.CloseAllFigures();
			return Path;
		}
		/// <summary>
		/// Builds an open outlet outline two widths long from Start, with an S-shaped break at its
		/// free end using the same chord-and-bow arcs as the header. Vertical nozzles rise from
		/// Start as their lower left corner; horizontal ones run right from Start as their upper
		/// left corner. It overwrites _hdrCentre with the nozzle's centre x or y. The path is left
		/// open, so no line is drawn across the side joined to the vessel.
		/// </summary>
		private GraphicsPath CreateNozzle(PointF Start, double NozDiam, bool IsVertical)
		{
			GraphicsPath Path = new GraphicsPath() ;
			float oW = _DM.SinkFX(NozDiam) - _DM.SinkFX(0);
			if (IsVertical)
			{
				Path.AddLine(Start.X ,Start.Y, Start.X,Start.Y - 2*oW) ;
				float dR = oW / 2 ;
				
				float dr = oW / 10 ;
				float re = 0.5F * ((dR*dR/(4*dr) + dr)) ;
				float Theta = 2 * (float)System.Math.Asin(dR/(2*re)) * 57.29578F ;
				_hdrCentre = Start.X + oW/2;
				RectangleF rr = new RectangleF(_hdrCentre - oW/4 - re,Start.Y - 2*oW - dr ,2*re,2*re) ;
				Path.AddArc(rr,270 - Theta/2,Theta) ;
				rr = new RectangleF(_hdrCentre + oW/4 -re,Start.Y - 2*oW +dr -2*re,2*re,2*re) ;
				Path.AddArc(rr,90 + Theta/2,-Theta) ;
				Path.AddLine(Start.X + oW ,Start.Y - 2* oW,Start.X + oW, Start.Y) ;
			}
			else
			{
				Path.AddLine(Start.X ,Start.Y, Start.X + 2*oW,Start.Y) ;
				float dR = oW / 2 ;
				
				float dr = oW / 10 ;
				float re = 0.5F * ((dR*dR/(4*dr) + dr)) ;
				float Theta = 2 * (float)System.Math.Asin(dR/(2*re)) * 57.29578F ;
				_hdrCentre = Start.Y + oW/2;
				RectangleF rr = new RectangleF(Start.X + 2*oW + dr -2*re ,_hdrCentre - oW/4 - re,2*re,2*re) ;
				Path.AddArc(rr,(360- Theta/2),Theta) ;
				rr = new RectangleF(Start.X + 2*oW -dr ,_hdrCentre + oW/4 -re,2*re,2*re) ;
				Path.AddArc(rr,180+Theta/2,-Theta) ;
				Path.AddLine(Start.X + 2* oW,Start.Y + oW,Start.X, Start.Y + oW) ;
			}
			return Path ;
		}
		#endregion ;
		#endregion;
		}
}
