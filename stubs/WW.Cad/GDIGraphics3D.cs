// Stand-in for the CAD library's GDI rendering (WW.Cad.Drawing, .Drawing.GDI) and its scale helper (WW.Cad.Base):
// own code. Entities are turned into drawables (polylines and text in world or paper coordinates), measured through
// a transform, and drawn on a System.Drawing.Graphics through To2DTransform.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Math;
using Color = System.Drawing.Color;

namespace WW.Cad.Base
{
	public static class DxfUtil
	{
		/// <summary>
		/// The transform that scales the box from1-from2 uniformly to fit the box to1-to2 (the smaller of the two
		/// axis ratios; the sign of each axis ratio is kept, so a box can be flipped) and moves fromCenter to
		/// toCenter.
		/// </summary>
		public static Matrix4D GetScaleTransform(Point3D from1, Point3D from2, Point3D fromCenter,
			Point3D to1, Point3D to2, Point3D toCenter)
		{
			double sx = Ratio(to2.X - to1.X, from2.X - from1.X);
			double sy = Ratio(to2.Y - to1.Y, from2.Y - from1.Y);
			double s = System.Math.Min(System.Math.Abs(sx), System.Math.Abs(sy));
			if (double.IsInfinity(s))
			{
				s = 1;
			}
			return Matrix4D.Translation(toCenter.X, toCenter.Y, toCenter.Z)
				* Matrix4D.Scaling(sx < 0 ? -s : s, sy < 0 ? -s : s, s)
				* Matrix4D.Translation(-fromCenter.X, -fromCenter.Y, -fromCenter.Z);
		}

		// A zero source extent gives an infinite ratio, so the other axis decides.
		private static double Ratio(double to, double from)
		{
			return from == 0 ? (to < 0 ? double.NegativeInfinity : double.PositiveInfinity) : to / from;
		}
	}
}

namespace WW.Cad.Drawing
{
	public class GraphicsConfig
	{
		/// <summary>
		/// White background; colours that would not show on it (white, colour 7) are drawn black.
		/// </summary>
		public static readonly GraphicsConfig WhiteBackgroundCorrectForBackColor = new GraphicsConfig(Color.White, true);

		internal readonly Color BackColor;
		internal readonly bool CorrectColorForBackColor;

		private GraphicsConfig(Color backColor, bool correct)
		{
			BackColor = backColor;
			CorrectColorForBackColor = correct;
		}
	}
}

namespace WW.Cad.Drawing.GDI
{
	public class GDIGraphics3D
	{
		private const int MaxDepth = 16;

		private class Clip
		{
			internal Point3D Min;
			internal Point3D Max;
		}

		private class Drawable
		{
			internal Color Color;
			internal float Width;
			internal double[] Pattern;		// world units, DXF convention
			internal Point3D[] Points;
			internal bool Closed;
			internal string Text;			// text: anchor Points[0], Points[1] = anchor + x * height, Points[2] = anchor + y * height
			internal TextHorizontalAlignment HAlign;
			internal TextVerticalAlignment VAlign;
			internal double WidthFactor;
			internal Clip Clip;
			internal bool BoundsOnly;
		}

		private readonly GraphicsConfig _config;
		private readonly List<Drawable> _drawables = new List<Drawable>();
		private DxfModel _model;

		public GDIGraphics3D(GraphicsConfig config)
		{
			_config = config;
			To2DTransform = Matrix4D.Identity;
		}

		public Matrix4D To2DTransform { get; set; }

		/// <summary>
		/// Model space.
		/// </summary>
		public void CreateDrawables(DxfModel model)
		{
			CreateDrawables(model, null, null);
		}

		/// <summary>
		/// A paper layout: its own entities, and model space seen through each of the given viewports. The
		/// model layout (or none) gives model space.
		/// </summary>
		public void CreateDrawables(DxfModel model, DxfLayout layout, List<DxfViewport> viewports)
		{
			_drawables.Clear();
			_model = model;
			if (layout == null || layout.IsModel)
			{
				AddEntities(model.Entities, Matrix4D.Identity, null, Color.Black, null, 0);
				return;
			}
			AddEntities(layout.Entities, Matrix4D.Identity, null, Color.Black, null, 0);
			foreach (DxfViewport v in viewports ?? layout.Viewports)
			{
				if (v.ViewHeight <= 0 || v.Height <= 0)
				{
					continue;
				}
				double k = v.Height / v.ViewHeight;
				Matrix4D m = Matrix4D.Translation(v.Center.X, v.Center.Y, 0) * Matrix4D.Scaling(k, k, k)
					* Matrix4D.Translation(-v.ViewCenter.X, -v.ViewCenter.Y, 0);
				Clip clip = new Clip
				{
					Min = new Point3D(v.Center.X - v.Width / 2, v.Center.Y - v.Height / 2, 0),
					Max = new Point3D(v.Center.X + v.Width / 2, v.Center.Y + v.Height / 2, 0)
				};
				_drawables.Add(new Drawable { Points = new Point3D[] { clip.Min, clip.Max }, BoundsOnly = true });
				AddEntities(model.Entities, m, null, Color.Black, clip, 0);
			}
		}

