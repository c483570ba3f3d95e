// Stand-in for ComponentOne C1SuperTooltip's C1SuperLabel (C1.Win.C1SuperTooltip): own code on Windows Forms. A label
// whose Text is HTML-like markup (the program gives it XML elements of its help files and a table of update
// messages). It renders paragraphs and blocks (p, div, h1-h3, ul/ol/li, table rows and cells), line breaks, bold,
// italic, underline, font colours and links, wrapping words to its width; images are left out and other elements
// show their text. A click on a link raises LinkClicked with the link's href.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public delegate void C1SuperLabelLinkClickedEventHandler(object sender, C1SuperLabelLinkClickedEventArgs e);

    public class C1SuperLabelLinkClickedEventArgs : EventArgs
    {
        public C1SuperLabelLinkClickedEventArgs(string href)
        {
            HRef = href;
        }

        public string HRef { get; }
    }

    public class C1SuperLabel : Control
    {
        private static readonly Regex Tag = new Regex(@"<(/?)([A-Za-z][\w:.-]*)((?:\s+[^\s=/>]+(?:\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+))?)*)\s*(/?)>",
            RegexOptions.Compiled);
        private static readonly Regex Attribute = new Regex(@"([^\s=/>]+)\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.Compiled);

        private BorderStyle _borderStyle = BorderStyle.None;
        private bool _useMnemonic = true;
        private List<Piece> _pieces;
        private int _laidOutWidth = -1;

        public C1SuperLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
        }

        public event C1SuperLabelLinkClickedEventHandler LinkClicked;

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Relayout();
            }
        }

        // As in a Label: "&&" shows one ampersand, a single '&' is hidden and underlines the next character, and
        // Alt with that character moves the focus to the next control.
        public bool UseMnemonic
        {
            get { return _useMnemonic; }
            set
            {
                _useMnemonic = value;
                Relayout();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Relayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Relayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Relayout();
        }

        private void Relayout()
        {
            _pieces = null;
            Invalidate();
        }

        private Rectangle ContentBounds
        {
            get
            {
                int border = _borderStyle == BorderStyle.Fixed3D ? 2 : _borderStyle == BorderStyle.FixedSingle ? 1 : 0;
                return Rectangle.Inflate(ClientRectangle, -(border + 3), -(border + 2));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (_borderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(g, ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
            else if (_borderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
            Rectangle content = ContentBounds;
            g.SetClip(content);
            foreach (Piece piece in Layout())
            {
                TextRenderer.DrawText(g, piece.Text, piece.Font, piece.Bounds.Location, piece.Color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                if (piece.Underline)
                {
                    using (Pen pen = new Pen(piece.Color))
                        g.DrawLine(pen, piece.Bounds.Left, piece.Bounds.Bottom - 1, piece.Bounds.Right, piece.Bounds.Bottom - 1);
                }
                else if (piece.MnemonicIndex >= 0)
                {
                    int x0 = piece.Bounds.X + Width(piece.Text.Substring(0, piece.MnemonicIndex), piece.Font);
                    int x1 = piece.Bounds.X + Width(piece.Text.Substring(0, piece.MnemonicIndex + 1), piece.Font);
                    using (Pen pen = new Pen(piece.Color))
                        g.DrawLine(pen, x0, piece.Bounds.Bottom - 1, x1, piece.Bounds.Bottom - 1);
                }
            }
            g.ResetClip();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = LinkAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            string href = LinkAt(e.Location);
            if (href != null && e.Button == MouseButtons.Left)
                LinkClicked?.Invoke(this, new C1SuperLabelLinkClickedEventArgs(href));
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            if (!_useMnemonic || !Enabled || !Visible || Parent == null)
                return false;
            foreach (Piece piece in Layout())
            {
                if (piece.MnemonicIndex >= 0 && char.ToUpperInvariant(piece.Text[piece.MnemonicIndex]) == char.ToUpperInvariant(charCode))
                {
                    Parent.SelectNextControl(this, true, false, true, false);
                    return true;
                }
            }
            return false;
        }

        private string LinkAt(Point point)
        {
            foreach (Piece piece in Layout())
            {
                if (piece.HRef != null && piece.Bounds.Contains(point))
                    return piece.HRef;
            }
            return null;
        }

        private static int Width(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font, Size.Empty, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
        }

        #region Layout

        private class Piece
        {
            public string Text;
            public Font Font;
            public Color Color;
            public string HRef;
            public Rectangle Bounds;
            public bool Underline;
            public int MnemonicIndex = -1;
        }

        private class Style
        {
            public FontStyle FontStyle;
            public float Scale = 1;
            public Color? Color;
            public string HRef;

            public Style Copy()
            {
                return (Style)MemberwiseClone();
            }
        }

        /// <summary>Words placed line by line, wrapped at the label's width; cached until text, font or size change.</summary>
        private List<Piece> Layout()
        {
            Rectangle content = ContentBounds;
            if (_pieces != null && _laidOutWidth == content.Width)
                return _pieces;
            _laidOutWidth = content.Width;
            _pieces = new List<Piece>();
            Flow flow = new Flow(this, content);
            Stack<Style> styles = new Stack<Style>();
            styles.Push(new Style());
            Stack<string> lists = new Stack<string>();
            int[] counters = new int[32];
            string text = Text ?? "";
            int at = 0;
            bool inCell = false;
            foreach (Match tag in Tag.Matches(text))
            {
                flow.AddText(Decode(text.Substring(at, tag.Index - at)), styles.Peek());
                at = tag.Index + tag.Length;
                string name = tag.Groups[2].Value.ToLowerInvariant();
                bool closing = tag.Groups[1].Value == "/";
                bool empty = tag.Groups[4].Value == "/";
                switch (name)
                {
                    case "br":
                        flow.NewLine(true);
                        continue;
                    case "hr":
                    case "img":
                        flow.NewLine(false);
                        continue;
                    case "p":
                    case "h1":
                    case "h2":
                    case "h3":
                        if (closing)
                            flow.NewLine(false);
                        else
                            flow.NewParagraph();
                        break;
                    case "div":
                    case "tr":
                    case "table":
                        flow.NewLine(false);
                        inCell = false;
                        break;
                    case "ul":
                    case "ol":
                        flow.NewLine(false);
                        if (closing)
                        {
                            if (lists.Count > 0)
                                lists.Pop();
                        }
                        else if (!empty)
                        {
                            lists.Push(name);
                            counters[Math.Min(lists.Count, counters.Length - 1)] = 0;
                        }
                        flow.Indent = lists.Count * 16;
                        continue;
                    case "li":
                        flow.NewLine(false);
                        if (!closing)
                        {
                            int level = Math.Min(lists.Count, counters.Length - 1);
                            string bullet = lists.Count > 0 && lists.Peek() == "ol" ? ++counters[level] + "." : "\u2022";
                            flow.AddText(bullet + " ", styles.Peek());
                        }
                        continue;
                    // In this stub, table cells do not line up in columns: each cell simply
                    // follows the previous one on the same line, with a 12-pixel gap between them.
                    // C1SuperLabel lays out the cells of a table in columns.
                    case "td":
                    case "th":
                        if (!closing && inCell)
                            flow.AddGap(12);
                        inCell = true;
                        break;
                }
                if (empty)
                    continue;
                if (closing)
                {
                    if (styles.Count > 1)
                        styles.Pop();
                    continue;
                }
                Style style = styles.Peek().Copy();
                Dictionary<string, string> attributes = Attributes(tag.Groups[3].Value);
                switch (name)
                {
                    case "b":
                    case "strong":
                    case "th":
                        style.FontStyle |= FontStyle.Bold;
                        break;
                    case "i":
                    case "em":
                        style.FontStyle |= FontStyle.Italic;
                        break;
                    case "u":
                        style.FontStyle |= FontStyle.Underline;
                        break;
                    case "h1":
                    case "h2":
                    case "h3":
                        style.FontStyle |= FontStyle.Bold;
                        style.Scale = name == "h1" ? 1.5f : name == "h2" ? 1.3f : 1.15f;
                        break;
                    case "a":
                        string href;
                        if (attributes.TryGetValue("href", out href))
                        {
                            style.HRef = href;
                            style.Color = Color.Blue;
                            style.FontStyle |= FontStyle.Underline;
                        }
                        break;
                }
                // Only a color attribute changes the text colour here. This stub ignores style
                // attributes, whose CSS C1SuperLabel applies.
                string colour;
                if (attributes.TryGetValue("color", out colour))
                {
                    try
                    {
                        style.Color = ColorTranslator.FromHtml(colour);
                    }
                    catch (Exception)
                    {
                    }
                }
                styles.Push(style);
            }
            flow.AddText(Decode(text.Substring(at)), styles.Peek());
            return _pieces;
        }

        private static Dictionary<string, string> Attributes(string text)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Attribute.Matches(text))
            {
                string value = m.Groups[2].Value;
                if (value.Length >= 2 && (value[0] == '"' || value[0] == '\''))
                    value = value.Substring(1, value.Length - 2);
                attributes[m.Groups[1].Value] = WebUtility.HtmlDecode(value);
            }
            return attributes;
        }

        private static string Decode(string text)
        {
            return WebUtility.HtmlDecode(text);
        }

        /// <summary>Places words left to right, wrapping at the right edge; white space collapses as in HTML.</summary>
        private class Flow
        {
            private readonly C1SuperLabel _label;
            private readonly Rectangle _content;
            private readonly List<Piece> _line = new List<Piece>();
            private int _x, _y;
            private bool _space;

            public int Indent;

            public Flow(C1SuperLabel label, Rectangle content)
            {
                _label = label;
                _content = content;
                _x = content.Left;
                _y = content.Top;
            }

            private int Left { get { return _content.Left + Indent; } }

            public void AddText(string text, Style style)
            {
                if (text.Length == 0)
                    return;
                Font font = _label.FontFor(style);
                Color color = style.Color ?? _label.ForeColor;
                bool underline = ((_label.Font.Style | style.FontStyle) & FontStyle.Underline) != 0;
                int spaceWidth = Width(" ", font);
                int start = 0;
                for (int i = 0; i <= text.Length; i++)
                {
                    if (i < text.Length && !char.IsWhiteSpace(text[i]))
                        continue;
                    if (i > start)
                        AddWord(text.Substring(start, i - start), font, color, underline, style.HRef, spaceWidth);
                    if (i < text.Length)
                        _space = true;
                    start = i + 1;
                }
            }

            private void AddWord(string word, Font font, Color color, bool underline, string href, int spaceWidth)
            {
                int mnemonic = -1;
                if (_label._useMnemonic)
                    word = StripMnemonic(word, out mnemonic);
                if (word.Length == 0)
                    return;
                int width = Width(word, font);
                int gap = _space && _x > Left ? spaceWidth : 0;
                if (_x + gap + width > _content.Right && _x > Left)
                {
                    NewLine(false);
                    gap = 0;
                }
                // A link's space belongs to the link, so the underline runs on between its words.
                if (gap > 0 && href != null && _line.Count > 0 && _line[_line.Count - 1].HRef == href)
                {
                    Piece previous = _line[_line.Count - 1];
                    previous.Text += " ";
                    previous.Bounds.Width += gap;
                    gap = 0;
                    _x = previous.Bounds.Right;
                }
                Piece piece = new Piece
                {
                    Text = word,
                    Font = font,
                    Color = color,
                    HRef = href,
                    Underline = underline,
                    Bounds = new Rectangle(_x + gap, _y, width, font.Height),
                    MnemonicIndex = mnemonic
                };
                _line.Add(piece);
                _label._pieces.Add(piece);
                _x = piece.Bounds.Right;
                _space = false;
            }

            public void AddGap(int width)
            {
                _x += width;
                _space = false;
            }

            // Ends the line; an empty line only counts when forced (a <br>).
            public void NewLine(bool force)
            {
                if (_line.Count == 0 && !force)
                {
                    _x = Left;
                    return;
                }
                int height = _label.Font.Height;
                foreach (Piece piece in _line)
                    height = Math.Max(height, piece.Bounds.Height);
                foreach (Piece piece in _line)
                    piece.Bounds.Y = _y + height - piece.Bounds.Height;
                _y += height;
                _line.Clear();
                _x = Left;
                _space = false;
            }

            public void NewParagraph()
            {
                bool hadText = _line.Count > 0 || _y > _content.Top;
                NewLine(false);
                if (hadText)
                    _y += _label.Font.Height / 2;
            }

            private static string StripMnemonic(string word, out int index)
            {
                index = -1;
                if (word.IndexOf('&') < 0)
                    return word;
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                for (int i = 0; i < word.Length; i++)
                {
                    if (word[i] == '&' && i + 1 < word.Length)
                    {
                        i++;
                        if (word[i] != '&' && index < 0)
                            index = result.Length;
                    }
                    result.Append(word[i]);
                }
                return result.ToString();
            }
        }

        private readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>();

        // Underlines are drawn by OnPaint, the same way on every platform.
        private Font FontFor(Style style)
        {
            FontStyle fontStyle = (Font.Style | style.FontStyle) & ~FontStyle.Underline;
            string key = Font.Name + Font.Size + fontStyle + style.Scale;
            Font font;
            if (!_fonts.TryGetValue(key, out font))
            {
                font = new Font(Font.FontFamily, Font.Size * style.Scale, fontStyle);
                _fonts[key] = font;
            }
            return font;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Font font in _fonts.Values)
                    font.Dispose();
                _fonts.Clear();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
