// Stand-in for ABCpdf's System.Drawing look-alike (WebSupergoo.ABCpdf13.Drawing, .Drawing2D): own code, only the
// members the program calls, drawing through PDFsharp 6.2.4 onto the pages of a Doc. Page coordinates are points with
// the origin at the top left and y growing downwards, as in System.Drawing; fonts come from DejaVuFontResolver.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfRect = PdfSharp.Drawing.XRect;
using StringAlignment = System.Drawing.StringAlignment;

namespace WebSupergoo.ABCpdf13.Drawing
{
    /// <summary>A PDF document drawn page by page; its pages take the size of Doc.MediaBox when added.</summary>
    public class PDFDocument
    {
        public PDFDocument()
        {
            Doc = new Doc();
        }

        public Doc Doc { get; private set; }

        public Page AddPage()
        {
            PdfPage page = Doc.AddPage();
            return new Page(new Graphics(Doc.GraphicsOf(page)));
        }

        public void Save(string path)
        {
            Doc.Save(path);
        }
    }

    public class Page
    {
        internal Page(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }

    /// <summary>A colour as 32-bit ARGB; alpha 0 is fully transparent.</summary>
    public struct Color
    {
        private readonly int _argb;

        private Color(int argb)
        {
            _argb = argb;
        }

        public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }
        public static Color Gray { get { return new Color(unchecked((int)0xFF808080)); } }

        public static Color FromArgb(int argb)
        {
            return new Color(argb);
        }

        internal XColor ToXColor()
        {
            return XColor.FromArgb((_argb >> 24) & 0xFF, (_argb >> 16) & 0xFF, (_argb >> 8) & 0xFF, _argb & 0xFF);
        }
    }

    public class Pen
    {
        public Pen(Color color) : this(color, 1.0)
        {
        }

        public Pen(Color color, double width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        public double Width { get; set; }
        public Drawing2D.DashStyle DashStyle { get; set; }

        internal XPen ToXPen()
        {
            return new XPen(Color.ToXColor(), Width) { DashStyle = DashStyle.ToXDashStyle() };
        }
    }

    public abstract class Brush
    {
        public abstract Color Color { get; }

        internal XBrush ToXBrush()
        {
            return new XSolidBrush(Color.ToXColor());
        }
    }

    public class SolidBrush : Brush
    {
        private readonly Color _color;

        public SolidBrush(Color color)
        {
            _color = color;
        }

        public override Color Color { get { return _color; } }
    }

    [Flags]
    public enum FontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    public static class FontInfoConvert
    {
        public static FontStyle ToFontStyle(System.Drawing.FontStyle style)
        {
            FontStyle s = FontStyle.Regular;
            if ((style & System.Drawing.FontStyle.Bold) != 0) s |= FontStyle.Bold;
            if ((style & System.Drawing.FontStyle.Italic) != 0) s |= FontStyle.Italic;
            if ((style & System.Drawing.FontStyle.Underline) != 0) s |= FontStyle.Underline;
            if ((style & System.Drawing.FontStyle.Strikeout) != 0) s |= FontStyle.Strikeout;
            return s;
        }
    }

    /// <summary>A font by family name, size in points and style; any family is drawn with DejaVu (see the resolver).</summary>
    public class Font
    {
        private XFont _font;

        public Font(string familyName, double emSize) : this(familyName, emSize, FontStyle.Regular)
        {
        }

        public Font(string familyName, double emSize, FontStyle style)
        {
            if (emSize <= 0)
                throw new ArgumentException("The font size must be positive", nameof(emSize));
            Name = string.IsNullOrEmpty(familyName) ? "Arial" : familyName;
            Size = emSize;
            Style = style;
        }

        public string Name { get; private set; }
        public double Size { get; private set; }
        public FontStyle Style { get; private set; }

        internal XFont ToXFont()
        {
            if (_font == null)
            {
                DejaVuFontResolver.Install();
                _font = new XFont(Name, Size, (XFontStyleEx)(int)Style, new XPdfFontOptions(PdfFontEncoding.Unicode));
            }
            return _font;
        }
    }