		/// <summary>
		/// Grows bounds by the drawables seen through transform; model space inside viewports counts by the
		/// viewport's rectangle only.
		/// </summary>
		public void BoundingBox(Bounds3D bounds, Matrix4D transform)
		{
			foreach (Drawable d in _drawables)
			{
				if (d.Clip != null)
				{
					continue;
				}
				if (d.Text == null)
				{
					foreach (Point3D p in d.Points)
					{
						bounds.Update(transform.Transform(p));
					}
					continue;
				}
				// Text: an estimated box.
				double w = DxfText.CharWidth * d.Text.Length * d.WidthFactor;
				double x0 = d.HAlign == TextHorizontalAlignment.Left ? 0 : d.HAlign == TextHorizontalAlignment.Center ? -w / 2 : -w;
				double y0 = d.VAlign == TextVerticalAlignment.Baseline ? 0 : d.VAlign == TextVerticalAlignment.Bottom ? 0.3
					: d.VAlign == TextVerticalAlignment.Middle ? -0.5 : -1;
				Vector3D ux = new Vector3D(d.Points[1].X - d.Points[0].X, d.Points[1].Y - d.Points[0].Y, d.Points[1].Z - d.Points[0].Z);
				Vector3D uy = new Vector3D(d.Points[2].X - d.Points[0].X, d.Points[2].Y - d.Points[0].Y, d.Points[2].Z - d.Points[0].Z);
				foreach (double x in new double[] { x0, x0 + w })
				{
					foreach (double y in new double[] { y0, y0 + 1 })
					{
						bounds.Update(transform.Transform(Point3D.Add(Point3D.Add(d.Points[0], ux, x), uy, y)));
					}
				}
			}
		}

