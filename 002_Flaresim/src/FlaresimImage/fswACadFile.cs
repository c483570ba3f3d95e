/*
 * Loads an AutoCAD DWG or DXF drawing with the WW.Cad library and renders it into a bitmap that
 * serves as a background image. Each constructor checks that the file exists. Outside server mode
 * it then starts a worker thread to read and draw the model, and the UI thread pumps events every
 * 50 ms until the shared ManualResetEvent is set; in server mode the same work runs directly on
 * the calling thread. The NewFile constructor splits the work: it reads the model into the _model
 * field, asks the user for a layout, then renders with InitialiseACadModel, which disposes the
 * model. Unless a saved size exists, a render fits the drawing's bounding box into 2000 pixels on
 * its longer side, and GetOverlayPicture cuts a world-coordinate window out of that bitmap into a
 * stream.
 */
using System;
using System.Xml.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Flaresim.ErrorHandling;
using WW.Cad.Base;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Objects;
using WW.Cad.Drawing;
using WW.Cad.Drawing.GDI;
using System.Drawing;
using System.Drawing.Imaging;
using Color = System.Drawing.Color;
using WW.Math;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Renders a CAD file into _theImage and _imageSize. If the file is missing or rendering fails
    /// silently, _theImage stays null.
    /// </summary>
    public class fswACadFile : fswImage
    {
        // Thread to take the time to create the image datafile
        private Thread mTaskThread;
        /// <summary>
        /// Shared by every worker method and set in each of their finally blocks, so the waiting
        /// loops end even when reading or drawing throws. The constructors reset it before starting
        /// a thread and after waiting, so it can be reused for the next task.
        /// </summary>
        private ManualResetEvent mTaskThreadFinishedEvent = new ManualResetEvent(false);

        /// <summary>
        /// Opens an existing file with no saved state: InitialiseACadFile draws the whole model,
        /// ignoring any layout choice or saved size.
        /// </summary>
        public fswACadFile(fswObj Owner, string FileName)
            : base(Owner, FileName)
        {
            _imageType = "ACadFile";
            _theImage = null;
            var info = new FileInfo(_imageName);
            if (info.Exists)
            {
                // Server mode shows no UI, so the render runs synchronously with no overlay or
                // event pumping.
                if (!fswFlaresim.ServerMode)
                {
                    // Show a waiting message (Version with Spinner)
                    viewOverlayLoad waitingMessage = new viewOverlayLoad();
                    // Set the view.
                    generics.SetWindowLocation(waitingMessage);
                    waitingMessage.FileType = "Autocad File";
                    waitingMessage.Show();

                    // Wait for the image to be read and converted into Image
                    mTaskThreadFinishedEvent.Reset();
                    mTaskThread = new Thread(InitialiseACadFile);
                    mTaskThread.Name = "Converting ACad";
                    mTaskThread.Start();

                    // Waits in 50 ms slices rather than blocking, so DoEvents can repaint the
                    // waiting overlay. The loop exits once the worker's finally block sets the
                    // event.
                    while (!(mTaskThreadFinishedEvent.WaitOne(50, false)))
                    {
                        // Allow repaint
                        ApplicationUtilities.DoEvents();
                    }
                    // Returns the event to unsignalled so a later wait does not pass straight
                    // through.
                    mTaskThreadFinishedEvent.Reset();

                    // When image is read, hide the waiting message
                    waitingMessage.Hide();
                    waitingMessage.Dispose();
                }
                else
                    this.InitialiseACadFile();
            }
        }
        /// <summary>
        /// Used for a newly chosen file. The model is read on one thread, the user picks a layout
        /// from the model's layouts, and the chosen layout is drawn on a second thread.
        /// </summary>
        public fswACadFile(fswObj Owner, string FileName, bool NewFile)
            : base(Owner, FileName)
        {
            _imageType = "ACadFile";
            _theImage = null;
            var info = new FileInfo(_imageName);
            if (info.Exists)
            {
                // Show a waiting message (Version with Spinner)
                viewOverlayLoad waitingMessage = new viewOverlayLoad();
                // Set the view.
                generics.SetWindowLocation(waitingMessage);
                generics.SetWindowLocation(waitingMessage);
                waitingMessage.FileType = "Autocad File";
                waitingMessage.Show();

                // Wait for the image to be read and converted into Image
                mTaskThreadFinishedEvent.Reset();
                // ReadACadModel only parses the file into the _model field. The layout list below
                // is built from that field.
                mTaskThread = new Thread(ReadACadModel);
                mTaskThread.Name = "Reading ACad";
                mTaskThread.Start();

                while (!(mTaskThreadFinishedEvent.WaitOne(50, false)))
                {
                    // Allow repaint
                    ApplicationUtilities.DoEvents();
                }
                // Resetting here means the wait after the layout dialog covers only the render
                // thread.
                mTaskThreadFinishedEvent.Reset();

                // When image is read, hide the waiting message
                waitingMessage.Hide();
                waitingMessage.Dispose();

                // Choose which Layout to use
                viewACadLayout Dlg = new viewACadLayout();
                Dlg.SelectLayout.Items.Clear();
                // The dialog lists the keys of the model's Layouts collection. The name the user
                // selects is stored in _addData, which InitialiseACadModel uses to choose what to
                // draw.
                foreach (string key in _model.Layouts.Keys)
                    Dlg.SelectLayout.Items.Add(key);

                // On cancel, name and type are cleared and _theImage stays null, so the object
                // holds no image.
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    // Get the selected Layout
                    _addData = Dlg.SelectLayout.SelectedItem.ToString();
                    
                    mTaskThread = new Thread(InitialiseACadModel);
                    mTaskThread.Name = "Converting ACad";
                    mTaskThread.Start();

                    while (!(mTaskThreadFinishedEvent.WaitOne(50, false)))
                    {
                        // Allow repaint
                        ApplicationUtilities.DoEvents();
                    }
                    mTaskThreadFinishedEvent.Reset();
                }
                else
                {
                    _imageName = "";
                    _imageType = "";
                }
                Dlg.Hide();
                Dlg.Dispose();
            }
        }
        /// <summary>
        /// Restores an image from a saved XML element. XmlRead runs before rendering, so any state
        /// it restores is in place when InitialiseACadFileImage reads _addData and _saveSize.
        /// </summary>
        public fswACadFile(fswObj Owner, string FileName, XElement El)
            : base(Owner, FileName)
        {
            _imageType = "ACadFile";
            _theImage = null;
            var info = new FileInfo(_imageName);
            if (info.Exists)
            {
                XmlRead(El);

                if (!fswFlaresim.ServerMode)
                {
                    // Show a waiting message (Version with Spinner)
                    viewOverlayLoad waitingMessage = new viewOverlayLoad();
                    // Set the view.
                    generics.SetWindowLocation(waitingMessage);
                    waitingMessage.FileType = "Autocad File";
                    waitingMessage.Show();

                    // Wait for the image to be read and converted into Image
                    mTaskThreadFinishedEvent.Reset();
                    mTaskThread = new Thread(InitialiseACadFileImage);
                    mTaskThread.Name = "Converting ACad";
                    mTaskThread.Start();
                    while (!(mTaskThreadFinishedEvent.WaitOne(50, false)))
                    {
                        // Allow repaint
                        ApplicationUtilities.DoEvents();
                    }
                    mTaskThreadFinishedEvent.Reset();

                    // When image is read, hide the waiting message
                    waitingMessage.Hide();
                    waitingMessage.Dispose();
                }
                else
                    this.InitialiseACadFileImage();
            }
        }
        /// <summary>
        /// Copies state from another image through base.Copy, then re-renders from the file with
        /// that state, using the same path as the XML constructor.
        /// </summary>
        public fswACadFile(fswObj Owner, string FileName, fswImage Source)
            : base(Owner, FileName)
        {
            _imageType = "ACadFile";
            _theImage = null;
            var info = new FileInfo(_imageName);
            if (info.Exists)
            {
                // The copy happens only when the file exists; otherwise the new object keeps only
                // what the base constructor set.
                base.Copy(Source);

                if (!fswFlaresim.ServerMode)
                {
                    // Show a waiting message (Version with Spinner)
                    viewOverlayLoad waitingMessage = new viewOverlayLoad();
                    // Set the view.
                    generics.SetWindowLocation(waitingMessage);
                    waitingMessage.FileType = "Autocad File";
                    waitingMessage.Show();

                    // Wait for the image to be read and converted into Image
                    mTaskThreadFinishedEvent.Reset();
                    mTaskThread = new Thread(InitialiseACadFileImage);
                    mTaskThread.Name = "Converting ACad";
                    mTaskThread.Start();
                    while (!(mTaskThreadFinishedEvent.WaitOne(50, false)))
                    {
                        // Allow repaint
                        ApplicationUtilities.DoEvents();
                    }
                    mTaskThreadFinishedEvent.Reset();

                    // When image is read, hide the waiting message
                    waitingMessage.Hide();
                    waitingMessage.Dispose();
                }
                else
                    this.InitialiseACadFileImage();
            }
        }
        /// <summary>
        /// Draws the entire model at a size derived from its bounds. Any exception is swallowed,
        /// leaving _theImage null, and the finally block always signals the waiting thread.
        /// </summary>
        private void InitialiseACadFile()
        {
            // This function may run as a thread

            try
            {
                // Convert ACad File to an image using WW.Cad
                DxfModel _model;

                GDIGraphics3D _graphics3D;

                // The extension check ignores case, so ".DWG" is read as DWG. Every other
                // extension, including none, goes to DxfReader.
                var extension = Path.GetExtension(_imageName);
                if (String.Compare(extension, ".dwg", true) == 0)
                    _model = DwgReader.Read(_imageName);
                else
                    _model = DxfReader.Read(_imageName);

                _graphics3D = new GDIGraphics3D(GraphicsConfig.WhiteBackgroundCorrectForBackColor);
                _graphics3D.CreateDrawables(_model);

                Bounds3D bounds = new Bounds3D();
                Matrix4D transform = Matrix4D.Identity;
                // Fills bounds with the extents of the created drawables under the identity
                // transform. If nothing was drawable, bounds stay uninitialised and no bitmap is
                // produced.
                _graphics3D.BoundingBox(bounds, transform);
                if (bounds != null && bounds.Initialized)
                {
                    double width = bounds.Delta.X;
                    double height = bounds.Delta.Y;

                    // The longer side becomes 2000 pixels and the other keeps the aspect ratio.
                    // For example, bounds 400 by 100 give 2000 by 500, and 100 by 400 give 500 by
                    // 2000. Equal sides take the second branch and give 2000 by 2000.
                    double outputWidth = (width > height ? 2000 : 2000 * width / height);
                    double outputHeight = (width > height ? 2000 * height / width : 2000);

                    // Maps the drawing's bounds onto the bitmap rectangle. Corner1 goes to (0,
                    // outputHeight) and Corner2 to (outputWidth, 0), which flips the vertical axis
                    // so drawing Y, which rises upward, becomes bitmap rows, which count downward.
                    var t2d = WW.Cad.Base.DxfUtil.GetScaleTransform(
                        bounds.Corner1, bounds.Corner2,   // source corners
                        bounds.Center,
                        new WW.Math.Point3D(0, outputHeight, 0),
                        new WW.Math.Point3D(outputWidth, 0, 0),
                        new WW.Math.Point3D(outputWidth / 2, outputHeight / 2, 0));

                    _graphics3D.To2DTransform = t2d * transform;

                    // The integer casts truncate; for example, bounds 300 by 100 tall give 2000
                    // times 100 over 300, about 666.67, which becomes 666 pixels.
                    _theImage = new Bitmap((int)outputWidth, (int)outputHeight);
                    _imageSize = new Size((int)outputWidth,(int)outputHeight);
                    Graphics g = Graphics.FromImage(_theImage);
                    g.Clear(Color.White);
                    _graphics3D.Draw(g, new Rectangle(0, 0, (int)outputWidth, (int)outputHeight));

                    // Rescales the stored overlay points by 1.0, restoring their saved values, and
                    // asks the view to refresh with the new bitmap.
                    UpdateZoom(1.0);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                mTaskThreadFinishedEvent.Set();
            }
        }
        /// <summary>
        /// Works like InitialiseACadFile but honours a layout name held in _addData and a saved
        /// pixel size held in _saveSize.
        /// </summary>
        private void InitialiseACadFileImage()
        {
            // This function may run as a thread

            try
            {
                // Convert ACad File to an image using WW.Cad
                DxfModel _model;

                GDIGraphics3D _graphics3D;

                var extension = Path.GetExtension(_imageName);
                if (String.Compare(extension, ".dwg", true) == 0)
                    _model = DwgReader.Read(_imageName);
                else
                    _model = DxfReader.Read(_imageName);

                // An empty _addData draws model space. Any other value draws that named layout
                // through its own viewports.
                if (_addData != "")
                {
                    DxfLayout layout = _model.Layouts[_addData];
                    _graphics3D = new GDIGraphics3D(GraphicsConfig.WhiteBackgroundCorrectForBackColor);
                    _graphics3D.CreateDrawables(_model, layout, layout.Viewports);
                }
                else
                {
                    _graphics3D = new GDIGraphics3D(GraphicsConfig.WhiteBackgroundCorrectForBackColor);
                    _graphics3D.CreateDrawables(_model);
                }

                Bounds3D bounds = new Bounds3D();
                Matrix4D transform = Matrix4D.Identity;
                _graphics3D.BoundingBox(bounds, transform);
                if (bounds != null && bounds.Initialized)
                {
                    double outputWidth, outputHeight;

                    // A saved height of zero means no size was saved, so the size is derived from
                    // the bounds. Otherwise the bitmap takes exactly the saved width and height,
                    // whatever the drawing's current proportions.
                    if (_saveSize.Height == 0)
                    {
                        double width = bounds.Delta.X;
                        double height = bounds.Delta.Y;

                        outputWidth = (width > height ? 2000 : 2000 * width / height);
                        outputHeight = (width > height ? 2000 * height / width : 2000);
                    }
                    else
                    {
                        outputWidth = _saveSize.Width;
                        outputHeight = _saveSize.Height;
                    }
                    var t2d = WW.Cad.Base.DxfUtil.GetScaleTransform(
                        bounds.Corner1, bounds.Corner2,   // source corners
                        bounds.Center,
                        new WW.Math.Point3D(0, outputHeight, 0),
                        new WW.Math.Point3D(outputWidth, 0, 0),
                        new WW.Math.Point3D(outputWidth / 2, outputHeight / 2, 0));

                    _graphics3D.To2DTransform = t2d * transform;

                    _theImage = new Bitmap((int)outputWidth, (int)outputHeight);
                    _imageSize = new Size((int)outputWidth, (int)outputHeight);
                    Graphics g = Graphics.FromImage(_theImage);
                    g.Clear(Color.White);
                    _graphics3D.Draw(g, new Rectangle(0, 0, (int)outputWidth, (int)outputHeight));

                    UpdateZoom(1.0);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                mTaskThreadFinishedEvent.Set();
            }
        }
        /// <summary>
        /// Set only by ReadACadModel and consumed, then disposed, by InitialiseACadModel. The
        /// locals named _model in the other render methods hide this field.
        /// </summary>
        DxfModel _model = null;
        /// <summary>
        /// Parses the file into _model. A failure is swallowed and leaves _model as it was, and the
        /// event is still set.
        /// </summary>
        private void ReadACadModel()
        {
            // This function may run as a thread
            try
            {
                var extension = Path.GetExtension(_imageName);
                if (String.Compare(extension, ".dwg", true) == 0)
                    _model = DwgReader.Read(_imageName);
                else
                    _model = DxfReader.Read(_imageName);
            }
            catch (Exception)
            {
            }
            finally
            {
                mTaskThreadFinishedEvent.Set();
            }
        }
        /// <summary>
        /// Renders the model already held in _model for the layout in _addData. Unlike the other
        /// render methods, this one always leaves an image: either the drawing or an error graphic.
        /// </summary>
        private void InitialiseACadModel()
        {
            // This function may run as a thread

            // Convert ACad File to an image using WW.Cad

            try
            {
                GDIGraphics3D _graphics3D;
                if (_addData != "")
                {
                    DxfLayout layout = _model.Layouts[_addData];
                    _graphics3D = new GDIGraphics3D(GraphicsConfig.WhiteBackgroundCorrectForBackColor);
                    _graphics3D.CreateDrawables(_model, layout, layout.Viewports);
                }
                else
                {
                    _graphics3D = new GDIGraphics3D(GraphicsConfig.WhiteBackgroundCorrectForBackColor);
                    _graphics3D.CreateDrawables(_model);
                }

                Bounds3D bounds = new Bounds3D();
                Matrix4D transform = Matrix4D.Identity;
                _graphics3D.BoundingBox(bounds, transform);
                if (bounds != null)
                {
                    // A layout whose bounds are empty falls back to model space. Drawables are
                    // recreated on the same graphics object and the bounds are recomputed.
                    if (!bounds.Initialized)
                    {
                        new fsexFlaresimException(String.Format("Layout {0} bounds are uninitialised, attempting to use Model view",_addData));
                        _graphics3D.CreateDrawables(_model);
                        _graphics3D.BoundingBox(bounds, transform);
                        // Records the fallback, so later renders of this object pass "Model" as
                        // the layout name.
                        _addData = "Model";
                        // If model space is empty as well, the throw lands in the catch below and
                        // the error graphic is drawn.
                        if (!bounds.Initialized)
                            throw new fsexFlaresimException("Bounds still unknown, unable to convert drawing");
                    }
                    double outputWidth, outputHeight;

                    // Same sizing rule as InitialiseACadFileImage: a saved size wins, otherwise
                    // 2000 pixels on the longer side.
                    if (_saveSize.Height == 0)
                    {
                        double width = bounds.Delta.X;
                        double height = bounds.Delta.Y;

                        outputWidth = (width > height ? 2000 : 2000 * width / height);
                        outputHeight = (width > height ? 2000 * height / width : 2000);
                    }
                    else
                    {
                        outputWidth = _saveSize.Width;
                        outputHeight = _saveSize.Height;
                    }
                    var t2d = WW.Cad.Base.DxfUtil.GetScaleTransform(
                        bounds.Corner1, bounds.Corner2,   // source corners
                        bounds.Center,
                        new WW.Math.Point3D(0, outputHeight, 0),
                        new WW.Math.Point3D(outputWidth, 0, 0),
                        new WW.Math.Point3D(outputWidth / 2, outputHeight / 2, 0));

                    _graphics3D.To2DTransform = t2d * transform;

                    _theImage = new Bitmap((int)outputWidth, (int)outputHeight);
                    _imageSize = new Size((int)outputWidth, (int)outputHeight);

                    Graphics g = Graphics.FromImage(_theImage);
                    g.Clear(Color.White);
                    _graphics3D.Draw(g, new Rectangle(0, 0, (int)outputWidth, (int)outputHeight));

                    UpdateZoom(1.0);
                }
            }
            catch (Exception)
            {
                // Replaces any partial result with a placeholder drawn by DrawErrorGraphic, so
                // GetPreview returns something visible after a failed conversion.
                _theImage = new Bitmap(400, 100);
                _imageSize = new Size(100, 100);

                fswPlotGen.DrawErrorGraphic(Graphics.FromImage(_theImage), "Autocad Image");
            }
            finally
            {
                // The parsed drawing is released after every attempt, so _model never outlives one
                // render; a later render needs the file read again.
                _model.Dispose();
                _model = null;
                
                mTaskThreadFinishedEvent.Set();
            }
        }
        /// <summary>
        /// Returns the rendered bitmap itself, not a copy. It is null when no render has succeeded.
        /// </summary>
        public override System.Drawing.Image GetPreview()
        {
            return _theImage;
        }
        /// <summary>
        /// Records the zoom factor and scales the saved reference points and location into their
        /// live counterparts. For example, a saved point (100, 40) at ZF 1.5 becomes (150, 60). A
        /// saved point that is empty leaves its live point unchanged.
        /// </summary>
        public override void UpdateZoom(double ZF)
        {
            _zoomFactor.CalculationValue = ZF;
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
            if (!_savePoint1.IsEmpty)
            {
                _location.X = (float)(_saveLocation.X * ZF);
                _location.Y = (float)(_saveLocation.Y * ZF);
            }
            // Asks the owning view to redraw with the rescaled positions.
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        // Provided for loss data files, returns the picture section of this image as a stream for a graphic
        // The picture chosen is contained in the limits and clipped to the size
        public override bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, MemoryStream Buffer)
        {
            // Any failure, including an owner that does not implement IGraphics, ends in the catch
            // and returns false.
            try
            {
                double xo = Constants.Defines.UNKNOWN;
                double yo = Constants.Defines.UNKNOWN;
                double width = Constants.Defines.UNKNOWN;
                double height = Constants.Defines.UNKNOWN;

                IGraphics logMap = (IGraphics)_owner;
                // The owner supplies the image's world origin (xo, yo) and extents. An unknown
                // origin stops the extraction.
                if ((logMap == null || !logMap.GetImageProperties(ref xo, ref yo, ref width, ref height))
                    || generics.IsUnknown(xo) || generics.IsUnknown(yo))
                    throw new fsexFlaresimException("Internal error extracting image");

                double xmax = xo + width;
                double ymax = yo + height;
                // Clamps the requested window to the image extents and writes the clamped limits
                // back through the ref parameters. For example, with xo 10 and width 100, a
                // request from 0 to 50 becomes Xmin 10 with x1 0, and x2 is 40.
                double x1 = Xmin - xo;
                double x2;
                if (x1 < 0)
                {
                    Xmin = Xmin - x1;
                    x1 = 0;
                }
                x2 = Xmax - xo;
                if (x2 > width)
                {
                    // Reduces to Xmax = xmax, the image's right edge in world units.
                    Xmax = Xmax - (Xmax - xmax);
                    x2 = width;
                }

                double y1 = Ymin - yo;
                if (y1 < 0)
                {
                    Ymin = Ymin - y1;
                    y1 = 0;
                }
                double y2 = Ymax - yo;
                if (y2 > height)
                {
                    // Reduces to Ymax = ymax, the image's top edge in world units.
                    Ymax = Ymax - (Ymax - ymax);
                    y2 = height;
                }

                // Converts the clamped world offsets into pixels. With width 100 and a
                // 2000-pixel-wide bitmap, x2 40 gives w = 40 / 100 × 2000 = 800.
                float x = (float)(x1 / width * _imageSize.Width);
                // Bitmap rows count down from the top, so the clip's top row comes from y2's
                // distance below the image top. With yo 0, height 50, 1000 pixel rows, Ymin 10 and
                // Ymax 30: y = 20 / 50 × 1000 = 400 and h = 400.
                float y = (float)((height - y2) / height * _imageSize.Height);
                float w = (float)((x2 - x1) / width * _imageSize.Width);
                float h = (float)((y2 - y1) / height * _imageSize.Height);

                Bitmap Clip;
                // Copies the region into a new 32-bit ARGB bitmap. A rectangle outside the bitmap
                // throws, which returns false.
                Clip = ((Bitmap)_theImage).Clone(new RectangleF(x, y, w, h), PixelFormat.Format32bppArgb);

                if (Clip == null)
                    throw new fsexFlaresimException("Internal error clipping image");
                
                // Writes the clip as BMP at the stream's current position and leaves the position
                // after the written data.
                Clip.Save(Buffer, ImageFormat.Bmp);
                Clip.Dispose();
                return true;
            }
            catch (Exception)
            {
                // On failure the ref limits may already hold clamped values even though no picture
                // was written.
                return false;
            }

        }
   }
}
