// Stand-in for the CAD library's drawing model (WW.Cad.Model, .Model.Tables, .Model.Entities, .Model.Objects): own
// code, only the members the program calls plus what this stand-in's DXF reader, writer and GDI drawing need.
using System;
using System.Collections.Generic;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.Model
{
	/// <summary>
	/// A drawing: model-space entities, layers, line types, blocks and layouts ("Model" is always there).
	/// </summary>
	public class DxfModel : IDisposable
	{
		private readonly List<DxfEntity> _entities = new List<DxfEntity>();
		private readonly DxfLayerCollection _layers = new DxfLayerCollection();
		private readonly List<DxfLineType> _lineTypes = new List<DxfLineType>();
		private readonly Dictionary<string, DxfLayout> _layouts = new Dictionary<string, DxfLayout>(StringComparer.OrdinalIgnoreCase);
		internal readonly Dictionary<string, DxfBlock> Blocks = new Dictionary<string, DxfBlock>(StringComparer.OrdinalIgnoreCase);

		public DxfModel()
		{
			_layouts.Add("Model", new DxfLayout("Model", true));
		}

		public List<DxfEntity> Entities { get { return _entities; } }
		public DxfLayerCollection Layers { get { return _layers; } }
		public List<DxfLineType> LineTypes { get { return _lineTypes; } }
		public Dictionary<string, DxfLayout> Layouts { get { return _layouts; } }

		internal DxfLineType FindLineType(string name)
		{
			return _lineTypes.Find(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public void Dispose()
		{
			_entities.Clear();
			_layers.Clear();
			_lineTypes.Clear();
			_layouts.Clear();
			Blocks.Clear();
		}
	}

	internal class DxfBlock
	{
		internal string Name;
		internal Point3D BasePoint;
		internal readonly List<DxfEntity> Entities = new List<DxfEntity>();
	}

	/// <summary>
	/// A layer colour: an AutoCAD colour index (ACI) or a true colour. The default is index 7 (white or black).
	/// </summary>
	public struct Color
	{
		private short _index;	// 0 means the default, 7
		private int _rgb;
		private bool _isRgb;

		public static Color CreateFromRgb(int rgb)
		{
			Color c = new Color();
			c._rgb = rgb & 0xFFFFFF;
			c._isRgb = true;
			return c;
		}

		internal static Color CreateFromIndex(short index)
		{
			Color c = new Color();
			c._index = index;
			return c;
		}

		internal bool IsRgb { get { return _isRgb; } }
		internal short Index { get { return _isRgb ? Aci.Nearest(_rgb) : (_index == 0 ? (short)7 : _index); } }
		internal int Rgb { get { return _isRgb ? _rgb : Aci.ToRgb(Index); } }
	}

	/// <summary>
	/// The AutoCAD colour index palette: 1-9 standard colours, 10-249 24 hues in five shades, full and half
	/// saturated, 250-255 greys.
	/// </summary>
	internal static class Aci
	{
		private static readonly int[] Palette = MakePalette();

		private static int[] MakePalette()
		{
			int[] p = new int[256];
			int[] std = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
			Array.Copy(std, p, std.Length);
			int[] shade = { 255, 204, 153, 127, 76 };
			for (int i = 10; i < 250; i++)
			{
				double hue = (i / 10 - 1) * 15.0;
				double v = shade[(i % 10) / 2];
				double s = (i % 2 == 0) ? 1.0 : 0.5;
				p[i] = Hsv(hue, s, v);
			}
			int[] grey = { 0x33, 0x50, 0x69, 0x82, 0xBE, 0xFF };
			for (int i = 0; i < 6; i++)
			{
				p[250 + i] = grey[i] * 0x10101;
			}
			return p;
		}

		private static int Hsv(double h, double s, double v)
		{
			double c = v * s, x = c * (1 - System.Math.Abs(h / 60 % 2 - 1)), m = v - c;
			double r, g, b;
			if (h < 60) { r = c; g = x; b = 0; }
			else if (h < 120) { r = x; g = c; b = 0; }
			else if (h < 180) { r = 0; g = c; b = x; }
			else if (h < 240) { r = 0; g = x; b = c; }
			else if (h < 300) { r = x; g = 0; b = c; }
			else { r = c; g = 0; b = x; }
			return ((int)(r + m + 0.5) << 16) | ((int)(g + m + 0.5) << 8) | (int)(b + m + 0.5);
		}

		internal static int ToRgb(int index)
		{
			return Palette[index < 1 || index > 255 ? 7 : index];
		}

		// Black and white both go to 7, which shows in the contrasting colour of the background.
		internal static short Nearest(int rgb)
		{
			if (rgb == 0 || rgb == 0xFFFFFF)
			{
				return 7;
			}
			short best = 1;
			long bestD = long.MaxValue;
			for (short i = 1; i < 256; i++)
			{
				long dr = ((rgb >> 16) & 255) - ((Palette[i] >> 16) & 255);
				long dg = ((rgb >> 8) & 255) - ((Palette[i] >> 8) & 255);
				long db = (rgb & 255) - (Palette[i] & 255);
				long d = dr * dr + dg * dg + db * db;
				if (d < bestD)
				{
					bestD = d;
					best = i;
				}
			}
			return best;
		}
	}
}

namespace WW.Cad.Model.Tables
{
	public class DxfLayerCollection : List<DxfLayer>
	{
		/// <summary>
		/// The layer of that name (case ignored), or null.
		/// </summary>
		public DxfLayer this[string name]
		{
			get { return Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}
	}

	public class DxfLayer
	{
		public DxfLayer(string name)
		{
			Name = name;
		}

		internal readonly string Name;
		public Model.Color Color { get; set; }

		internal bool Off;
		internal bool Frozen;
		internal DxfLineType LineType;
	}

	/// <summary>
	/// A line type: the pattern holds dash lengths (positive), gaps (negative) and dots (zero), in drawing units.
	/// An empty pattern is a continuous line.
	/// </summary>
	public class DxfLineType : IDisposable
	{
		public DxfLineType(string name, double[] pattern)
		{
			Name = name;
			Pattern = (double[])pattern.Clone();
		}

		internal string Name;
		internal double[] Pattern;

		public void Dispose()
		{
		}
	}
}

namespace WW.Cad.Model.Objects
{
	/// <summary>
	/// A layout: "Model" shows model space; a paper layout holds its own entities and viewports onto model space.
	/// </summary>
	public class DxfLayout
	{
		internal DxfLayout(string name, bool isModel)
		{
			Name = name;
			IsModel = isModel;
		}

		internal string Name;
		internal bool IsModel;
		internal int TabOrder;
		internal readonly List<DxfEntity> Entities = new List<DxfEntity>();
		private readonly List<DxfViewport> _viewports = new List<DxfViewport>();

		public List<DxfViewport> Viewports { get { return _viewports; } }
	}
}

namespace WW.Cad.Model.Entities
{
	/// <summary>
	/// An entity colour: by layer (the default), by block, a colour index or a true colour.
	/// </summary>
	public struct EntityColor
	{
		private byte _kind;		// 0 by layer, 1 by block, 2 index, 3 true colour
		private int _value;

		public static EntityColor CreateFromRgb(int rgb)
		{
			EntityColor c = new EntityColor();
			c._kind = 3;
			c._value = rgb & 0xFFFFFF;
			return c;
		}

		// From a DXF colour number: 256 by layer, 0 by block, negative (layer off) as its absolute value.
		internal static EntityColor CreateFromIndex(int index)
		{
			EntityColor c = new EntityColor();
			index = System.Math.Abs(index);
			if (index == 0) { c._kind = 1; }
			else if (index < 256) { c._kind = 2; c._value = index; }
			return c;
		}

		internal bool IsByLayer { get { return _kind == 0; } }
		internal bool IsByBlock { get { return _kind == 1; } }
		internal bool IsRgb { get { return _kind == 3; } }
		internal short Index { get { return (short)(_kind == 0 ? 256 : _kind == 1 ? 0 : _kind == 2 ? _value : Aci.Nearest(_value)); } }
		internal int Rgb { get { return _kind == 3 ? _value : Aci.ToRgb(Index); } }
	}

	public abstract class DxfEntity
	{
		private short _lineWeight = -1;

		public DxfLayer Layer { get; set; }
		public DxfLineType LineType { get; set; }
		public EntityColor Color { get; set; }
		// Hundredths of a millimetre; -1 by layer, -2 by block, -3 default.
		public short LineWeight { get { return _lineWeight; } set { _lineWeight = value; } }

		// Normal of the entity's own coordinate system (OCS) for circles, arcs, text and inserts.
		internal Vector3D Extrusion = new Vector3D(0, 0, 1);
		internal bool PaperSpace;
		internal string LayoutName;
	}

	public class DxfLine : DxfEntity
	{
		public DxfLine(Point3D start, Point3D end)
		{
			Start = start;
			End = end;
		}

		internal Point3D Start;
		internal Point3D End;
	}

	public class DxfCircle : DxfEntity
	{
		public DxfCircle(Point2D center, double radius)
		{
			Center = new Point3D(center.X, center.Y, 0);
			Radius = radius;
		}

		internal DxfCircle(Point3D center, double radius)
		{
			Center = center;
			Radius = radius;
		}

		internal Point3D Center;
		internal double Radius;
	}

	internal class DxfArc : DxfCircle
	{
		internal DxfArc(Point3D center, double radius, double startAngle, double endAngle)
			: base(center, radius)
		{
			StartAngle = startAngle;
			EndAngle = endAngle;
		}

		// Degrees, counter-clockwise from start to end.
		internal double StartAngle;
		internal double EndAngle;
	}

	public enum TextHorizontalAlignment { Left, Center, Right }

	public enum TextVerticalAlignment { Baseline, Bottom, Middle, Top }

	/// <summary>
	/// Single-line text. With any alignment but left/baseline, AlignmentPoint2 (or the position if unset) is the anchor.
	/// </summary>
	public class DxfText : DxfEntity
	{
		public DxfText(string text, Point3D position, double height)
		{
			Text = text;
			Position = position;
			Height = height;
		}

		// Width of a character as a fraction of the height, for estimates of a text's extent.
		internal const double CharWidth = 0.8;

		internal string Text;
		internal Point3D Position;
		internal double Height;
		internal double WidthFactor = 1.0;

		public Point3D? AlignmentPoint2 { get; set; }
		public TextHorizontalAlignment HorizontalAlignment { get; set; }
		public TextVerticalAlignment VerticalAlignment { get; set; }
		// Radians, counter-clockwise.
		public double Rotation { get; set; }
	}

	public class DxfVertex3D
	{
		public DxfVertex3D(double x, double y, double z)
		{
			Position = new Point3D(x, y, z);
		}

		internal Point3D Position;
	}

	public class DxfVertex3DCollection : List<DxfVertex3D>
	{
		public void Add(Point3D p)
		{
			Add(new DxfVertex3D(p.X, p.Y, p.Z));
		}
	}

	/// <summary>
	/// A polyline in world coordinates; the reader also turns 2-D and light-weight polylines into these.
	/// </summary>
	public class DxfPolyline3D : DxfEntity
	{
		private readonly DxfVertex3DCollection _vertices = new DxfVertex3DCollection();

		public DxfVertex3DCollection Vertices { get { return _vertices; } }
		public bool Closed { get; set; }
	}

	internal class DxfInsert : DxfEntity
	{
		internal string BlockName;
		internal Point3D InsertionPoint;
		internal Vector3D Scale = new Vector3D(1, 1, 1);
		internal double Rotation;		// degrees
		internal int Columns = 1;
		internal int Rows = 1;
		internal double ColumnSpacing;
		internal double RowSpacing;
	}

	/// <summary>
	/// A paper-space window onto model space: the model point ViewCenter shows at Center, scaled so that
	/// ViewHeight model units fill Height paper units.
	/// </summary>
	public class DxfViewport : DxfEntity
	{
		internal Point3D Center;
		internal double Width;
		internal double Height;
		internal int Id;
		internal bool On = true;
		internal Point3D ViewCenter;
		internal double ViewHeight;
	}
}