		/// <summary>
		/// Draws through To2DTransform, clipped to the rectangle.
		/// </summary>
		public void Draw(Graphics g, Rectangle rectangle)
		{
			GraphicsState state = g.Save();
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			Matrix4D t = To2DTransform;
			double scale = t.PlanScale;
			Clip current = null;
			g.SetClip(rectangle);
			foreach (Drawable d in _drawables)
			{
				if (d.BoundsOnly)
				{
					continue;
				}
				if (d.Clip != current)
				{
					g.SetClip(rectangle);
					if (d.Clip != null)
					{
						PointF a = ToPixel(t, d.Clip.Min), b = ToPixel(t, d.Clip.Max);
						g.IntersectClip(RectangleF.FromLTRB(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y),
							System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y)));
					}
					current = d.Clip;
				}
				if (d.Text != null)
				{
					DrawText(g, t, d);
					continue;
				}
				PointF[] pts = Array.ConvertAll(d.Points, p => ToPixel(t, p));
				if (pts.Length < 2)
				{
					continue;
				}
				using (Pen pen = new Pen(d.Color, d.Width))
				{
					float[] dash = DashPattern(d.Pattern, scale, d.Width);
					if (dash != null)
					{
						pen.DashPattern = dash;
					}
					if (d.Closed && pts.Length > 2)
					{
						g.DrawPolygon(pen, pts);
					}
					else
					{
						g.DrawLines(pen, pts);
					}
				}
			}
			g.Restore(state);
		}

		private static PointF ToPixel(Matrix4D t, Point3D p)
		{
			Point3D q = t.Transform(p);
			return new PointF((float)q.X, (float)q.Y);
		}

		// DXF pattern (dash > 0, gap < 0, dot = 0, in drawing units) to a GDI+ pattern in pen widths, starting with a
		// dash; null (solid) when there is none or it is under 3 pixels long.
		private static float[] DashPattern(double[] pattern, double scale, float width)
		{
			if (pattern == null || pattern.Length < 2)
			{
				return null;
			}
			List<double> runs = new List<double>();	// alternating dash, gap lengths in pixels
			double total = 0;
			int start = Array.FindIndex(pattern, e => e >= 0);
			if (start < 0)
			{
				return null;
			}
			for (int i = 0; i < pattern.Length; i++)
			{
				double e = pattern[(start + i) % pattern.Length];
				bool dash = e >= 0;
				double len = e == 0 ? 1.0 : System.Math.Abs(e) * scale;
				total += len;
				if (runs.Count % 2 == (dash ? 1 : 0))
				{
					runs[runs.Count - 1] += len;
				}
				else
				{
					runs.Add(len);
				}
			}
			if (runs.Count < 2 || total < 3)
			{
				return null;
			}
			if (runs.Count % 2 == 1)
			{
				runs[0] += runs[runs.Count - 1];
				runs.RemoveAt(runs.Count - 1);
			}
			return runs.ConvertAll(r => (float)System.Math.Max(0.1, r / width)).ToArray();
		}

		private void DrawText(Graphics g, Matrix4D t, Drawable d)
		{
			PointF a = ToPixel(t, d.Points[0]), x = ToPixel(t, d.Points[1]), y = ToPixel(t, d.Points[2]);
			double h = System.Math.Sqrt((y.X - a.X) * (y.X - a.X) + (y.Y - a.Y) * (y.Y - a.Y));
			double xl = System.Math.Sqrt((x.X - a.X) * (x.X - a.X) + (x.Y - a.Y) * (x.Y - a.Y));
			if (h < 1 || string.IsNullOrEmpty(d.Text))
			{
				return;
			}
			// Text is always drawn in a generic sans-serif font here, whatever the text style
			// says, unlike the library, which draws with the style's font.
			FontFamily family = FontFamily.GenericSansSerif;
			// The text height is the capital height, about 0.72 of the font's em size.
			float em = (float)(h / 0.72);
			float ascent = em * family.GetCellAscent(FontStyle.Regular) / family.GetEmHeight(FontStyle.Regular);
			float descent = em * family.GetCellDescent(FontStyle.Regular) / family.GetEmHeight(FontStyle.Regular);
			using (Font font = new Font(family, em, FontStyle.Regular, GraphicsUnit.Pixel))
			using (SolidBrush brush = new SolidBrush(d.Color))
			{
				GraphicsState state = g.Save();
				g.TranslateTransform(a.X, a.Y);
				g.RotateTransform((float)(System.Math.Atan2(x.Y - a.Y, x.X - a.X) * 180 / System.Math.PI));
				g.ScaleTransform((float)(xl / h * d.WidthFactor), 1);
				float w = g.MeasureString(d.Text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
				float left = d.HAlign == TextHorizontalAlignment.Left ? 0 : d.HAlign == TextHorizontalAlignment.Center ? -w / 2 : -w;
				float top = d.VAlign == TextVerticalAlignment.Baseline ? -ascent
					: d.VAlign == TextVerticalAlignment.Bottom ? -ascent - descent
					: d.VAlign == TextVerticalAlignment.Middle ? -ascent + (float)h / 2 : -ascent + (float)h;
				g.DrawString(d.Text, font, brush, left, top, StringFormat.GenericTypographic);
				g.Restore(state);
			}
		}

		private Color Resolve(DxfEntity e, DxfLayer layer, Color blockColor)
		{
			int rgb;
			if (e.Color.IsByBlock)
			{
				return blockColor;
			}
			if (e.Color.IsByLayer)
			{
				rgb = layer != null ? layer.Color.Rgb : 0xFFFFFF;
			}
			else
			{
				rgb = e.Color.Rgb;
			}
			Color c = Color.FromArgb(255, Color.FromArgb(rgb));
			Color back = _config.BackColor;
			if (_config.CorrectColorForBackColor
				&& System.Math.Abs(c.R - back.R) + System.Math.Abs(c.G - back.G) + System.Math.Abs(c.B - back.B) < 24)
			{
				c = back.GetBrightness() > 0.5 ? Color.Black : Color.White;
			}
			return c;
		}

		// Entities on layer 0 inside a block take the layer of the insert.
		private void AddEntities(List<DxfEntity> entities, Matrix4D m, DxfLayer parentLayer, Color blockColor, Clip clip, int depth)
		{
			foreach (DxfEntity e in entities)
			{
				DxfLayer layer = e.Layer;
				if (parentLayer != null && (layer == null || layer.Name == "0"))
				{
					layer = parentLayer;
				}
				if (layer != null && (layer.Off || layer.Frozen))
				{
					continue;
				}
				Drawable d = new Drawable { Color = Resolve(e, layer, blockColor), Clip = clip, WidthFactor = 1 };
				d.Width = e.LineWeight > 0 ? System.Math.Max(1f, e.LineWeight * 0.04f) : 1f;
				DxfLineType lt = e.LineType ?? (layer != null ? layer.LineType : null);
				if (lt != null && lt.Pattern.Length > 1)
				{
					d.Pattern = Array.ConvertAll(lt.Pattern, p => p * m.PlanScale);
				}
				Matrix4D mo = m * Matrix4D.Ocs(e.Extrusion);

				if (e is DxfLine)
				{
					d.Points = new Point3D[] { m.Transform(((DxfLine)e).Start), m.Transform(((DxfLine)e).End) };
				}
				else if (e is DxfCircle)
				{
					DxfCircle c = (DxfCircle)e;
					DxfArc arc = e as DxfArc;
					double a0 = 0, sweep = 360;
					if (arc != null)
					{
						a0 = arc.StartAngle;
						sweep = arc.EndAngle - arc.StartAngle;
						while (sweep <= 0) sweep += 360;
						while (sweep > 360) sweep -= 360;
					}
					int n = System.Math.Max(4, (int)System.Math.Ceiling(sweep / 360 * 128));
					d.Points = new Point3D[arc != null ? n + 1 : n];
					for (int i = 0; i < d.Points.Length; i++)
					{
						double t = (a0 + sweep * i / n) * System.Math.PI / 180;
						d.Points[i] = mo.Transform(new Point3D(c.Center.X + c.Radius * System.Math.Cos(t), c.Center.Y + c.Radius * System.Math.Sin(t), c.Center.Z));
					}
					d.Closed = arc == null;
				}
				else if (e is DxfPolyline3D)
				{
					DxfPolyline3D p = (DxfPolyline3D)e;
					d.Points = p.Vertices.ConvertAll(v => m.Transform(v.Position)).ToArray();
					d.Closed = p.Closed;
				}
				else if (e is DxfText)
				{
					DxfText t = (DxfText)e;
					Point3D a = (t.HorizontalAlignment == TextHorizontalAlignment.Left && t.VerticalAlignment == TextVerticalAlignment.Baseline)
						? t.Position : (t.AlignmentPoint2 ?? t.Position);
					double c = System.Math.Cos(t.Rotation) * t.Height, s = System.Math.Sin(t.Rotation) * t.Height;
					d.Text = t.Text;
					d.Points = new Point3D[] { mo.Transform(a), mo.Transform(new Point3D(a.X + c, a.Y + s, a.Z)), mo.Transform(new Point3D(a.X - s, a.Y + c, a.Z)) };
					d.HAlign = t.HorizontalAlignment;
					d.VAlign = t.VerticalAlignment;
					d.WidthFactor = t.WidthFactor;
				}
				else if (e is DxfInsert)
				{
					DxfInsert ins = (DxfInsert)e;
					DxfBlock block;
					if (depth < MaxDepth && _model.Blocks.TryGetValue(ins.BlockName, out block))
					{
						for (int col = 0; col < ins.Columns; col++)
						{
							for (int row = 0; row < ins.Rows; row++)
							{
								Matrix4D bm = mo * Matrix4D.Translation(ins.InsertionPoint.X, ins.InsertionPoint.Y, ins.InsertionPoint.Z)
									* Matrix4D.RotationZ(ins.Rotation * System.Math.PI / 180)
									* Matrix4D.Translation(col * ins.ColumnSpacing, row * ins.RowSpacing, 0)
									* Matrix4D.Scaling(ins.Scale.X, ins.Scale.Y, ins.Scale.Z)
									* Matrix4D.Translation(-block.BasePoint.X, -block.BasePoint.Y, -block.BasePoint.Z);
								AddEntities(block.Entities, bm, layer, d.Color, clip, depth + 1);
							}
						}
					}
					continue;
				}
				else
				{
					// Every other entity type is dropped in this stub, unlike the library's
					// renderer, which draws many more kinds of entity.
					continue;
				}
				_drawables.Add(d);
			}
		}
	}
}
