// Stand-in for the CAD library's DXF reader (WW.Cad.IO): own code. Reads ASCII DXF (R12 and later): layers and
// line types, LINE, CIRCLE, ARC, TEXT, MTEXT (as lines of text), POLYLINE/VERTEX and LWPOLYLINE (with bulges, as
// 3-D polylines in world coordinates), INSERT and DIMENSION (block references), VIEWPORT, blocks and layouts.
// Other entities are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.IO
{
	public static class DxfReader
	{
		public static DxfModel Read(string fileName)
		{
			byte[] bytes = File.ReadAllBytes(fileName);
			string text;
			try
			{
				text = new UTF8Encoding(false, true).GetString(bytes);
			}
			catch (DecoderFallbackException)
			{
				text = Encoding.GetEncoding(28591).GetString(bytes);
			}
			// Binary DXF throws here, though the library reads it.
			if (text.StartsWith("AutoCAD Binary DXF"))
			{
				throw new NotSupportedException("Binary DXF is not supported.");
			}
			return new Parser(text).Parse();
		}

		private class Record
		{
			internal string Type;
			internal readonly List<KeyValuePair<int, string>> Groups = new List<KeyValuePair<int, string>>();

			internal string S(int code, string def = null)
			{
				foreach (KeyValuePair<int, string> g in Groups)
				{
					if (g.Key == code) return g.Value;
				}
				return def;
			}

			internal double D(int code, double def = 0)
			{
				string s = S(code);
				double d;
				return s != null && double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : def;
			}

			internal int I(int code, int def = 0)
			{
				return (int)D(code, def);
			}

			internal Point3D P(int code)
			{
				return new Point3D(D(code), D(code + 10), D(code + 20));
			}
		}

		private class Parser
		{
			private readonly string[] _lines;
			private int _pos;
			private Record _next;
			private readonly DxfModel _m = new DxfModel();
			private readonly Dictionary<DxfLayer, string> _layerLineTypes = new Dictionary<DxfLayer, string>();
			private readonly Dictionary<string, string> _blockRecords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			private readonly List<Record> _layoutObjects = new List<Record>();
			private readonly List<DxfEntity> _paperEntities = new List<DxfEntity>();

			internal Parser(string text)
			{
				_lines = text.Split('\n');
				_next = ReadRecord();
			}

			private bool NextPair(out int code, out string value)
			{
				code = 0;
				value = null;
				while (_pos + 1 < _lines.Length)
				{
					string c = _lines[_pos].Trim();
					value = _lines[_pos + 1].TrimEnd('\r');
					_pos += 2;
					if (int.TryParse(c, NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
					{
						return true;
					}
				}
				return false;
			}

			// A record runs from a group 0 (its type) to the next group 0.
			private Record ReadRecord()
			{
				int code;
				string value;
				Record r = null;
				while (true)
				{
					int at = _pos;
					if (!NextPair(out code, out value))
					{
						return r;
					}
					if (code == 0)
					{
						if (r != null)
						{
							_pos = at;
							return r;
						}
						r = new Record { Type = value.Trim() };
					}
					else if (r != null)
					{
						r.Groups.Add(new KeyValuePair<int, string>(code, value));
					}
				}
			}

			private Record Take()
			{
				Record r = _next;
				_next = ReadRecord();
				return r;
			}

			internal DxfModel Parse()
			{
				while (_next != null && _next.Type != "EOF")
				{
					Record r = Take();
					if (r.Type != "SECTION")
					{
						continue;
					}
					switch (r.S(2, "").Trim())
					{
						case "TABLES": ReadTables(); break;
						case "BLOCKS": ReadBlocks(); break;
						case "ENTITIES":
							foreach (DxfEntity e in ReadEntities())
							{
								(e.PaperSpace ? _paperEntities : _m.Entities).Add(e);
							}
							break;
						case "OBJECTS": ReadObjects(); break;
						default: SkipSection(); break;
					}
				}
				foreach (KeyValuePair<DxfLayer, string> l in _layerLineTypes)
				{
					l.Key.LineType = LineType(l.Value);
				}
				MakeLayouts();
				return _m;
			}

			private void SkipSection()
			{
				while (_next != null && _next.Type != "ENDSEC")
				{
					Take();
				}
				Take();
			}

			private void ReadTables()
			{
				while (_next != null && _next.Type != "ENDSEC")
				{
					Record r = Take();
					if (r.Type == "LTYPE")
					{
						List<double> pattern = new List<double>();
						foreach (KeyValuePair<int, string> g in r.Groups)
						{
							double d;
							if (g.Key == 49 && double.TryParse(g.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
							{
								pattern.Add(d);
							}
						}
						if (_m.FindLineType(r.S(2, "")) == null)
						{
							_m.LineTypes.Add(new DxfLineType(r.S(2, ""), pattern.ToArray()));
						}
					}
					else if (r.Type == "LAYER")
					{
						DxfLayer l = Layer(r.S(2, "0"));
						int index = r.I(62, 7);
						l.Color = r.S(420) != null ? Model.Color.CreateFromRgb(r.I(420)) : Model.Color.CreateFromIndex((short)System.Math.Abs(index));
						l.Off = index < 0;
						l.Frozen = (r.I(70) & 1) != 0;
						_layerLineTypes[l] = r.S(6, "CONTINUOUS");
					}
					else if (r.Type == "BLOCK_RECORD" && r.S(5) != null)
					{
						_blockRecords[r.S(5).Trim()] = r.S(2, "");
					}
				}
				Take();
			}

			private void ReadBlocks()
			{
				while (_next != null && _next.Type != "ENDSEC")
				{
					Record r = Take();
					if (r.Type == "BLOCK")
					{
						DxfBlock b = new DxfBlock { Name = r.S(2, ""), BasePoint = r.P(10) };
						b.Entities.AddRange(ReadEntities());
						_m.Blocks[b.Name] = b;
					}
				}
				Take();
			}

			private void ReadObjects()
			{
				while (_next != null && _next.Type != "ENDSEC")
				{
					Record r = Take();
					if (r.Type == "LAYOUT")
					{
						_layoutObjects.Add(r);
					}
				}
				Take();
			}

			private DxfLayer Layer(string name)
			{
				DxfLayer l = _m.Layers[name];
				if (l == null)
				{
					l = new DxfLayer(name);
					_m.Layers.Add(l);
				}
				return l;
			}

			private DxfLineType LineType(string name)
			{
				if (name == null || name.Equals("BYLAYER", StringComparison.OrdinalIgnoreCase)
					|| name.Equals("BYBLOCK", StringComparison.OrdinalIgnoreCase))
				{
					return null;
				}
				DxfLineType t = _m.FindLineType(name);
				if (t == null)
				{
					t = new DxfLineType(name, new double[0]);
					_m.LineTypes.Add(t);
				}
				return t;
			}

			// Reads entities up to the end of the section or block, taking that end record too.
			private List<DxfEntity> ReadEntities()
			{
				List<DxfEntity> list = new List<DxfEntity>();
				while (_next != null && _next.Type != "ENDSEC" && _next.Type != "ENDBLK")
				{
					Record r = Take();
					List<Record> sub = new List<Record>();
					if (r.Type == "POLYLINE" || (r.Type == "INSERT" && r.I(66) == 1))
					{
						while (_next != null && (_next.Type == "VERTEX" || _next.Type == "ATTRIB"))
						{
							sub.Add(Take());
						}
						if (_next != null && _next.Type == "SEQEND")
						{
							Take();
						}
					}
					foreach (DxfEntity e in MakeEntities(r, sub))
					{
						Common(e, r);
						list.Add(e);
					}
				}
				if (_next != null && _next.Type == "ENDBLK")
				{
					Take();
				}
				return list;
			}

			private void Common(DxfEntity e, Record r)
			{
				e.Layer = Layer(r.S(8, "0"));
				e.LineType = LineType(r.S(6));
				e.Color = r.S(420) != null ? EntityColor.CreateFromRgb(r.I(420)) : EntityColor.CreateFromIndex(r.I(62, 256));
				e.LineWeight = (short)r.I(370, -1);
				e.PaperSpace = r.I(67) == 1;
				e.LayoutName = r.S(410);
				if (!(e is DxfPolyline3D) && r.Type != "DIMENSION")
				{
					e.Extrusion = new Vector3D(r.D(210), r.D(220), r.D(230, 1));
				}
			}

			private IEnumerable<DxfEntity> MakeEntities(Record r, List<Record> sub)
			{
				switch (r.Type)
				{
					case "LINE":
						yield return new DxfLine(r.P(10), r.P(11));
						break;
					case "CIRCLE":
						yield return new DxfCircle(r.P(10), r.D(40));
						break;
					case "ARC":
						yield return new DxfArc(r.P(10), r.D(40), r.D(50), r.D(51));
						break;
					case "TEXT":
						yield return Text(r);
						break;
					case "MTEXT":
						foreach (DxfText t in MText(r))
						{
							yield return t;
						}
						break;
					case "LWPOLYLINE":
						yield return LwPolyline(r);
						break;
					case "POLYLINE":
						int flags = r.I(70);
						// Flags 16 (polygon mesh) and 64 (polyface mesh) drop the entity here; the
						// library reads such meshes. Flag 8 marks a 3-D polyline.
						if ((flags & (16 | 64)) == 0)
						{
							yield return Polyline(r, sub, (flags & 8) != 0);
						}
						break;
					case "INSERT":
						yield return new DxfInsert
						{
							BlockName = r.S(2, ""), InsertionPoint = r.P(10),
							Scale = new Vector3D(r.D(41, 1), r.D(42, 1), r.D(43, 1)), Rotation = r.D(50),
							Columns = System.Math.Max(1, r.I(70, 1)), Rows = System.Math.Max(1, r.I(71, 1)),
							ColumnSpacing = r.D(44), RowSpacing = r.D(45)
						};
						break;
					case "DIMENSION":
						// A dimension becomes a reference to its block at the origin, unscaled and
						// unrotated; the library keeps it as a dimension entity.
						yield return new DxfInsert { BlockName = r.S(2, "") };
						break;
					case "VIEWPORT":
						Point3D target = r.P(17);
						yield return new DxfViewport
						{
							Center = r.P(10), Width = r.D(40), Height = r.D(41), Id = r.I(69), On = r.I(68, 1) != 0,
							ViewCenter = new Point3D(r.D(12) + target.X, r.D(22) + target.Y, 0), ViewHeight = r.D(45)
						};
						break;
				}
			}

			private static DxfText Text(Record r)
			{
				DxfText t = new DxfText(Special(r.S(1, "")), r.P(10), r.D(40));
				t.Rotation = r.D(50) * System.Math.PI / 180;
				t.WidthFactor = r.D(41, 1);
				int h = r.I(72), v = r.I(73);
				t.HorizontalAlignment = h == 1 || h == 4 ? TextHorizontalAlignment.Center : h == 2 ? TextHorizontalAlignment.Right : TextHorizontalAlignment.Left;
				t.VerticalAlignment = h == 4 ? TextVerticalAlignment.Middle : (TextVerticalAlignment)System.Math.Min(3, System.Math.Max(0, v));
				if (r.S(11) != null)
				{
					t.AlignmentPoint2 = r.P(11);
				}
				return t;
			}

			// Control codes of single-line text: %%d degree, %%p plus-minus, %%c diameter, %%u/%%o/%%k toggles
			// (dropped), and \U+XXXX characters.
			private static string Special(string s)
			{
				s = Regex.Replace(s, @"\\U\+([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
				return Regex.Replace(s, "%%([dDpPcCuUoOkK%])", m =>
				{
					switch (char.ToLower(m.Groups[1].Value[0]))
					{
						case 'd': return "\u00B0";
						case 'p': return "\u00B1";
						case 'c': return "\u00D8";
						case '%': return "%";
						default: return "";
					}
				});
			}

			// Multi-line text as one single-line text per paragraph, formatting codes removed. The direction comes
			// from group 11 (a vector) or 50 (degrees); the attachment point 71 (1-9) gives the alignment.
			private static IEnumerable<DxfText> MText(Record r)
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<int, string> g in r.Groups)
				{
					if (g.Key == 3) sb.Append(g.Value);
				}
				sb.Append(r.S(1, ""));
				string s = sb.ToString().Replace("\\\\", "\u0001").Replace("\\P", "\n").Replace("\\~", " ");
				s = Regex.Replace(s, @"\\[LlOoKk]|\\[ACcFfHhQqTtWw][^;]*;|\\S([^;]*);|[{}]",
					m => m.Value.StartsWith("\\S") ? m.Groups[1].Value.Replace("^", "/").Replace("#", "/") : "");
				s = Special(s.Replace("\u0001", "\\"));
				string[] lines = s.Split('\n');

				double height = r.D(40, 1);
				double angle = r.S(11) != null ? System.Math.Atan2(r.D(21), r.D(11)) : r.D(50) * System.Math.PI / 180;
				int attach = System.Math.Min(9, System.Math.Max(1, r.I(71, 1)));
				double step = height * 5.0 / 3.0 * r.D(44, 1);
				// The first line's anchor: top, middle or bottom of the block of lines.
				double first = attach <= 3 ? 0 : attach <= 6 ? step * (lines.Length - 1) / 2 : step * (lines.Length - 1);
				Point3D p = r.P(10);
				for (int i = 0; i < lines.Length; i++)
				{
					double off = first - i * step;
					Point3D q = new Point3D(p.X - System.Math.Sin(angle) * off, p.Y + System.Math.Cos(angle) * off, p.Z);
					DxfText t = new DxfText(lines[i], q, height);
					t.Rotation = angle;
					t.HorizontalAlignment = (TextHorizontalAlignment)((attach - 1) % 3);
					t.VerticalAlignment = attach <= 3 ? TextVerticalAlignment.Top : attach <= 6 ? TextVerticalAlignment.Middle : TextVerticalAlignment.Bottom;
					t.AlignmentPoint2 = q;
					yield return t;
				}
			}

			private static DxfPolyline3D LwPolyline(Record r)
			{
				List<Point3D> pts = new List<Point3D>();
				List<double> bulges = new List<double>();
				double x = 0;
				foreach (KeyValuePair<int, string> g in r.Groups)
				{
					double d;
					double.TryParse(g.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
					if (g.Key == 10) x = d;
					else if (g.Key == 20) { pts.Add(new Point3D(x, d, r.D(38))); bulges.Add(0); }
					else if (g.Key == 42 && bulges.Count > 0) bulges[bulges.Count - 1] = d;
				}
				return MakePolyline(pts, bulges, (r.I(70) & 1) != 0,
					Matrix4D.Ocs(new Vector3D(r.D(210), r.D(220), r.D(230, 1))));
			}

			private static DxfPolyline3D Polyline(Record r, List<Record> vertices, bool is3D)
			{
				List<Point3D> pts = new List<Point3D>();
				List<double> bulges = new List<double>();
				double elevation = r.D(30);
				foreach (Record v in vertices)
				{
					if (v.Type != "VERTEX" || (v.I(70) & 16) != 0)
					{
						continue;
					}
					Point3D p = v.P(10);
					pts.Add(is3D ? p : new Point3D(p.X, p.Y, elevation));
					bulges.Add(is3D ? 0 : v.D(42));
				}
				return MakePolyline(pts, bulges, (r.I(70) & 1) != 0,
					is3D ? Matrix4D.Identity : Matrix4D.Ocs(new Vector3D(r.D(210), r.D(220), r.D(230, 1))));
			}

			// Bulge b on a vertex makes the segment to the next vertex an arc of included angle 4 atan(b),
			// counter-clockwise when b > 0.
			private static DxfPolyline3D MakePolyline(List<Point3D> pts, List<double> bulges, bool closed, Matrix4D ocs)
			{
				DxfPolyline3D pl = new DxfPolyline3D();
				pl.Closed = closed;
				for (int i = 0; i < pts.Count; i++)
				{
					Point3D a = pts[i];
					pl.Vertices.Add(ocs.Transform(a));
					if (bulges[i] == 0 || (i == pts.Count - 1 && !closed))
					{
						continue;
					}
					Point3D b = pts[(i + 1) % pts.Count];
					double theta = 4 * System.Math.Atan(bulges[i]);
					double dx = b.X - a.X, dy = b.Y - a.Y, c = System.Math.Sqrt(dx * dx + dy * dy);
					if (c == 0)
					{
						continue;
					}
					double h = c / 2 / System.Math.Tan(theta / 2);
					double cx = (a.X + b.X) / 2 - dy / c * h, cy = (a.Y + b.Y) / 2 + dx / c * h;
					double radius = System.Math.Sqrt((a.X - cx) * (a.X - cx) + (a.Y - cy) * (a.Y - cy));
					double start = System.Math.Atan2(a.Y - cy, a.X - cx);
					int n = System.Math.Max(2, (int)System.Math.Ceiling(System.Math.Abs(theta) / (System.Math.PI / 32)));
					for (int k = 1; k < n; k++)
					{
						double t = start + theta * k / n;
						pl.Vertices.Add(ocs.Transform(new Point3D(cx + radius * System.Math.Cos(t), cy + radius * System.Math.Sin(t), a.Z)));
					}
				}
				return pl;
			}

			// "Model" comes first; each paper layout holds its block's entities, or for the active one (block
			// *Paper_Space) the paper-space entities of the ENTITIES section, with the viewports apart.
			private void MakeLayouts()
			{
				List<DxfLayout> layouts = new List<DxfLayout>();
				foreach (Record r in _layoutObjects)
				{
					// Name, tab order and block record are the groups 1, 71 and 330 of the AcDbLayout part.
					Record l = new Record();
					bool inLayout = false;
					foreach (KeyValuePair<int, string> g in r.Groups)
					{
						if (g.Key == 100) inLayout = g.Value.Trim() == "AcDbLayout";
						else if (inLayout) l.Groups.Add(g);
					}
					string block;
					if (l.S(330) == null || !_blockRecords.TryGetValue(l.S(330).Trim(), out block)
						|| block.Equals("*Model_Space", StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}
					DxfLayout layout = new DxfLayout(l.S(1, block), false);
					layout.TabOrder = l.I(71);
					DxfBlock b;
					if (block.Equals("*Paper_Space", StringComparison.OrdinalIgnoreCase))
					{
						AddPaper(layout, _paperEntities);
					}
					else if (_m.Blocks.TryGetValue(block, out b))
					{
						AddPaper(layout, b.Entities);
					}
					layouts.Add(layout);
				}
				if (_layoutObjects.Count == 0 && _paperEntities.Count > 0)
				{
					DxfLayout layout = new DxfLayout("Layout1", false);
					AddPaper(layout, _paperEntities);
					layouts.Add(layout);
				}
				layouts.Sort((a, b) => a.TabOrder.CompareTo(b.TabOrder));
				foreach (DxfLayout l in layouts)
				{
					if (!_m.Layouts.ContainsKey(l.Name))
					{
						_m.Layouts.Add(l.Name, l);
					}
				}
			}

			// Viewport 1 is the sheet itself and is left out.
			private static void AddPaper(DxfLayout layout, List<DxfEntity> entities)
			{
				foreach (DxfEntity e in entities)
				{
					DxfViewport v = e as DxfViewport;
					if (v == null)
					{
						layout.Entities.Add(e);
					}
					else if (v.Id != 1 && v.On)
					{
						layout.Viewports.Add(v);
					}
				}
			}
		}
	}
}
