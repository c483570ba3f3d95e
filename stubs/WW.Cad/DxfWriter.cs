// Stand-in for the CAD library's file writers (WW.Cad.IO): own code. DxfWriter writes an ASCII DXF in the R12
// layout (HEADER, TABLES with LTYPE and LAYER, ENTITIES), text characters beyond ASCII as \U+XXXX, and adds the
// later codes for line weight (370) and true colour (420), each entity also carrying its nearest colour index (62).
// DWG is not supported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.IO
{
	public static class DxfWriter
	{
		public static void Write(string fileName, DxfModel model, bool binary)
		{
			if (binary)
			{
				// Binary DXF throws in this stub, unlike the library's DxfWriter, which can write
				// binary files.
				throw new NotSupportedException("Binary DXF is not supported.");
			}
			using (StreamWriter w = new StreamWriter(fileName, false, Encoding.ASCII))
			{
				new Writer(w, model).WriteAll();
			}
		}

		private class Writer
		{
			private readonly TextWriter _w;
			private readonly DxfModel _m;

			internal Writer(TextWriter w, DxfModel m)
			{
				_w = w;
				_m = m;
			}

			private void Pair(int code, string value)
			{
				_w.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
				_w.Write("\r\n");
				_w.Write(value);
				_w.Write("\r\n");
			}

			private void Pair(int code, int value)
			{
				Pair(code, value.ToString(CultureInfo.InvariantCulture));
			}

			private void Pair(int code, double value)
			{
				Pair(code, value.ToString("0.0##############", CultureInfo.InvariantCulture));
			}

			private void Point(int code, Point3D p)
			{
				Pair(code, p.X);
				Pair(code + 10, p.Y);
				Pair(code + 20, p.Z);
			}

			internal void WriteAll()
			{
				Bounds3D b = new Bounds3D();
				foreach (DxfEntity e in _m.Entities)
				{
					foreach (Point3D p in Points(e))
					{
						b.Update(p);
					}
				}

				Pair(0, "SECTION");
				Pair(2, "HEADER");
				Pair(9, "$ACADVER");
				Pair(1, "AC1009");
				Pair(9, "$DWGCODEPAGE");
				Pair(3, "ANSI_1252");
				Pair(9, "$INSBASE");
				Point(10, new Point3D());
				Pair(9, "$EXTMIN");
				Point(10, b.Corner1);
				Pair(9, "$EXTMAX");
				Point(10, b.Corner2);
				Pair(0, "ENDSEC");

				Pair(0, "SECTION");
				Pair(2, "TABLES");
				WriteLineTypes();
				WriteLayers();
				Pair(0, "ENDSEC");

				Pair(0, "SECTION");
				Pair(2, "ENTITIES");
				foreach (DxfEntity e in _m.Entities)
				{
					WriteEntity(e);
				}
				Pair(0, "ENDSEC");
				Pair(0, "EOF");
			}

			private void WriteLineTypes()
			{
				List<DxfLineType> types = _m.LineTypes.FindAll(t => !string.Equals(t.Name, "CONTINUOUS", StringComparison.OrdinalIgnoreCase));
				Pair(0, "TABLE");
				Pair(2, "LTYPE");
				Pair(70, types.Count + 1);
				WriteLineType("CONTINUOUS", "Solid line", new double[0]);
				foreach (DxfLineType t in types)
				{
					WriteLineType(t.Name, "", t.Pattern);
				}
				Pair(0, "ENDTAB");
			}

			private void WriteLineType(string name, string description, double[] pattern)
			{
				double total = 0;
				foreach (double d in pattern)
				{
					total += System.Math.Abs(d);
				}
				Pair(0, "LTYPE");
				Pair(2, name);
				Pair(70, 0);
				Pair(3, description);
				Pair(72, 65);
				Pair(73, pattern.Length);
				Pair(40, total);
				foreach (double d in pattern)
				{
					Pair(49, d);
				}
			}

			private void WriteLayers()
			{
				List<DxfLayer> layers = new List<DxfLayer>(_m.Layers);
				if (_m.Layers["0"] == null)
				{
					layers.Insert(0, new DxfLayer("0"));
				}
				Pair(0, "TABLE");
				Pair(2, "LAYER");
				Pair(70, layers.Count);
				foreach (DxfLayer l in layers)
				{
					Pair(0, "LAYER");
					Pair(2, l.Name);
					Pair(70, l.Frozen ? 1 : 0);
					Pair(62, l.Off ? -l.Color.Index : l.Color.Index);
					Pair(6, l.LineType != null ? l.LineType.Name : "CONTINUOUS");
					if (l.Color.IsRgb)
					{
						Pair(420, l.Color.Rgb);
					}
				}
				Pair(0, "ENDTAB");
			}

			private void Common(string type, DxfEntity e)
			{
				Pair(0, type);
				Pair(8, e.Layer != null ? e.Layer.Name : "0");
				if (e.LineType != null)
				{
					Pair(6, e.LineType.Name);
				}
				if (!e.Color.IsByLayer)
				{
					Pair(62, e.Color.Index);
				}
				if (e.Color.IsRgb)
				{
					Pair(420, e.Color.Rgb);
				}
				if (e.LineWeight != -1)
				{
					Pair(370, e.LineWeight);
				}
				if (e.PaperSpace)
				{
					Pair(67, 1);
				}
				if (e.Extrusion.X != 0 || e.Extrusion.Y != 0 || e.Extrusion.Z != 1)
				{
					Pair(210, e.Extrusion.X);
					Pair(220, e.Extrusion.Y);
					Pair(230, e.Extrusion.Z);
				}
			}

			// Entities without a DXF form here (inserts, viewports) are left out.
			private void WriteEntity(DxfEntity e)
			{
				if (e is DxfLine)
				{
					DxfLine l = (DxfLine)e;
					Common("LINE", e);
					Point(10, l.Start);
					Point(11, l.End);
				}
				else if (e is DxfCircle)
				{
					DxfCircle c = (DxfCircle)e;
					DxfArc a = e as DxfArc;
					Common(a != null ? "ARC" : "CIRCLE", e);
					Point(10, c.Center);
					Pair(40, c.Radius);
					if (a != null)
					{
						Pair(50, a.StartAngle);
						Pair(51, a.EndAngle);
					}
				}
				else if (e is DxfText)
				{
					DxfText t = (DxfText)e;
					bool aligned = t.HorizontalAlignment != TextHorizontalAlignment.Left || t.VerticalAlignment != TextVerticalAlignment.Baseline;
					Common("TEXT", e);
					Point(10, aligned ? BaselineStart(t) : t.Position);
					Pair(40, t.Height);
					Pair(1, Escape(t.Text));
					Pair(50, t.Rotation * 180 / System.Math.PI);
					if (t.WidthFactor != 1.0)
					{
						Pair(41, t.WidthFactor);
					}
					Pair(72, (int)t.HorizontalAlignment);
					if (aligned)
					{
						Point(11, t.AlignmentPoint2 ?? t.Position);
					}
					Pair(73, (int)t.VerticalAlignment);
				}
				else if (e is DxfPolyline3D)
				{
					DxfPolyline3D p = (DxfPolyline3D)e;
					Common("POLYLINE", e);
					Pair(66, 1);
					Point(10, new Point3D());
					Pair(70, 8 | (p.Closed ? 1 : 0));
					foreach (DxfVertex3D v in p.Vertices)
					{
						Pair(0, "VERTEX");
						Pair(8, e.Layer != null ? e.Layer.Name : "0");
						Point(10, v.Position);
						Pair(70, 32);
					}
					Pair(0, "SEQEND");
					Pair(8, e.Layer != null ? e.Layer.Name : "0");
				}
			}
		}

		// Characters outside ASCII as \U+XXXX, which DXF readers take whatever code page they assume.
		private static string Escape(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				if (c < 127)
				{
					sb.Append(c);
				}
				else
				{
					sb.Append("\\U+").Append(((int)c).ToString("X4"));
				}
			}
			return sb.ToString();
		}

		// The first alignment point (left end of the baseline) of aligned text, estimated from the anchor, for
		// readers that do not align text themselves.
		private static Point3D BaselineStart(DxfText t)
		{
			Point3D a = t.AlignmentPoint2 ?? t.Position;
			double w = DxfText.CharWidth * t.Height * t.WidthFactor * t.Text.Length;
			double dx = t.HorizontalAlignment == TextHorizontalAlignment.Left ? 0 : t.HorizontalAlignment == TextHorizontalAlignment.Center ? -w / 2 : -w;
			double dy = t.VerticalAlignment == TextVerticalAlignment.Baseline ? 0 : t.VerticalAlignment == TextVerticalAlignment.Bottom ? 0.3 * t.Height
				: t.VerticalAlignment == TextVerticalAlignment.Middle ? -0.5 * t.Height : -t.Height;
			double c = System.Math.Cos(t.Rotation), s = System.Math.Sin(t.Rotation);
			return new Point3D(a.X + dx * c - dy * s, a.Y + dx * s + dy * c, a.Z);
		}

		// The corner points of an entity, for the drawing extents in the header.
		private static IEnumerable<Point3D> Points(DxfEntity e)
		{
			if (e is DxfLine)
			{
				yield return ((DxfLine)e).Start;
				yield return ((DxfLine)e).End;
			}
			else if (e is DxfCircle)
			{
				DxfCircle c = (DxfCircle)e;
				yield return new Point3D(c.Center.X - c.Radius, c.Center.Y - c.Radius, c.Center.Z);
				yield return new Point3D(c.Center.X + c.Radius, c.Center.Y + c.Radius, c.Center.Z);
			}
			else if (e is DxfText)
			{
				yield return ((DxfText)e).AlignmentPoint2 ?? ((DxfText)e).Position;
			}
			else if (e is DxfPolyline3D)
			{
				foreach (DxfVertex3D v in ((DxfPolyline3D)e).Vertices)
				{
					yield return v.Position;
				}
			}
		}
	}

	public static class DwgWriter
	{
		public static void Write(string fileName, DxfModel model)
		{
			// Always throws in this stub, unlike the library, whose DwgWriter writes DWG files.
			throw new NotSupportedException("DWG files are not supported; save as DXF.");
		}
	}

	public static class DwgReader
	{
		public static DxfModel Read(string fileName)
		{
			// Always throws in this stub, unlike the library, whose DwgReader reads DWG files.
			throw new NotSupportedException("DWG files are not supported; use a DXF file.");
		}
	}
}
