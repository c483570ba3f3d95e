// Part of the stand-in for ABCpdf (WebSupergoo.ABCpdf13): PDFsharp's font resolver over Debian's DejaVu fonts
// (fonts-dejavu-core; fonts-dejavu-extra adds the italic faces, otherwise italic is slanted by PDFsharp).
// Any family name maps to DejaVu Sans, Serif or Sans Mono.
using System;
using System.IO;
using PdfSharp.Fonts;

namespace WebSupergoo.ABCpdf13
{
    internal class DejaVuFontResolver : IFontResolver
    {
        private const string Folder = "/usr/share/fonts/truetype/dejavu";
        private static readonly object Lock = new object();

        /// <summary>Makes this PDFsharp's font resolver, once, before the first font is made.</summary>
        internal static void Install()
        {
            lock (Lock)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string name = (familyName ?? "").ToLowerInvariant();
            string family;
            string italicName = "Oblique";
            if (name.Contains("mono") || name.Contains("courier") || name.Contains("consol")
                || name.Contains("fixed"))
                family = "DejaVuSansMono";
            else if ((name.Contains("serif") && !name.Contains("sans")) || name.Contains("times") || name.Contains("roman")
                || name.Contains("georgia") || name.Contains("cambria") || name.Contains("garamond") || name.Contains("palatino")
                || name.Contains("book antiqua"))
            {
                family = "DejaVuSerif";
                italicName = "Italic";
            }
            else
                family = "DejaVuSans";

            string face = family + (bold ? "-Bold" : "") + (italic ? (bold ? italicName : "-" + italicName) : "");
            if (File.Exists(FileOf(face)))
                return new FontResolverInfo(face);
            face = family + (bold ? "-Bold" : "");
            if (File.Exists(FileOf(face)))
                return new FontResolverInfo(face, false, italic);
            return new FontResolverInfo(family, bold, italic);
        }

        public byte[] GetFont(string faceName)
        {
            string file = FileOf(faceName);
            if (!File.Exists(file))
                throw new FileNotFoundException("Font file not found (Debian package fonts-dejavu-core)", file);
            return File.ReadAllBytes(file);
        }

        private static string FileOf(string face)
        {
            return Path.Combine(Folder, face + ".ttf");
        }
    }
}
