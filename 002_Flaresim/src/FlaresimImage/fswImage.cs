/*
 * Base overlay image that calibrates a picture against real lengths and places it relative to a
 * named case location. Two picked points a known distance apart, or directly set axis lengths,
 * give Axis1 and Axis2, the real extents of the image height and width. A picked reference pixel
 * then gives Location1 and Location2 along those axes. Picked points are held twice, as display
 * pixels at the current zoom and as unzoomed pixels; the unzoomed ones are what XmlSave stores and
 * what fswBitmap's UpdateZoom scales back. XmlRead restores the saved state, and RecallFixUp then
 * resets the calibration if the image's pixel size no longer matches the saved size.
 */
using Flaresim.ErrorHandling;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Flaresim.FlaresimImage
{
    public class fswImage : fswObj
    {
        /// <summary>
        /// Real lengths spanned by the image height (_axis1) and width (_axis2), either computed
        /// from the scale points or set directly.
        /// </summary>
        protected dimnumber _axis1;
        protected dimnumber _axis2;
        protected dimnumber _scaleDistance;
        protected dimnumber _zoomFactor;
        protected stringvalue _refLocationString;
        protected fswLocation _refLocation;
        protected dimnumber _loc1;
        protected dimnumber _loc2;

        /// <summary>
        /// Distance between the scale points in unzoomed pixels, or UNKNOWN after ClearScaling.
        /// </summary>
        protected double _distance;

        /// <summary>
        /// Display pixel positions at the current zoom. PointF.IsEmpty is true at (0,0), which the
        /// code treats as not yet picked.
        /// </summary>
        protected PointF _point1;
        protected PointF _point2;
        protected PointF _location;

        /// <summary>
        /// The same points divided by the zoom calculation value; these are the ones persisted and
        /// rescaled by UpdateZoom.
        /// </summary>
        protected PointF _savePoint1;
        protected PointF _savePoint2;
        protected PointF _saveLocation;

        protected string _imageName;
        protected string _imageType;
        protected string _addData;
        /// <summary>
        /// _imageSize is the loaded image's pixel size; _saveSize is the size read from the file,
        /// which RecallFixUp compares against it.
        /// </summary>
        protected Size _imageSize;
        protected Size _saveSize;
        protected Image _theImage;

        protected viewImage _imageView;
        protected DialogResult _wizardResult;

        public fswImage(fswObj Owner, string FileName)
            : base(Owner)
        {
            unitmanagermain m = fswFlaresim.UnitMgr;

            // Zoom starts at 100 percent and the lengths start UNKNOWN. The callbacks keep the
            // scaling and location values in step when these numbers change.
            _zoomFactor        = new dimnumber(this, m.Percent, 100.0, 5.0, 400.0);
            _scaleDistance     = new dimnumber(this, m.Length, Constants.Defines.UNKNOWN, -10000.0, 10000.0, NotifyScale);
            _axis1             = new dimnumber(this, m.Length, Constants.Defines.UNKNOWN, -10000.0, 10000.0, NotifyAxis);
            _axis2             = new dimnumber(this, m.Length, Constants.Defines.UNKNOWN, -10000.0, 10000.0, NotifyAxis);
            // The reference starts at the case location named Origin, resolved by name through the
            // case's Locations.
            _refLocation       = GetCase().Locations.GetPointName("Origin");
            _refLocationString = new stringvalue(this, "Origin", GetCase().Locations, NotifyReferencePoint);
            _refLocationString.SetObjectChoices();
            _loc1              = new dimnumber(this, m.Length, Constants.Defines.UNKNOWN, -10000.0, 10000.0);
            _loc2              = new dimnumber(this, m.Length, Constants.Defines.UNKNOWN, -10000.0, 10000.0);
            _point1            = new PointF(0, 0);
            _point2            = new PointF(0, 0);
            _location          = new PointF(0.0f, 0.0f);

            _savePoint1        = new PointF(0, 0);
            _savePoint2        = new PointF(0, 0);
            _saveLocation      = new PointF(0, 0);
            _imageName         = FileName;
            _addData           = "";
        }

        //
        //  Called from subclasses to make a copy
        //
        public void Copy(fswImage Source)
        {
            _zoomFactor.CopyValueAndStatus(Source._zoomFactor);
            _scaleDistance.CopyValueAndStatus(Source._scaleDistance);
            _axis1.CopyValueAndStatus(Source._axis1);
            _axis2.CopyValueAndStatus(Source._axis2);
            _refLocationString.CopyValueAndStatus(Source._refLocationString); 
            // The reference object is looked up again by name in this image's own case rather than
            // copied from the source.
            _refLocation = GetCase().Locations.GetPointName(_refLocationString.Value);
            _loc1.CopyValueAndStatus(Source._loc1);
            _loc2.CopyValueAndStatus(Source._loc2);
            _point1 = Source._point1;
            _point2 = Source._point2;
            _location = Source._location;
            _savePoint1 = Source._savePoint1;
            _savePoint2 = Source._savePoint2;
            _saveLocation = Source._saveLocation;
            _addData = Source._addData;

            // Rebuilds the display points from the copied saved points at the copied zoom.
            UpdateZoom(_zoomFactor.CalculationValue);
        }

        //
        //  Properties
        //
        public System.Windows.Forms.DialogResult WizardResult
        {
            get
            {
                return _wizardResult;
            }
        }

        public dimnumber Axis1
        {
            get
            {
                return _axis1;
            }
        }

        public dimnumber Axis2
        {
            get
            {
                return _axis2;
            }
        }

        public dimnumber Location1
        {
            get
            {
                return _loc1;
            }

        }

        public dimnumber Location2
        {
            get
            {
                return _loc2;
            }
        }

        public dimnumber ZoomFactor
        {
            get
            {
                return _zoomFactor;
            }
        }

        public dimnumber ScaleDistance
        {
            get
            {
                return _scaleDistance;
            }
        }

        public string ImageName
        {
            get
            {
                return _imageName;
            }
        }

        public string ImageType
        {
            get
            {
                return _imageType;
            }
        }

        public Image TheImage
        {
            get
            {
                return _theImage;
            }
        }

        public string AddData
        {
            get
            {
                return _addData;
            }
        }

        public PointF Point1
        {
            get
            {
                return _point1;
            }

            // Picking a new first point invalidates the old calibration, so the first point must
            // be set before the second. The saved copy removes the zoom; e.g. 200 at a calculation
            // value of 2.0 stores 100.
            set
            {
                _point1 = value;
                _savePoint1.X = (float)(_point1.X / _zoomFactor.CalculationValue);
                _savePoint1.Y = (float)(_point1.Y / _zoomFactor.CalculationValue);
                ClearScaling();
            }
        }

        public PointF Point2
        {
            get
            {
                return _point2;
            }

            // Setting the second point completes the pair and recomputes the axes.
            set
            {
                _point2 = value;
                _savePoint2.X = (float)(_point2.X / _zoomFactor.CalculationValue);
                _savePoint2.Y = (float)(_point2.Y / _zoomFactor.CalculationValue);
                UpdateScaling();
            }
        }

        public PointF Location
        {
            get
            {
                return _location;
            }

            // Placing the reference pixel recomputes Location1 and Location2 when both axes are
            // known.
            set
            {
                _location = value;
                _saveLocation.X = (float)(_location.X / _zoomFactor.CalculationValue);
                _saveLocation.Y = (float)(_location.Y / _zoomFactor.CalculationValue);
                UpdateLocation();
            }
        }

        public stringvalue ReferenceLocationString
        {
            get
            {
                return _refLocationString;
            }
        }

        public fswLocation FSWReference
        {
            get
            {
                return _refLocation;
            }
        }

        public string Axis1Label
        {
            get
            {
                // Only a null owner gives the fixed label; otherwise the owning graph supplies it.
                IGraphics Graph = (IGraphics)_owner;
                if (Graph == null)
                {
                    return "Axis1";
                }
                return Graph.Axis1Label;
            }
        }

        public string Axis2Label
        {
            get
            {
                IGraphics Graph = (IGraphics)_owner;
                if (Graph == null)
                {
                    return "Axis2";
                }
                return Graph.Axis2Label;
            }
        }

        public bool ScalingOk
        {
            // Scaling is usable either from two picked points plus a known distance, or from both
            // axis lengths being known.
            get
            {
                if (!_scaleDistance.IsUnknown && !_point1.IsEmpty && !_point2.IsEmpty)
                {
                    return true;
                }
                if (!_axis1.IsUnknown && !_axis2.IsUnknown)
                {
                    return true;
                }

                return false;
            }
        }

        public bool LocationOk
        {
            get
            {
                if (!_location.IsEmpty)
                {
                    return true;
                }
                return false;
            }
        }

        public override bool IsReady()
        {
            return true;
        }

        //
        //  Close up shop
        //
        public override void Delete()
        {
            // Hides any open view and drops the reference to it; nothing else is released here.
            if (_imageView != null)
            {
                _imageView.Hide();
                _imageView = null;
            }
        }

        public override Control ViewData()
        {
            // Builds the view on first use and shows it modally. The view is disposed and dropped
            // after every showing, so each call starts afresh, and the dialog result is kept for
            // WizardResult.
            if (_imageView == null)
            {
                _imageView = new viewImage(this);
                _fswView = _imageView;
            }
            else if (!_imageView.Visible)
            {
                _imageView.UpdateData();
            }

            _wizardResult = _imageView.ShowDialog();
            _imageView.Dispose();
            _imageView = null;
            GC.Collect(1, GCCollectionMode.Forced);
            return null;
        }

        //
        //  General response to a request for a screen update
        //
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // Refreshes only a view that is showing and not minimized. uvData refreshes the
            // fields, uvResults refreshes the picture, and uvAll does both.
            if (_imageView != null && _imageView.Visible && _imageView.WindowState != FormWindowState.Minimized)
            {
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
                {
                    _imageView.UpdateData();
                }
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
                {
                    _imageView.UpdatePicture();
                }
            }
        }

        //
        //  Something has changed and results are no longer valid.
        //
        public override void ClearResults(bool Local)
        {
            // Nothing is cleared while the case is being recalled; otherwise only a local clear
            // resets _resultsok.
            if (GetCase().InRecall)
            {
                return;
            }

            if (_resultsok)
            {
                if (Local)
                {
                    _resultsok = false; //No results to worry about
                }
            }
        }

        //
        //  Notification functions
        //
        public void NotifyScale(dimnumber N)
        {
            UpdateScaling();
            if (!_location.IsEmpty)
            {
                UpdateLocation();
            }
        }

        public void NotifyAxis(dimnumber N)
        {
            // Setting an axis length resets the scale distance's fixed default to UNKNOWN. The
            // location values are then recomputed if a reference pixel exists; otherwise the data
            // view is only refreshed.
            _scaleDistance.FixedDefaultValue = Constants.Defines.UNKNOWN;
            if (!_location.IsEmpty)
            {
                UpdateLocation();
            }
            else
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        public void NotifyReferencePoint(stringvalue S)
        {
            // An empty reference name falls back to the Origin location.
            if (_refLocationString.Value == "")
            {
                _refLocation = GetCase().Locations.GetPointName("Origin");
            }
            else
            {
                _refLocation = GetCase().Locations.GetPointName(_refLocationString.Value);
            }

            if (!GetCase().InRecall)   //It is an error to change the Location after resolving the Gridding reference
            {
                // Location1 and Location2 were measured from the old reference, so the picked
                // pixel and both values are cleared.
                ClearLocation();
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Clears the second point, both axes and the distance but keeps the first point, ready for
        /// a new second pick.
        /// </summary>
        public void ClearScaling()
        {
            _point2.X = 0.0f;
            _point2.Y = 0.0f;
            _savePoint2.X = 0.0f;
            _savePoint2.Y = 0.0f;
            _axis1.Value = Constants.Defines.UNKNOWN;
            _axis2.Value = Constants.Defines.UNKNOWN;
            _distance = Constants.Defines.UNKNOWN;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void UpdateScaling()
        {
            if (!_scaleDistance.IsUnknown && !_point1.IsEmpty && !_point2.IsEmpty)
            {
                // The pixel distance is measured without zoom, then each axis equals the real
                // distance times the image size over the pixel distance. E.g. 50 m across 100 px
                // on an image 800 px tall and 1000 px wide gives Axis1 400 m and Axis2 500 m.
                _distance = System.Math.Sqrt(System.Math.Pow((_point1.X - _point2.X) / _zoomFactor.CalculationValue, 2.0) + System.Math.Pow((_point1.Y - _point2.Y) / _zoomFactor.CalculationValue, 2.0));
                _axis1.DefaultedValue = _scaleDistance.CalculationValue * _imageSize.Height / _distance;
                _axis2.DefaultedValue = _scaleDistance.CalculationValue * _imageSize.Width / _distance;
            }

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// Clears the reference pixel and both location values but leaves the axes alone.
        /// </summary>
        public void ClearLocation()
        {
            _location.X = 0.0f;
            _location.Y = 0.0f;
            _saveLocation.X = 0.0f;
            _saveLocation.Y = 0.0f;
            _loc1.Value = Constants.Defines.UNKNOWN;
            _loc2.Value = Constants.Defines.UNKNOWN;
        }

        private void UpdateLocation()
        {
            if (!_axis1.IsUnknown && !_axis2.IsUnknown && !_location.IsEmpty)
            {
                // Pixel Y runs downward while Location1 runs upward, hence the flip. E.g. height
                // 800, saved Y 200 and Axis1 400 give 300; saved X 250 of width 1000 with Axis2
                // 500 gives Location2 125.
                _loc1.DefaultedValue = (double)(_imageSize.Height - _saveLocation.Y) / _imageSize.Height * _axis1.CalculationValue;
                _loc2.DefaultedValue = (double)_saveLocation.X / _imageSize.Width * _axis2.CalculationValue;
            }

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        public double Zoom(bool In)
        {
            // Steps along the percentage ladder in fswGraphics using Value, then returns
            // CalculationValue, the form UpdateZoom takes in Copy and RecallFixUp. This method
            // does not call UpdateZoom itself.
            double NewZF = In ? fswGraphics.ZoomIn(_zoomFactor.Value) : fswGraphics.ZoomOut(_zoomFactor.Value);
            if (NewZF != _zoomFactor.Value)
            {
                _zoomFactor.Value = NewZF;
            }
            return _zoomFactor.CalculationValue;
        }

        public virtual Bitmap GetBitmap(double ZF)
        {
            try
            {
                // At 1.0 the image is copied at its native size; otherwise the sizes are scaled
                // and truncated, e.g. 1000 by 800 at 0.75 gives 750 by 600. Any failure, including
                // no loaded image, returns null.
                if (ZF == 1.0)
                {
                    return new Bitmap(_theImage);
                }
                return new Bitmap(_theImage, (int)((double)_imageSize.Width * ZF), (int)((double)_imageSize.Height * ZF));
            }
            catch
            {
                return null;
            }
        }

        public virtual Image GetPreview()
        {
            return null;
        }

        public virtual void UpdateZoom(double ZF)
        {
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        //
        //  Return reference point coordinates as scaled for current receptor grid orientation 
        //
        public void GetReferenceCoordinates(out double Coord1, out double Coord2)
        {
            Coord1 = Constants.Defines.UNKNOWN;
            Coord2 = Constants.Defines.UNKNOWN;

            // Only an fswRGrid owner supplies an orientation and every other owner uses XY, so the
            // goDZ cast below only ever meets an fswRGrid.
            globals.fswGridOrientation Orientation = globals.fswGridOrientation.goXY;
            if (_owner is fswRGrid)
            {
                Orientation = ((fswRGrid)_owner).GridOrientation;
            }
            else if (_owner is fswGDisp)
            {
                Orientation = globals.fswGridOrientation.goXY;
            }
            if (_refLocation == null)
            {
                return;
            }
            // Absolute coordinates are recalculated first, and each orientation picks which two
            // are returned. E.g. goXZ gives Z then X, and goDZ gives Z then the downwind distance
            // of the reference point.
            _refLocation.CalculateAbsCoordinates(false);
            switch (Orientation)
            {
                case globals.fswGridOrientation.goXY:
                case globals.fswGridOrientation.goWR:
                    Coord1 = _refLocation.AbsX.CalculationValue;
                    Coord2 = _refLocation.AbsY.CalculationValue;
                    break;
                case globals.fswGridOrientation.goXZ:
                    Coord1 = _refLocation.AbsZ.CalculationValue;
                    Coord2 = _refLocation.AbsX.CalculationValue;
                    break;
                case globals.fswGridOrientation.goYZ:
                    Coord1 = _refLocation.AbsZ.CalculationValue;
                    Coord2 = _refLocation.AbsY.CalculationValue;
                    break;
                case globals.fswGridOrientation.goDZ:
                    Coord1 = _refLocation.AbsZ.CalculationValue;
                    fswRGrid RGrid = (fswRGrid)_owner;
                    Coord2 = RGrid == null ? Constants.Defines.UNKNOWN : RGrid.DownwindDistance(_refLocation.AsFSEVector);
                    break;
            }
        }

        //
        //  Return a picture with extents as specified.  Extents are rounded up to image boundaries and returned
        //   on output.  Image is in .BMP format for export.
        //
        public virtual bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, System.IO.MemoryStream Buffer)
        {
            // Images that cannot be cropped return false; fswBitmap overrides this.
            return false;
        }

        //
        //  To handle Load of overlay image from "*.fsz"  - don't completely build until Query
        //    Want grid separate since not part of reparse
        //
        public void XmlRead(XElement El)
        {
            try
            {
                // AddData is optional and stays empty when the attribute is absent.
                XAttribute Attr = El.Attribute("AddData");
                if (Attr != null)
                {
                    _addData = Attr.Value;
                }
                _scaleDistance.XmlRead(El, "ScaleDistance", true);
                _zoomFactor.XmlRead(El, "ZoomFactor", true);
                _axis1.XmlRead(El, "Axis1Dimension", true);
                _axis2.XmlRead(El, "Axis2Dimension", true);
                _refLocationString.XmlRead(El, "ReferenceLocation", true);
                _loc1.XmlRead(El, "Location1", true);
                _loc2.XmlRead(El, "Location2", true);

                // Points are read into the saved, unzoomed fields; RecallFixUp later rebuilds the
                // display points through UpdateZoom. Any exception ends the read quietly, leaving
                // the remaining fields at their constructor values.
                fswGraphics.XmlReadPoint(El, "ScalePoint1", ref _savePoint1);
                fswGraphics.XmlReadPoint(El, "ScalePoint2", ref _savePoint2);
                fswGraphics.XmlReadPoint(El, "ReferencePoint", ref _saveLocation);
                fswGraphics.XmlReadSize(El, "SavedSize", ref _saveSize);
            }
            catch (Exception) { }
        }

        public void RecallFixUp()
        {
            try
            {
                // Must run after XmlRead and after the subclass has loaded the image, since it
                // compares _imageSize with the saved size.
                _refLocationString.SetObjectChoices();
                NotifyReferencePoint(_refLocationString);
                // A missing reference or a changed pixel size makes the saved pixels meaningless,
                // so the scale, points, zoom and reference go back to their defaults.
                if (_refLocation == null || _imageSize != _saveSize)      //Go back to defaulted image defaults, if image size has changed..
                {
                    _axis1.DefaultedValue = Constants.Defines.UNKNOWN;
                    _axis2.DefaultedValue = Constants.Defines.UNKNOWN;
                    _scaleDistance.DefaultedValue = Constants.Defines.UNKNOWN;
                    _savePoint1.X = 0.0f;
                    _savePoint1.Y = 0.0f;
                    _savePoint2.X = 0.0f;
                    _savePoint2.Y = 0.0f;
                    _saveLocation.X = 0.0f;
                    _saveLocation.Y = 0.0f;
                    _zoomFactor.Value = 100.0;
                    _refLocationString.Value = "Origin";
                }
                if (_zoomFactor.IsUnknown)          //Fix issue with initial build of earlier overlay .fsz
                {
                    _zoomFactor.Value = 100.0;
                }
                // Turns the saved points into display points at the recalled zoom.
                UpdateZoom(_zoomFactor.CalculationValue);
            }
            catch (fsexFileException) { }
        }

        public void XmlSave(XElement gridEl)
        {
            try
            {
                XElement el = new XElement("FlaresimImage",
                new XAttribute("ImageType", _imageType),
                new XAttribute("Name", _imageName),
                new XAttribute("AddData", _addData));
                _scaleDistance.XmlSave(el, "ScaleDistance");
                _zoomFactor.XmlSave(el, "ZoomFactor");
                _axis1.XmlSave(el, "Axis1Dimension");
                _axis2.XmlSave(el, "Axis2Dimension");
                _refLocationString.XmlSave(el, "ReferenceLocation");
                _loc1.XmlSave(el, "Location1");
                _loc2.XmlSave(el, "Location2");

                fswGraphics.XmlSavePoint(el, "ScalePoint1", _savePoint1);
                fswGraphics.XmlSavePoint(el, "ScalePoint2", _savePoint2);
                fswGraphics.XmlSavePoint(el, "ReferencePoint", _saveLocation);
                // The current pixel size is stored as SavedSize for RecallFixUp to compare on the
                // next load.
                fswGraphics.XmlSaveSize(el, "SavedSize", _imageSize);

                gridEl.Add(el);
            }
            catch (fsexFlaresimException)
            {
            }
            catch (Exception Ex)
            {
                // An fsexFlaresimException above leaves this image out of the saved grid without
                // any error; any other error is wrapped as a file error.
                throw new fsexFileException("Unknown error Saving Receptor Grid Image Overlay", Ex);
            }
        }
    }
}
