/*
 * Loads a PDF page through ABCpdf and renders it to bitmaps for display, preview and overlay
 * clipping. In interactive mode the constructor shows a loading window and runs InitialisePDFFile
 * on a worker thread. It then pumps UI events until a reset event is signalled. In server mode the
 * same loading runs directly on the calling thread. InitialisePDFFile renders the crop box at the
 * PDF DPI, caches the bitmap in _theImage and sets _imageSize. GetBitmap re-renders at other
 * zooms, and GetOverlayPicture clips the cached render using the same window maths as the metafile
 * image.
 */
using WebSupergoo.ABCpdf13;
using Flaresim.ErrorHandling;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Flaresim.FlaresimImage
{
    public class fswPDFFile : fswImage
    {
        /// <summary>
        /// Set only by InitialisePDFFile; GetBitmap depends on it, so it stays null when the file
        /// is missing.
        /// </summary>
        private Doc _thePDFDoc;
        private Thread mTaskThread;
        /// <summary>
        /// Signalled from InitialisePDFFile's finally block to end the constructor's wait loop.
        /// </summary>
        private ManualResetEvent mTaskThreadFinishedEvent = new ManualResetEvent(false);

        public fswPDFFile(fswObj Owner, string FileName) : base(Owner, FileName)
        {
            this._imageType = "PDFFile";
            _theImage = null;

            if (new FileInfo(_imageName).Exists == true)
            {
                if (fswFlaresim.ServerMode == false)
                {
                    viewOverlayLoad msg1 = new viewOverlayLoad();
                    generics.SetWindowLocation(msg1);
                    msg1.FileType = "PDF File";
                    msg1.Show();
                    // Cleared before the thread starts so an earlier signal cannot end the wait at
                    // once.
                    mTaskThreadFinishedEvent.Reset();
                    this.mTaskThread = new Thread(this.InitialisePDFFile);
                    this.mTaskThread.Name = "Converting PDF";
                    this.mTaskThread.Start();

                    // Polls every 50 ms and pumps UI messages so the loading window keeps
                    // repainting while the constructor blocks.
                    while (mTaskThreadFinishedEvent.WaitOne(50) == false)
                    {
                        ApplicationUtilities.DoEvents();
                    }
                    // Reset the event
                    mTaskThreadFinishedEvent.Reset();

                    msg1.Hide();
                    msg1.Dispose();
                }
                else
                {
                    // Runs the load on the calling thread, with no window and no wait.
                    InitialisePDFFile();
                }
            }
        }

        /// <summary>
        /// Reads the PDF, renders it once at the PDF DPI and applies zoom 1; any failure returns
        /// silently and leaves _theImage null.
        /// </summary>
        public void InitialisePDFFile()
        {
            try
            {
                _thePDFDoc = new Doc();
                _thePDFDoc.Read(_imageName);

                // Restricts rendering to the page's crop box.
                _thePDFDoc.Rect.String = _thePDFDoc.CropBox.String;
                _thePDFDoc.Rendering.DotsPerInch = fswGraphics.GetPDFDPI();
                this._theImage = _thePDFDoc.Rendering.GetBitmap();

                // The zoom-1 render's size becomes _imageSize, which the clip maths in
                // GetOverlayPicture depends on.
                this._imageSize = new Size(this._theImage.Size.Width, this._theImage.Size.Height);
                UpdateZoom(1);
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Signals on success or failure; without it the constructor's wait loop would
                // never end.
                mTaskThreadFinishedEvent.Set();

            }
        }

        /// <summary>
        /// Re-renders the document at the PDF DPI times ZF, so ZF 2 doubles the resolution and both
        /// pixel dimensions.
        /// </summary>
        public override System.Drawing.Bitmap GetBitmap(double ZF)
        {
            _thePDFDoc.Rendering.DotsPerInch = fswGraphics.GetPDFDPI() * ZF;
            return (_thePDFDoc.Rendering.GetBitmap());
        }

        /// <summary>
        /// Returns the cached zoom-1 render, which is null if loading failed.
        /// </summary>
        public override Image GetPreview()
        {
            return (this._theImage);
        }

        /// <summary>
        /// Scales from the saved zoom-1 points so repeated calls do not compound; empty saved
        /// points are left alone.
        /// </summary>
        public override void UpdateZoom(double ZF)
        {

            _zoomFactor.CalculationValue = ZF;

            if (!(this._savePoint1.IsEmpty))
            {
                _point1.X = (float)(this._savePoint1.X * ZF);
                _point1.Y = (float)(this._savePoint1.Y * ZF);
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
        /// Uses the same world-to-pixel clipping as the metafile image, with Xmin, Xmax, Ymin and
        /// Ymax clamped in place to the image extent.
        /// </summary>
        public override bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, MemoryStream Buffer)
        {
            try
            {
                double Xmin1 = Constants.Defines.UNKNOWN;
                double Ymin1 = Constants.Defines.UNKNOWN;
                double Width1 = Constants.Defines.UNKNOWN;
                double Height1 = Constants.Defines.UNKNOWN;

                // Missing owner properties or an unknown origin throw and are returned as false by
                // the catch below.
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

                Xoffset = Xmin - Xmin1;
                if (Xoffset < 0)
                {
                    Xmin = Xmin - Xoffset;
                    Xoffset = 0;
                }

                CenterWidth = Xmax - Xmin1;
                if (CenterWidth > Width1)
                {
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

                // With Width1 100, image width 1000 and Xmin..Xmax 20..60 from Xmin1 0, X1 is 200
                // and the width X2 is 400.
                float X1 = (float)(Xoffset / Xcorrection * this._imageSize.Width);
                float Y1 = (float)((Height1 - CenterHeight) / Height1 * this._imageSize.Height);
                float X2 = (float)((CenterWidth - Xoffset) / Xcorrection * this._imageSize.Width);
                float Y2 = (float)((CenterHeight - Yoffset) / Height1 * this._imageSize.Height);


                // Crops the cached zoom-1 render, whose size equals _imageSize, so the rectangle
                // lines up without re-rendering; only the clone is disposed.
                Bitmap ret = ((Bitmap)_theImage).Clone(new RectangleF(X1, Y1, X2, Y2), PixelFormat.Format32bppArgb);
                if (ret == null)
                {
                    throw new fsexFlaresimException("Internal error clipping image");
                }
                ret.Save(Buffer, ImageFormat.Bmp);
                ret.Dispose();

                return (true);
            }
            catch (Exception)
            {
                return (false);
            }

        }

        #endregion
    }
}
