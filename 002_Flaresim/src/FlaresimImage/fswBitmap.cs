/*
 * Wraps a raster image file, loaded through System.Drawing.Bitmap, as an overlay image. The
 * constructor loads the file only if it exists, records its pixel size and calls UpdateZoom(1.0),
 * which scales the stored unzoomed scale and reference points into display points.
 * GetOverlayPicture asks the owning graph where the image sits in world units, clamps the
 * requested extents to that area, converts them to a pixel rectangle and writes that crop into the
 * stream as BMP.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    public class fswBitmap : fswImage
    {
        public fswBitmap(fswObj Owner, string FileName)
            : base(Owner, FileName)
        {
            // _imageType is the tag that XmlSave writes and that fswGraphics.CreateImage matches
            // when the image is rebuilt.
            _imageType = "Bitmap";
            FileInfo Info = new FileInfo(_imageName);
            if (Info.Exists)
            {
                // A missing file leaves _theImage null and _imageSize empty, so GetPreview then
                // returns null.
                _theImage = new Bitmap(_imageName);
                _imageSize = _theImage.Size;
                UpdateZoom(1.0);
            }
        }

        public override Image GetPreview()
        {
            return _theImage;
        }

        public override void UpdateZoom(double ZF)
        {
            _zoomFactor.CalculationValue = ZF;
            // Saved points are in unzoomed pixels; e.g. a saved point (50,40) at ZF 2.0 becomes
            // (100,80). A saved point of exactly (0,0) counts as unset and leaves the display
            // point unchanged.
            if (!_savePoint1.IsEmpty)
            {
                _point1.X = (float)(_savePoint1.X * ZF);
                _point1.Y = (float)(_savePoint1.Y * ZF);
            }

            if (!_savePoint2.IsEmpty)
            {
                _point2.X = (float)(_savePoint2.X * ZF);
                _point2.Y = (float)(_savePoint2.Y * ZF);
            }

            if (!_saveLocation.IsEmpty)
            {
                _location.X = (float)(_saveLocation.X * ZF);
                _location.Y = (float)(_saveLocation.Y * ZF);
            }

            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        //
        //  Return a picture with extents as specified.  Extents are rounded up to image boundaries and returned
        //   on output.
        //
        public override bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, MemoryStream Buffer)
        {
            try
            {
                double ImageX1 = Constants.Defines.UNKNOWN, ImageY1 = Constants.Defines.UNKNOWN, ImageWidth = Constants.Defines.UNKNOWN, ImageHeight = Constants.Defines.UNKNOWN;

                // An owner that is null or not an IGraphics, or an unknown image origin, ends in
                // the catch below and returns false.
                IGraphics GraphOwner = (IGraphics)_owner;
                if (GraphOwner == null || !GraphOwner.GetImageProperties(ref ImageX1, ref ImageY1, ref ImageWidth, ref ImageHeight) ||
                    generics.IsUnknown(ImageX1) || generics.IsUnknown(ImageY1))
                {
                    throw new fsexFlaresimException("Internal error extracting image");
                }

                double Image2X = ImageX1 + ImageWidth;
                double Image2Y = ImageY1 + ImageHeight;

                // Extents that fall outside the image are pulled in to its edges and written back
                // through the ref parameters; e.g. Xmin -10 with ImageX1 0 becomes 0.
                double PartLeft   = Xmin - ImageX1;
                if (PartLeft < 0)
                {
                    Xmin -= PartLeft;
                    PartLeft = 0.0;
                }
                double PartRight  = Xmax - ImageX1;
                if (PartRight > ImageWidth)
                {
                    Xmax -= (Xmax - Image2X);
                    PartRight = ImageWidth;
                }
                double PartBottom = Ymin - ImageY1;
                if (PartBottom < 0)
                {
                    Ymin -= PartBottom;
                    PartBottom = 0.0;
                }
                double PartTop    = Ymax - ImageY1;
                if (PartTop > ImageHeight)
                {
                    Ymax -= (Ymax - Image2Y);
                    PartTop = ImageHeight;
                }

                // World Y rises upward but bitmap rows run downward, so the pixel top is measured
                // down from the image top. E.g. an image 200 units and 400 px tall, with PartTop
                // 150 and PartBottom 50, gives PixelY 100 and PixelHeight 200.
                float PixelX = (float)(PartLeft / ImageWidth * _imageSize.Width);
                float PixelY = (float)((ImageHeight - PartTop) / ImageHeight * _imageSize.Height);
                float PixelWidth = (float)((PartRight - PartLeft) / ImageWidth * _imageSize.Width);
                float PixelHeight = (float)((PartTop - PartBottom) / ImageHeight * _imageSize.Height); 

                Bitmap CropImg = ((Bitmap)_theImage).Clone(new RectangleF(PixelX, PixelY, PixelWidth, PixelHeight), _theImage.PixelFormat);
                if (CropImg == null)
                {
                    throw new fsexFlaresimException("Internal error clipping image");
                }
                CropImg.Save(Buffer, ImageFormat.Bmp);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