    /// <summary>Text alignment: Alignment across (Near = left), LineAlignment down (Near = top).</summary>
    public class StringFormat
    {
        public StringAlignment Alignment { get; set; }
        public StringAlignment LineAlignment { get; set; }
    }

    /// <summary>An image held as its encoded bytes (PNG, JPEG, BMP, or any format System.Drawing reads).</summary>
    public class Image
    {
        private readonly WebSupergoo.ABCpdf13.XImage _image;

        private Image(WebSupergoo.ABCpdf13.XImage image)
        {
            _image = image;
        }

        /// <summary>Reads the whole stream, wherever its position stands.</summary>
        public static Image FromStream(Stream stream)
        {
            WebSupergoo.ABCpdf13.XImage image = new WebSupergoo.ABCpdf13.XImage();
            image.SetStream(stream);
            return new Image(image);
        }

        internal WebSupergoo.ABCpdf13.XImage Data { get { return _image; } }
    }

    /// <summary>Draws on one PDF page, in points from the top left corner.</summary>
    public class Graphics
    {
        private readonly XGraphics _g;

        internal Graphics(XGraphics g)
        {
            _g = g;
        }

        public void DrawLine(Pen pen, double x1, double y1, double x2, double y2)
        {
            _g.DrawLine(pen.ToXPen(), x1, y1, x2, y2);
        }

        /// <summary>A polyline through the points; fewer than two points draw nothing.</summary>
        public void DrawLines(Pen pen, System.Drawing.PointF[] points)
        {
            if (points.Length < 2)
                return;
            _g.DrawLines(pen.ToXPen(), Array.ConvertAll(points, p => new XPoint(p.X, p.Y)));
        }

        public void DrawLines(Pen pen, System.Drawing.Point[] points)
        {
            if (points.Length < 2)
                return;
            _g.DrawLines(pen.ToXPen(), Array.ConvertAll(points, p => new XPoint(p.X, p.Y)));
        }

        public void DrawRectangle(Pen pen, double x, double y, double width, double height)
        {
            _g.DrawRectangle(pen.ToXPen(), x, y, width, height);
        }

        public void DrawEllipse(Pen pen, double x, double y, double width, double height)
        {
            _g.DrawEllipse(pen.ToXPen(), x, y, width, height);
        }

