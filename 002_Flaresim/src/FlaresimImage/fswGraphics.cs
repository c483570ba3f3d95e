/*
 * Static helpers shared by the overlay image classes: stepping a percentage zoom along a fixed
 * ladder, writing and reading points and sizes as XML child elements, building the right fswImage
 * subclass from a saved element, a file path or an existing image, and fixed DPI values. The read
 * helpers raise fsexFileException for a missing element or a bad attribute, wrapping any other
 * error, while the save helpers do nothing for a null parent. The CreateImage overloads return
 * null when the file cannot be found or its type or extension is not recognised.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    public class fswGraphics
    {
        /// <summary>
        /// Zoom steps in percent, in ascending order. ZoomIn and ZoomOut match the current value
        /// against this list by index, so the list must stay sorted and the loop bounds must stay
        /// tied to its 16 entries.
        /// </summary>
        public static int[] _zoomFactors = { 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 125, 150, 200, 250, 300, 400 };

        //=====================================
        // Win32 API Declarations
        //=====================================
        [DllImport("gdi32.dll", EntryPoint = "CopyEnhMetaFile")]
        public static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, string lpszFile);
        /// <summary>
        /// Win32 call that frees an enhanced metafile handle, such as one returned by
        /// CopyEnhMetaFile.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteEnhMetaFile")]
        public static extern int DeleteEnhMetaFile(IntPtr hemf);

        public static double ZoomIn(double Current)
        {
            // The current percentage is truncated before matching, so 125.0 finds 125 and steps to
            // 150. A value not on the list, or 400 at the top, is returned unchanged.
            int Current0 = (int)Current;
            for (int j = 0; j < 15; j++)
            {
                if (_zoomFactors[j] == Current0)
                {
                    return _zoomFactors[++j];
                }
            }

            return Current;
        }

        public static double ZoomOut(double Current)
        {
            // Starts at index 1 so that a match can always step down one. E.g. 150 gives 125,
            // while 20, the lowest step, and values not on the list come back unchanged.
            for (int j = 1; j < 16; j++)
            {
                int Current0 = (int)Current;
                if (_zoomFactors[j] == Current0)
                {
                    return _zoomFactors[--j];
                }
            }

            return Current;
        }
        
        /// <summary>
        /// The integer overload writes a child element named Tag with X and Y attributes through
        /// generics.SaveFileInt. The PointF overload below uses SaveFileValue for fractional
        /// values.
        /// </summary>
        public static void XmlSavePoint(XElement El, string Tag, Point Pnt)
        {
            if (El == null)
            {
                return;
            }

            XElement NewEl = new XElement(Tag,
                new XAttribute("X", generics.SaveFileInt(Pnt.X)),
                new XAttribute("Y", generics.SaveFileInt(Pnt.Y)));
            El.Add(NewEl);
        }

        public static void XmlSavePoint(XElement El, string Tag, PointF Pnt)
        {
            if (El == null)
            {
                return;
            }

            XElement NewEl = new XElement(Tag,
                new XAttribute("X", generics.SaveFileValue(Pnt.X)),
                new XAttribute("Y", generics.SaveFileValue(Pnt.Y)));
            El.Add(NewEl);
        }

        public static void XmlReadPoint(XElement El, string Tag, ref Point Pnt)
        {
            try
            {
                // A missing element gives a "Cannot find point" error that is rethrown as is. A
                // missing X or Y attribute, or a value that cannot be parsed, falls to the general
                // catch and is wrapped with the tag name.
                XElement NewEl = El.Element(Tag);
                if (NewEl == null)
                {
                    throw new fsexFileException(string.Format("Cannot find point {0}", Tag));
                }
                Pnt.X = generics.ReadFileInt(NewEl.Attribute("X").Value);
                Pnt.Y = generics.ReadFileInt(NewEl.Attribute("Y").Value);
            }
            catch (fsexFileException FEx)
            {
                throw FEx;
            }
            catch (Exception Ex)
            {
                throw new fsexFileException(string.Format("Error reading point {0}", Tag), Ex);
            }
        }

        public static void XmlReadPoint(XElement El, string Tag, ref PointF Pnt)
        {
            try
            {
                XElement NewEl = El.Element(Tag);
                if (NewEl == null)
                {
                    throw new fsexFileException(string.Format("Cannot find point {0}", Tag));
                }
                // Values are read as doubles and narrowed to float to fit PointF.
                Pnt.X = (float)generics.ReadFileDbl(NewEl.Attribute("X").Value);
                Pnt.Y = (float)generics.ReadFileDbl(NewEl.Attribute("Y").Value);
            }
            catch (fsexFileException FEx)
            {
                throw FEx;
            }
            catch (Exception Ex)
            {
                throw new fsexFileException(string.Format("Error reading point {0}", Tag), Ex);
            }
        }

        public static void XmlSaveSize(XElement El, string Tag, Size Sz)
        {
            if (El == null)
            {
                return;
            }

            XElement NewEl = new XElement(Tag,
                new XAttribute("Height", generics.SaveFileInt(Sz.Height)),
                new XAttribute("Width", generics.SaveFileInt(Sz.Width)));
            El.Add(NewEl);
        }

        public static void XmlSaveSize(XElement El, string Tag, SizeF Sz)
        {
            if (El == null)
            {
                return;
            }

            XElement NewEl = new XElement(Tag,
                new XAttribute("Height", generics.SaveFileValue(Sz.Height)),
                new XAttribute("Width", generics.SaveFileValue(Sz.Width)));
            El.Add(NewEl);
        }

        /// <summary>
        /// Follows the same error rules as XmlReadPoint, reading Height before Width.
        /// </summary>
        public static void XmlReadSize(XElement El, string Tag, ref Size Sz)
        {
            try
            {
                XElement NewEl = El.Element(Tag);
                if (NewEl == null)
                {
                    throw new fsexFileException(string.Format("Cannot find size {0}", Tag));
                }
                Sz.Height = generics.ReadFileInt(NewEl.Attribute("Height").Value);
                Sz.Width = generics.ReadFileInt(NewEl.Attribute("Width").Value);
            }
            catch (fsexFileException FEx)
            {
                throw FEx;
            }
            catch (Exception Ex)
            {
                throw new fsexFileException(string.Format("Error reading size {0}", Tag), Ex);
            }
        }

        public static void XmlReadSize(XElement El, string Tag, ref SizeF Sz)
        {
            try
            {
                XElement NewEl = El.Element(Tag);
                if (NewEl == null)
                {
                    throw new fsexFileException(string.Format("Cannot find size {0}", Tag));
                }
                Sz.Height = (float)generics.ReadFileDbl(NewEl.Attribute("Height").Value);
                Sz.Width = (float)generics.ReadFileDbl(NewEl.Attribute("Width").Value);
            }
            catch (fsexFileException FEx)
            {
                throw FEx;
            }
            catch (Exception Ex)
            {
                throw new fsexFileException(string.Format("Error reading size {0}", Tag), Ex);
            }
        }

        /// <summary>
        /// Rebuilds an image from a saved FlaresimImage element. The stored Name is located through
        /// generics.SearchForFile for the owner's case, where an empty result means not found, and
        /// ImageType picks the subclass. Both metafile spellings and both CAD tags are accepted,
        /// and CAD files also receive the element.
        /// </summary>
        public static fswImage CreateImage(fswObj Owner, XElement ImageEl)
        {
            string Name = ImageEl.Attribute("Name").Value;
            string Nm = generics.SearchForFile(Owner.GetCase(), Name);
            if (Nm == "")
            {
                return null;
            }

            switch (ImageEl.Attribute("ImageType").Value)
            {
                case "Bitmap":
                    return new fswBitmap(Owner, Nm);

                case "Metafile":
                case "MetaFile":
                    return new fswMetaFile(Owner, Nm);

                case "PDFFile":
                    return new fswPDFFile(Owner, Nm);

                case "DXFFile":
                    return new fswACadFile(Owner, Nm, ImageEl);

                case "ACadFile":
                    return new fswACadFile(Owner, Nm, ImageEl);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds an image for a file by its lowercased extension. A path that does not exist gives
        /// null, and NewFile selects the fswACadFile constructor that takes the flag.
        /// </summary>
        public static fswImage CreateImage(fswObj Owner, string Name, bool NewFile)
        {
            FileInfo Info = new FileInfo(Name);
            if (!Info.Exists)
            {
                return null;
            }

            switch (Path.GetExtension(Name).ToLower())
            {
                case ".jpg":
                case ".bmp":
                case ".png":
                    return new fswBitmap(Owner, Name);

                case ".emf":
                case ".wmf":
                    return new fswMetaFile(Owner, Name);

                case ".pdf":
                    return new fswPDFFile(Owner, Name);

                case ".dxf":
                case ".dwg":
                    if (NewFile)
                    {
                        return new fswACadFile(Owner, Name, NewFile);
                    }
                    return new fswACadFile(Owner, Name);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Copies an image for another owner. The source's file is located again for that owner's
        /// case, and its ImageType picks the subclass; this overload also accepts the tag
        /// fswACadFile.
        /// </summary>
        public static fswImage CreateImage(fswObj Owner, fswImage Source)
        {
            string Name = Source.ImageName;
            string Nm = generics.SearchForFile(Owner.GetCase(), Name);
            if (Nm == "")
            {
                return null;
            }

            switch (Source.ImageType)
            {
                case "Bitmap":
                    return new fswBitmap(Owner, Nm);

                case "Metafile":
                case "MetaFile":
                    return new fswMetaFile(Owner, Nm);

                case "PDFFile":
                    return new fswPDFFile(Owner, Nm);

                case "DXFFile":
                case "fswACadFile":
                case "ACadFile":
                    return new fswACadFile(Owner, Nm, Source);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Accepts the same extensions that CreateImage by file name can build, so the two switch
        /// statements must list the same cases.
        /// </summary>
        public static bool IsValidOverlayFile(string Name)
        {
            switch (Path.GetExtension(Name).ToLower())
            {
                case ".jpg":
                case ".bmp":
                case ".emf":
                case ".wmf":
                case ".png":
                case ".pdf":
                case ".dxf":
                case ".dwg":
                    return true;
                default:
                    return false;
            }
        }

        //
        //  Return the DPI for the default WinForms window and the
        //  default (currently only) ABCPDF rendering.
        //
        public static float GetScreenDPI()
        { return 96f; }

        public static float GetPDFDPI()
        { return 72f; }
    }
}
