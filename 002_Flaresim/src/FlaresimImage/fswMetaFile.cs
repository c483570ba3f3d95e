/*
 * Loads a Windows metafile from disk and renders it to bitmaps for display, preview and overlay
 * clipping. The constructor reads the file header and converts the metafile bounds to screen
 * pixels. It shrinks that size until neither side is above 2000 pixels and keeps it in _imageSize,
 * which GetBitmap and the clipping maths both use. GetOverlayPicture maps a world-coordinate
 * window onto that pixel size, crops a fresh render and writes it as BMP to a stream. UpdateZoom
 * rescales the saved anchor points and refreshes the view.
 */
using Flaresim.ErrorHandling;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Flaresim.FlaresimImage
{
    public class fswMetaFile : fswImage
    {
        /// <summary>
        /// Metafile bounds in the file's own units, as read from its header.
        /// </summary>
        private SizeF _fileSize;
        private Image _metaImage;

        public fswMetaFile(fswObj Owner, string FileName) : base(Owner, FileName)
        {
            this._imageType = "MetaFile";

            if (new FileInfo(_imageName).Exists == true)
            {
                MetafileHeader MFH = Metafile.GetMetafileHeader(_imageName);
                _fileSize = MFH.Bounds.Size;

                // Converts bounds to screen pixels as units divided by file DPI times screen DPI,
                // so 1000 units at 96 DPI on a 144 DPI screen give 1500 pixels.
                float NewWidth = (float)(_fileSize.Width / MFH.DpiX * fswGraphics.GetScreenDPI());
                float NewHeight = (float)(_fileSize.Height / MFH.DpiY * fswGraphics.GetScreenDPI());
                float ZF = 1;

                // Keep the image size to less than 2k
                while (NewWidth > 2000)
                {
                    NewWidth = (float)(NewWidth * 0.66f);
                    NewHeight = (float)(NewHeight * 0.66f);
                    ZF = (float)(ZF * 0.66f);
                }

                // Runs after width is capped, so both sides end at or under 2000 with the aspect
                // ratio kept: 3000x4500 becomes 1980x2970, then 1306.8x1960.2.
                while (NewHeight > 2000)
                {
                    NewWidth = (float)(NewWidth * 0.66f);
                    NewHeight = (float)(NewHeight * 0.66f);
                    ZF = (float)(ZF * 0.66f);
                }
                // Truncated to whole pixels; every later render and clip rectangle is scaled from
                // this size.
                this._imageSize = new Size((Int32)NewWidth, (Int32)NewHeight);


                // The metafile stays loaded so GetBitmap can redraw it at any zoom; _theImage
                // caches the zoom-1 render.
                _metaImage = new Metafile(_imageName);
                _theImage = GetBitmap(1.0);
            }
        }

        /// <summary>
        /// Creates a new bitmap of _imageSize times ZF and stretches the whole metafile into it, so
        /// ZF 0.5 on a 1000x800 size gives 500x400.
        /// </summary>
        public override System.Drawing.Bitmap GetBitmap(double ZF)
        {

            Bitmap ret = new Bitmap((Int32)(this._imageSize.Width * ZF), (Int32)(this._imageSize.Height * ZF));
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(ret);
            // Areas the metafile leaves undrawn come out white rather than transparent.
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, ret.Width, ret.Height));
            g.DrawImage(_metaImage, 0, 0, ret.Width, ret.Height);
            g.Dispose();

            return ret;
        }

        /// <summary>
        /// Renders a new bitmap on each call instead of returning the cached _theImage.
        /// </summary>
        public override Image GetPreview()
        {
            return (this.GetBitmap(1));
        }

        /// <summary>
        /// Scales from the saved zoom-1 coordinates, so repeated calls set the zoom rather than
        /// compound it; empty saved points leave their current values untouched.
        /// </summary>
        public override void UpdateZoom(double ZF)
        {
            _zoomFactor.CalculationValue = ZF;

            if (!(this._savePoint1.IsEmpty))
            {
                _point1.X = (float)(_savePoint1.X * ZF);
                _point1.Y = (float)(_savePoint1.Y * ZF);
            }

            if (!(this._savePoint2.IsEmpty))
            {
                _point2.X = (float)(_savePoint2.X * ZF);
                _point2.Y = (float)(_savePoint2.Y * ZF);
            }

            if (!(this._savePoint1.IsEmpty))
            {
                _location.X = (float)(_saveLocation.X * ZF);
                _location.Y = (float)(_saveLocation.Y * ZF);
            }

            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        #region extract clip image for overlay or intensity colour map

        /// <summary>
        /// Clips the requested world window to the image's world extent, converts it to a pixel
        /// rectangle and writes that crop as BMP to Buffer, returning false on any failure.
        /// </summary>
        public override bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, MemoryStream Buffer)
        {
            try
            {
                double Xmin1 = Constants.Defines.UNKNOWN;
                double Ymin1 = Constants.Defines.UNKNOWN;
                double Width1 = Constants.Defines.UNKNOWN;
                double Height1 = Constants.Defines.UNKNOWN;

                // The owner must supply the image's world origin and size through IGraphics; a
                // failed or null lookup ends in the catch below and returns false.
                if ((this._owner as IGraphics).GetImageProperties(ref Xmin1, ref Ymin1, ref Width1, ref Height1) == false || generics.IsUnknown(Xmin1) || generics.IsUnknown(Ymin1))
                {
                    throw new fsexFlaresimException("Internal error extracting image");
                }

                double Xmax1 = Xmin1 + Width1;
                double Ymax1 = Ymin1 + Height1;
                double Xoffset;
                double Yoffset;
                double Xcorrection = Width1;
                double CenterWidth;
                double CenterHeight;

                // Xmin and Xmax are ref parameters, so the caller gets back the clamped window;
                // with Xmin1 = 5 and Xmin = 2, Xoffset is -3 and Xmin becomes 5.
                Xoffset = Xmin - Xmin1;
                if (Xoffset < 0)
                {
                    Xmin = Xmin - Xoffset;
                    Xoffset = 0;
                }

                CenterWidth = Xmax - Xmin1;
                if (CenterWidth > Width1)
                {
                    // Leaves Xmax equal to the image's right edge Xmax1.
                    Xmax = Xmax - (Xmax - Xmax1);
                    CenterWidth = Width1;
                }

                Yoffset = Ymin - Ymin1;
                if (Yoffset < 0)
                {
                    Ymin = Ymin - Yoffset;
                    Yoffset = 0;
                }

                CenterHeight = Ymax - Ymin1;
                if (CenterHeight > Height1)
                {
                    Ymax = Ymax - (Ymax - Ymax1);
                    CenterHeight = Height1;
                }

                // World Y rises while pixel Y falls, so the top row comes from Ymax. With Height1
                // 50, image height 500 and Ymin..Ymax 10..30 from Ymin1 0, Y1 is 200 and the
                // height is 200.
                float X1 = (float)(Xoffset / Xcorrection * this._imageSize.Width);
                float Y1 = (float)((Height1 - CenterHeight) / Height1 * this._imageSize.Height);
                float X2 = (float)((CenterWidth - Xoffset) / Xcorrection * this._imageSize.Width);
                float Y2 = (float)((CenterHeight - Yoffset) / Height1 * this._imageSize.Height);


                Bitmap Source = GetBitmap(1);

                // Clone takes x, y, width and height, so X2 and Y2 are extents, not corners.
                Bitmap ret = Source.Clone(new RectangleF(X1, Y1, X2, Y2), PixelFormat.Format32bppArgb);
                if (ret == null)
                {
                    throw new fsexFlaresimException("Internal error clipping image");
                }
                ret.Save(Buffer, ImageFormat.Bmp);

                Source.Dispose();
                ret.Dispose();

                return (true);
            }
            catch (Exception)
            {
                // Every exception becomes a false result, with nothing written to Buffer if the
                // failure comes before Save.
                return (false);
            }

        }

        #endregion
    }
}
