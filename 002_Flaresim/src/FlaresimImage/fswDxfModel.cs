/*
 * Wraps a WW.Cad DxfModel so that drawing code can emit CAD entities using GDI-style arguments.
 * DashStyle, System.Drawing colours, StringFormat alignment and integer pen widths are translated
 * into DXF line types, RGB entity colours, text alignment and line weights. UL must be set first,
 * because setting it creates and registers the four custom dash patterns scaled by it, and it also
 * scales text height. A layer is chosen by name through AddLayer or SetActiveLayer, and each Draw
 * method tags its entity with whatever layer is active at that moment. Save writes the accumulated
 * model as DXF or DWG, chosen by file extension.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using WW;
using WW.Math;
using WW.Cad.Drawing;
using WW.Cad.Drawing.GDI;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;

using Color = System.Drawing.Color;

namespace Flaresim.FlaresimImage
{
	public class fswDxfModel
	{
		/// <summary>
		/// Model that receives every line type, layer and entity; it is exposed read-only through M
		/// and released in Dispose.
		/// </summary>
		private DxfModel _M;
		/// <summary>
		/// Layer stamped on each new entity; it is null when the last name lookup found nothing.
		/// </summary>
		private DxfLayer _activeLayer;

		/// <summary>
		/// Unit length that scales both the dash patterns and every text height.
		/// </summary>
		private double _uL;
		private DxfLineType _dotted;
		private DxfLineType _dashed;
		private DxfLineType _dashdot;
		private DxfLineType _dashdotdot;

		public fswDxfModel()
		{
			_M = new DxfModel();
		}

		public DxfModel M
		{
			get {return _M;}
		}
		
		public double UL
		{
			get {return _uL;}
			// Each assignment builds a fresh set of line types from the new value and adds it to
			// the model. Until UL is set, the pattern fields are null, so dashed styles fall back
			// to the default line type.
			set {_uL = value; InitialiseEntities();}
		}

		public DxfLineType Dotted
		{
			get {return _dotted;}
		}

		public DxfLineType Dashed
		{
			get {return _dashed;}
		}

		public DxfLineType DashDot
		{
			get {return _dashdot;}
		}

		public DxfLineType DashDotDot
		{
			get {return _dashdotdot;}
		}
		
		/// <summary>
		/// The extension test ignores case, and a name ending in neither .dxf nor .dwg writes
		/// nothing.
		/// </summary>
		public void Save(string FileName)
		{
			if (FileName.ToLower().EndsWith(".dxf"))
			{
				DxfWriter.Write(FileName, _M, false);
			}
			else if (FileName.ToLower().EndsWith(".dwg"))
			{
				DwgWriter.Write(FileName, _M);
			}
		}

		public void Dispose()
		{
			_M.Dispose();
			_dotted.Dispose();
			_dashed.Dispose();
			_dashdot.Dispose();
			_dashdotdot.Dispose();
		}

		private void InitialiseEntities()
		{
			// Each array alternates line and gap entries, as the inline notes mark, and every
			// entry is a multiple of _uL; for example, UL = 10 gives the dash pattern -3, 7.
			double[] P = new double[2];

			P[0] = -0.5 * _uL;			// Line
			P[1] = 0.0;					// Gap
			_dotted = new DxfLineType("FS-Dot", P);
			_M.LineTypes.Add(_dotted);

			P = new double[2];
			P[0] = -0.3 * _uL;			// Line
			P[1] = 0.7 * _uL;			// Gap
			_dashed = new DxfLineType("FS-Dash", P);
			_M.LineTypes.Add(_dashed);

			P = new double[4];
			P[0] = -0.3 * _uL;			// Line
			P[1] = 0.4 * _uL;			// Gap
			P[2] = -0.3 * _uL;			// Line
			P[3] = 0.0;					// Gap
			_dashdot = new DxfLineType("FS-DashDot", P);
			_M.LineTypes.Add(_dashdot);

			P = new double[6];
			P[0] = -0.2 * _uL;			// Line
			P[1] = 0.4 * _uL;			// Gap
			P[2] = -0.2 * _uL;			// Line
			P[3] = 0.0;					// Gap
			P[4] = -0.2 * _uL;			// Line
			P[5] = 0.0;					// Gap
			_dashdotdot = new DxfLineType("FS-DashDotDot", P);
			_M.LineTypes.Add(_dashdotdot);
		}

		/// <summary>
		/// If a layer of this name already exists it is reused and Colour is ignored. Only a new
		/// layer gets a colour, and Color.Transparent leaves that colour unset.
		/// </summary>
		public void AddLayer(string LayerName, Color Colour)
		{
			SetActiveLayer(LayerName);
			if (_activeLayer == null)
			{
				DxfLayer L = new DxfLayer(LayerName);
				if (Colour != Color.Transparent)
				{
					L.Color = WW.Cad.Model.Color.CreateFromRgb(Colour.ToArgb());
				}
				_M.Layers.Add(L);
				_activeLayer = L;
			}
		}

		public void SetActiveLayer(string LayerName)
		{
			try
			{
				// The indexer lookup is relied on to throw for an unknown name, and the catch
				// turns that into a null active layer.
				_activeLayer = _M.Layers[LayerName];
			}
			catch (Exception)
			{
				_activeLayer = null;
			}
		}

		public void DrawRectangle(double Xmin, double Ymin, double Xmax, double Ymax)
		{
			// Vertices run clockwise from the top-left corner through top-right and bottom-right,
			// and Closed adds the edge back to the start.
			DxfPolyline3D Q = new DxfPolyline3D();
			Q.Vertices.AddRange(new DxfVertex3D[] {
				new DxfVertex3D(Xmin, Ymax, 0.0),
				new DxfVertex3D(Xmax, Ymax, 0.0),
				new DxfVertex3D(Xmax, Ymin, 0.0),
				new DxfVertex3D(Xmin, Ymin, 0.0)});
			Q.Closed = true;
			Q.Layer = _activeLayer;
			_M.Entities.Add(Q);
		}

		public void DrawLine(double X1, double Y1, double X2, double Y2, DashStyle DS)
		{
			// Solid and any unmapped style give null, so the line keeps its default line type
			// instead of one of the custom patterns.
			DxfLineType LT = GetLineType(DS);
			Point3D P = new Point3D(X1, Y1, 0.0);
			Point3D Q = new Point3D(X2, Y2, 0.0);
			DxfLine L = new DxfLine(P, Q);

			L.Layer = _activeLayer;
			if (LT != null) {L.LineType = LT;}

			_M.Entities.Add(L);
		}

		public void DrawLine(double X1, double Y1, double X2, double Y2, DashStyle DS, Color TheColour)
		{
			DxfLineType LT = GetLineType(DS);
			Point3D P = new Point3D(X1, Y1, 0.0);
			Point3D Q = new Point3D(X2, Y2, 0.0);
			DxfLine L = new DxfLine(P, Q);

			L.Layer = _activeLayer;
			if (LT != null) {L.LineType = LT;}
			// The colour from ToArgb is set on this line only, as an entity colour over the
			// layer's colour.
			L.Color = WW.Cad.Model.Entities.EntityColor.CreateFromRgb(TheColour.ToArgb());

			_M.Entities.Add(L);

		}

		public void DrawLine(double X1, double Y1, double X2, double Y2, DashStyle DS, int Width)
		{
			DxfLineType LT = GetLineType(DS);
			Point3D P = new Point3D(X1, Y1, 0.0);
			Point3D Q = new Point3D(X2, Y2, 0.0);
			DxfLine L = new DxfLine(P, Q);

			L.Layer = _activeLayer;
			// Width goes through the 1–9 table in GetLineWeight, so Width 5 gives 70.
			L.LineWeight = GetLineWeight(Width);
			if (LT != null) {L.LineType = LT;}

			_M.Entities.Add(L);
		}

		public void DrawLine(double X1, double Y1, double X2, double Y2, DashStyle DS, Color TheColour, int Width)
		{
			DxfLineType LT = GetLineType(DS);
			Point3D P = new Point3D(X1, Y1, 0.0);
			Point3D Q = new Point3D(X2, Y2, 0.0);
			DxfLine L = new DxfLine(P, Q);

			L.Layer = _activeLayer;
			if (LT != null) {L.LineType = LT;}
			L.LineWeight = GetLineWeight(Width);
			L.Color = WW.Cad.Model.Entities.EntityColor.CreateFromRgb(TheColour.ToArgb());

			_M.Entities.Add(L);

		}

		public void DrawString(string Output, double Height, double X, double Y, StringFormat FMT)
		{
			// Height is scaled by UL/5, so Height 10 with UL 2 gives a text height of 4.
			DxfText T = new DxfText(Output,
							new Point3D(X, Y, 0.0),
							Height * _uL / 5.0);
			T.HorizontalAlignment = GetHAlignment(FMT.Alignment);
			T.VerticalAlignment = GetVAlignment(FMT.LineAlignment);
			// The second alignment point is set to the insertion point, so whichever point the
			// chosen alignment uses, the text anchors at (X, Y).
			T.AlignmentPoint2 = new Point3D(X, Y, 0.0);

			if (_activeLayer != null) {T.Layer = _activeLayer;}
			_M.Entities.Add(T);
		}

		public void DrawStringV(string Output, double Height, double X, double Y, StringFormat FMT)
		{
			DxfText T = new DxfText(Output,
							new Point3D(X, Y, 0.0),
							Height * _uL / 5.0);
			T.HorizontalAlignment = GetHAlignment(FMT.Alignment);
			T.VerticalAlignment = GetVAlignment(FMT.LineAlignment);
			// Rotation is the literal value of π/2; apart from this, the method matches
			// DrawString.
			T.Rotation = 1.5707963267948966;
			T.AlignmentPoint2 = new Point3D(X, Y, 0.0);

			if (_activeLayer != null) {T.Layer = _activeLayer;}
			_M.Entities.Add(T);
		}

		public void DrawPolyLine(PointF[] ThePts, DashStyle DS)
		{
			DxfPolyline3D T = new DxfPolyline3D();
			foreach (PointF P in ThePts)
			{
				// Single-precision PointF coordinates are widened to doubles, and the polyline is
				// left open.
				T.Vertices.Add(new Point3D(P.X, P.Y, 0.0));
			}
			T.Closed = false;
			T.Layer = _activeLayer;
			DxfLineType LT = GetLineType(DS);
			if (LT != null) {T.LineType = LT;}
			_M.Entities.Add(T);
		}

		public void DrawPolyLine(PointF[] ThePts, DashStyle DS, int Width)
		{
			DxfPolyline3D T = new DxfPolyline3D();
			foreach (PointF P in ThePts)
			{
				T.Vertices.Add(new Point3D(P.X, P.Y, 0.0));
			}
			T.Closed = false;
			T.Layer = _activeLayer;
			T.LineWeight = GetLineWeight(Width);
			DxfLineType LT = GetLineType(DS);
			if (LT != null) {T.LineType = LT;}
			_M.Entities.Add(T);
		}
		public void DrawCircle(Point2D TheCenter, double radius, DashStyle DS, int Width, Color TheColour)
		{
			// Centre and radius are used as given and are not scaled by UL.
			DxfCircle T = new DxfCircle(TheCenter, radius);
			T.Layer = _activeLayer;
			T.LineWeight = GetLineWeight(Width);
			T.Color = WW.Cad.Model.Entities.EntityColor.CreateFromRgb(TheColour.ToArgb());
			DxfLineType LT = GetLineType(DS);
			if (LT != null) { T.LineType = LT; }
			_M.Entities.Add(T);
		}

		private DxfLineType GetLineType(DashStyle DS)
		{
			switch (DS)
			{
				case DashStyle.Solid:
					return null;
				case DashStyle.Dot:
					return _dotted;
				case DashStyle.Dash:
					return _dashed;
				case DashStyle.DashDot:
					return _dashdot;
				case DashStyle.DashDotDot:
					return _dashdotdot;
				default:
					return null;
			}
		}

		/// <summary>
		/// Near, Center and Far map to Left, Center and Right; any other value centres the text.
		/// </summary>
		private TextHorizontalAlignment GetHAlignment(StringAlignment A)
		{
			switch (A)
			{
				case StringAlignment.Near:
					return TextHorizontalAlignment.Left;
				case StringAlignment.Center:
					return TextHorizontalAlignment.Center;
				case StringAlignment.Far:
					return TextHorizontalAlignment.Right;
				default:
					return TextHorizontalAlignment.Center;
			}
		}

		/// <summary>
		/// Near maps to Bottom, Center to Middle and Far to Top; any other value gives Middle.
		/// </summary>
		private TextVerticalAlignment GetVAlignment(StringAlignment A)
		{
			switch (A)
			{
				case StringAlignment.Near:
					return TextVerticalAlignment.Bottom;
				case StringAlignment.Center:
					return TextVerticalAlignment.Middle;
				case StringAlignment.Far:
					return TextVerticalAlignment.Top;
				default:
					return TextVerticalAlignment.Middle;
			}
		}

		/// <summary>
		/// Converts a 1–9 pen width to a DXF line weight in hundredths of a millimetre, so Width 8
		/// gives 158 (1.58 mm). Width 1 and any value outside 2–9 give 0.
		/// </summary>
		private short GetLineWeight(int Width)
		{
			switch (Width)
			{
				case 1:
					return 0;
				case 2:
					return 30;
				case 3:
					return 40;
				case 4:
					return 50;
				case 5:
					return 70;
				case 6:
					return 100;
				case 7:
					return 120;
				case 8:
					return 158;
				case 9:
					return 200;
				default:
					return 0;
			}
		}

	}
}