        public void FillEllipse(Brush brush, System.Drawing.RectangleF rect)
        {
            FillEllipse(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void FillEllipse(Brush brush, double x, double y, double width, double height)
        {
            _g.DrawEllipse(brush.ToXBrush(), x, y, width, height);
        }

        /// <summary>The image stretched over the rectangle.</summary>
        public void DrawImage(Image image, System.Drawing.RectangleF rect)
        {
            DrawImage(image, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void DrawImage(Image image, double x, double y, double width, double height)
        {
            _g.DrawImage(image.Data.Image, x, y, width, height);
        }

        /// <summary>Text placed at a point by the format; lines break at CR/LF only.</summary>
        public void DrawString(string s, Font font, Brush brush, double x, double y, StringFormat format)
        {
            DrawText(s, font, brush, new PdfRect(x, y, 0, 0), format, false);
        }

        /// <summary>
        /// Text in a rectangle: wrapped at spaces to its width, aligned across it by Alignment, lines starting at its
        /// top (the callers centre a single line themselves by moving the rectangle by MeasureString's height).
        /// </summary>
        public void DrawString(string s, Font font, Brush brush, System.Drawing.RectangleF layout, StringFormat format)
        {
            PdfRect box = new PdfRect(Math.Min(layout.Left, layout.Right), Math.Min(layout.Top, layout.Bottom),
                Math.Abs(layout.Width), Math.Abs(layout.Height));
            DrawText(s, font, brush, box, format, true);
        }

        /// <summary>
        /// Text turned a quarter left (read from bottom to top), centred on the point and filled with the brush; the
        /// callers' pen has the brush's colour, so the glyphs are not stroked as well.
        /// </summary>
        public void DrawStringV(string s, Font font, Pen pen, Brush brush, double x, double y)
        {
            XGraphicsState state = _g.Save();
            _g.RotateAtTransform(-90, new XPoint(x, y));
            DrawText(s, font, brush, new PdfRect(x, y, 0, 0),
                new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }, false);
            _g.Restore(state);
        }

        /// <summary>The size of the text, unwrapped: the widest line by the number of lines times the line height.</summary>
        public System.Drawing.SizeF MeasureString(string s, Font font)
        {
            XFont f = font.ToXFont();
            List<string> lines = Lines(s, f, 0);
            double width = 0;
            foreach (string line in lines)
                width = Math.Max(width, _g.MeasureString(line, f).Width);
            return new System.Drawing.SizeF((float)width, (float)(lines.Count * f.GetHeight()));
        }

        private void DrawText(string s, Font font, Brush brush, PdfRect box, StringFormat format, bool inRect)
        {
            if (string.IsNullOrEmpty(s))
                return;
            XFont f = font.ToXFont();
            XBrush b = brush.ToXBrush();
            List<string> lines = Lines(s, f, inRect ? box.Width : 0);
            double lineHeight = f.GetHeight();
            double total = lines.Count * lineHeight;
            double top = inRect ? box.Top : Place(format.LineAlignment, box.Top, box.Height, total);
            foreach (string line in lines)
            {
                double x = Place(format.Alignment, box.Left, box.Width, _g.MeasureString(line, f).Width);
                _g.DrawString(line, f, b, x, top, XStringFormats.TopLeft);
                top += lineHeight;
            }
        }

        private static double Place(StringAlignment alignment, double start, double room, double size)
        {
            switch (alignment)
            {
                case StringAlignment.Center:
                    return start + (room - size) / 2;
                case StringAlignment.Far:
                    return start + room - size;
                default:
                    return start;
            }
        }

        /// <summary>The text's lines (split at CR/LF); with a width above zero, words wrap to fit it.</summary>
        private List<string> Lines(string s, XFont font, double width)
        {
            List<string> lines = new List<string>();
            foreach (string para in s.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (width <= 0 || _g.MeasureString(para, font).Width <= width)
                {
                    lines.Add(para);
                    continue;
                }
                string current = "";
                foreach (string word in para.Split(' '))
                {
                    string trial = current.Length == 0 ? word : current + " " + word;
                    if (current.Length > 0 && _g.MeasureString(trial, font).Width > width)
                    {
                        lines.Add(current);
                        current = word;
                    }
                    else
                        current = trial;
                }
                lines.Add(current);
            }
            return lines;
        }
    }
}

namespace WebSupergoo.ABCpdf13.Drawing.Drawing2D
{
    /// <summary>A pen's dash pattern (solid by default); System.Drawing's DashStyle values convert to it.</summary>
    public struct DashStyle
    {
        private readonly System.Drawing.Drawing2D.DashStyle _style;

        private DashStyle(System.Drawing.Drawing2D.DashStyle style)
        {
            _style = style;
        }

        public static DashStyle Dash { get { return new DashStyle(System.Drawing.Drawing2D.DashStyle.Dash); } }

        public static implicit operator DashStyle(System.Drawing.Drawing2D.DashStyle style)
        {
            return new DashStyle(style);
        }

        internal XDashStyle ToXDashStyle()
        {
            switch (_style)
            {
                case System.Drawing.Drawing2D.DashStyle.Dash: return XDashStyle.Dash;
                case System.Drawing.Drawing2D.DashStyle.Dot: return XDashStyle.Dot;
                case System.Drawing.Drawing2D.DashStyle.DashDot: return XDashStyle.DashDot;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot: return XDashStyle.DashDotDot;
                default: return XDashStyle.Solid;
            }
        }
    }
}
