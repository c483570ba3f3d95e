using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;


namespace Flaresim
{
    /// <summary>
    /// Receptor grid owned by a case. It also acts as the data source for isopleth plotting through
    /// the image interfaces, which ask for labels, options, result arrays and contours by an iso
    /// index: 0 radiation, 1 noise, 2 temperature, 3 concentration.
    /// </summary>
    public class fswRGrid : fswObj, ICaseStudy, Flaresim.FlaresimImage.IGraphics, Flaresim.FlaresimImage.IIsopleth
    {
        /// <summary>
        /// Shared by every grid instance. Each constructor increments it before building the key,
        /// and nothing in this class decrements it, so keys keep rising after grids are deleted.
        /// </summary>
        private static int _createCount = 0;                //  Number of Receptor Grids Created
        /// <summary>
        /// Created on first ViewData and only hidden by Delete. UpdateView pushes changes to it
        /// only while it is visible and not minimised.
        /// </summary>
        private viewRGrid _rgridView = null;                // View object
        private Flaresim.FlaresimImage.viewIsoCustomise2 _isoCustomise = null;          // Options Form
        private Flaresim.FlaresimImage.viewIsoZoom2 _isoZoom = null;                      // Zoom Form
        /// <summary>
        /// Set by ShowGraphicReport and cleared by ClosedGraphicReport or Delete. While set,
        /// result-scope updates refresh the report.
        /// </summary>
        private Flaresim.FlaresimImage.viewGraphicReport2 _gReportView = null;    // Graphic Report Form

        /// <summary>
        /// Seeded from the case's expert-mode option. A change runs UpdateExpertModeOptions, which
        /// forces the point orientation back to None when expert mode is off.
        /// </summary>
        private boolvalue _expertMode = null;

        //  Data:
        private globals.fswGridOrientation _orientation;    // Grid orientation
        /// <summary>
        /// The _orientation enum above is kept in step with this choice string by
        /// NotifyGridOrientation. Calculations and exports read the enum, not the string.
        /// </summary>
        private stringvalue _orientationString = null;      // Grid orientation
        /// <summary>
        /// Position of the grid plane along the one direction that is not a grid axis: elevation
        /// for Northing-Easting and Wind Rose, easting for Elevation-Northing, northing for
        /// Elevation-Easting, and a crosswind shift for Elevation-Downwind, as GridOffsetString
        /// labels it.
        /// </summary>
        private dimnumber _offset = null;                   // Offset of orthogonal

        /// <summary>
        /// The two main axes define the node lattice: NumPoints nodes evenly spaced from MinValue
        /// to MaxValue. Axis 1 is the vertical plot axis and the first result index; axis 2 is the
        /// horizontal one.
        /// </summary>
        private fswGridAxis _axis1 = null;                                          // Grid Detail for North-South line
        private fswGridAxis _axis2 = null;                                          // Grid Detail for East-West line
        /// <summary>
        /// One axis pair per iso type, indexed like _plotOpts. UpdatePlotDims overwrites all four
        /// from the main axes whenever those change, so separate per-plot extents only survive
        /// until the next axis edit.
        /// </summary>
        private fswGridAxis[] _plotAxis1 = null;   // Grid Detail for North-South line on plots
        private fswGridAxis[] _plotAxis2 = null;   // Grid Detail for East-West line on plots

        //  Point Information:
        private globals.fswPointOrientation _pointOrientation;  //  Point Orientation
        /// <summary>
        /// Copied as text into the receptor point by PreCalculate. The _pointOrientation enum above
        /// is set only through NotifyPointOrientation.
        /// </summary>
        private stringvalue _pointOrientationString = null;     //  Point Orientation
        /// <summary>
        /// Emissivity and absorptivity are fractions limited to 0..1 with default 0.7. The area
        /// ratio is unitless, limited to 1e-4..1e4 with default 2. PreCalculate copies all three
        /// into the receptor point.
        /// </summary>
        private dimnumber _pointEmissivity = null;              //  Point Emissivity
        private dimnumber _pointAbsorbtivity = null;            //  Point Absorbtivity
        private dimnumber _pointAreaRatio = null;               //  Point Flame View Factor
        /// <summary>
        /// Stored and saved per grid. The calculation loops decide on concentration from the case
        /// option and the tips instead.
        /// </summary>
        private boolvalue _doJetDispersion = null;              //  Do jet dispersion calcs?

        //  Maximum Radiation:
        private boolvalue _findMaxRadiation = null;         //  True if values to be found and updated (results)
        /// <summary>
        /// When the _findMaxRadiation flag above is true, Calculate runs CalcMaxRadiation after the
        /// grid pass, and these three results receive its peak value and position. ClearResults
        /// resets them to unknown.
        /// </summary>
        private dimnumber _maxRadiation = null;             //  Maximum Radiation  (results)
        private dimnumber _maxRadiationAxis1 = null;        //  Maximum Radiation Axis 1 coordinate (results)
        private dimnumber _maxRadiationAxis2 = null;        //  Maximum Radiation Axis 2 coordinate (results)
        /// <summary>
        /// Points per side of the coarse scan in CalcMaxRadiation, limited to 5..1001. The default
        /// of 11 evaluates 11 x 11 = 121 positions before refinement.
        /// </summary>
        private intnumber _maxRadiationGrid = null;         //  Grid NxN 
        /// <summary>
        /// Only read by SizingLimitDefined and exposed to case studies; unknown means no sizing
        /// limit is set.
        /// </summary>
        private dimnumber _maxRadiationLimit = null;         //  Radiation Limit for sizing max. radiation
        private const int DEFAULTMAXRADPTS = 11;

        //  Displays:
        private stringvalue _noiseBasis = null;             //  Noise to contour
        /// <summary>
        /// The _noiseBasis above selects which receptor noise value fills _noiseResults and becomes
        /// the noise plot title. This display mode chooses between raw concentration and the
        /// approach-to-LEL basis, which also changes the unit of the concentration array.
        /// </summary>
        private stringvalue _jetDispersionDisplay = null;   //  Jet dispersion display mode

        /// <summary>
        /// Each display choice is Table or Plot. The four result arrays are sized axis-1 points by
        /// axis-2 points and indexed [i, j] with i along axis 1.
        /// </summary>
        private stringvalue _radDisplay = null;             //  Display values as table or plot
        private dnumResultArray _radResults = null;         //  Radiation results
        private stringvalue _noiseDisplay = null;           //  Display values as table or plot
        private dnumResultArray _noiseResults = null;       //  Noise results
        private stringvalue _tempDisplay = null;            //  Display values as table or plot
        private dnumResultArray _tempResults = null;        //  Temperature results
        private stringvalue _concDisplay = null;            //  Display values as table or plot
        private dnumResultArray _concResults = null;        //  Concentration results

        /// <summary>
        /// Index 0 radiation, 1 noise, 2 temperature, 3 concentration, each seeded from the
        /// matching preference entry. SetupConcentrationTable rewrites the contour levels of entry
        /// 3 when the concentration unit changes.
        /// </summary>
        private fswIsoPlotOptions[] _plotOpts = null;   //  Plot options - 4 variations
        /// <summary>
        /// Each contour binds the main axes, one result array and one options entry. Copy builds
        /// new ones so that they point at this grid's own arrays.
        /// </summary>
        private contour _radContours = null;                //  Radiation Contour Plot
        private contour _noiseContours = null;              //  Noise Contour Plot
        private contour _tempContours = null;               //  Temperature Contour Plot
        private contour _concContours = null;               //  Concentration Contour Plot

        //  Overlay Info:
        private fswGridAxis _olayFileAxis1 = null;      //  Overlay Axis 1 range
        /// <summary>
        /// The _olayFileAxis1 above and this axis give the overlay image extents in grid
        /// coordinates. They stay unknown until an image is positioned, which OverlayIsDimensioned
        /// checks.
        /// </summary>
        private fswGridAxis _olayFileAxis2 = null;      //  Overlay Axis 2 range
        /// <summary>
        /// Position of the reference location measured within the image. GetImageProperties
        /// subtracts the image axis minimum from it to place the image.
        /// </summary>
        private dimnumber _olayFileOffset1 = null;      //  Offset of Axis 1 from Ref. Point
        private dimnumber _olayFileOffset2 = null;      //  Offset of Axis 2 from Ref. Point
        /// <summary>
        /// Resolved from the location name by NotifyReferencePoint, NotifyExternalFile and
        /// RecallFixUp. While it is null, GetImageProperties fails.
        /// </summary>
        private fswLocation _olayReferenceLocation = null;  //  Reference Location
        private stringvalue _olayReferenceLocationString = null;  //  Reference Location
        private stringvalue _olayExternalFile = null;       //  Full filename for external overlay file
        /// <summary>
        /// XmlSave writes the overlay details only when this is true; otherwise it writes an empty
        /// Overlay element.
        /// </summary>
        private boolvalue _olayUseExternalFile = null;      //  True if overlay is external file, false if Flaresim type
        private boolvalue _showOverlay = null;              //  True if image is shown

        /// <summary>
        /// Name of a case overlay, or a .fsg file from older files. RecallFixUp converts either
        /// into an external file and then relies on _olayExternalFile.
        /// </summary>
        private stringvalue _flaresimOverlayName = null;
        private Flaresim.FlaresimImage.fswImage _olayImage = null;

        //  Graphic Report Info.
        private stringvalue _layoutFile = null;             //  Information file (Graphic Report)
        /// <summary>
        /// GRPlotType returns this value's choice number for the graphic report window.
        /// </summary>
        private stringvalue _grplotVariable = null;         //  Graphic report variable (Rad/Temp/Noise/Conc)
        private stringvalue _contourOption = null;          //  Contour method
        private boolvalue _useLayoutOpts = null;            //  Show Flare on report
        private boolvalue _labelIsos = null;                //  Label Contours?

        /// <summary>
        /// Working receptor point, rebuilt by every PreCalculate. Calculate, CalculateWR,
        /// CalcMaxRadiation and CalcRadiationAt all move it and read it back, so PreCalculate must
        /// run first.
        /// </summary>
        private fswRPoint _rPoint = null;                   //  Point to calculate
        /// <summary>
        /// _gridPoint lies on the grid plane and _gridVector is the plane's normal.
        /// FindInterceptPoint and DownwindDistance use both. They are set only by PreCalculate.
        /// </summary>
        private Flaresim.Engineering.fseVector _gridPoint = null;       //  A point on the grid vector (for orthogonal)
        private Flaresim.Engineering.fseVector _gridVector = null;      //  Grid vector (for orthogonal)
        /// <summary>
        /// Used only for Elevation-Downwind. The downwind axis direction in the north-east plane is
        /// the wind angle plus pi, so a positive axis-2 value points away from the wind direction
        /// value.
        /// </summary>
        public double _dwTheta;
        /// <summary>
        /// Crosswind shift of the downwind plane: north = -offset*sin(w), east = offset*cos(w).
        /// With wind angle 0 and offset 10 this gives north 0 and east 10.
        /// </summary>
        public double _dwNorthOffset;
        public double _dwEastOffset;
        /// <summary>
        /// Wind direction of the active environment, captured by PreCalculate and passed straight
        /// to Math.Sin and Math.Cos, so it is taken in radians.
        /// </summary>
        private double _dwWindAngle;

        /// <summary>
        /// Builds every tracked value with its default, range and change callback, marks the case
        /// dirty, and takes a key from the shared counter and a name from the case's grid list. The
        /// order matters: the axes come before the result arrays that take their point counts,
        /// _plotOpts comes before SetupConcentrationTable, which writes into entry 3, and the
        /// result arrays come before the contours that bind them.
        /// </summary>
        public fswRGrid(fswObj TheCase) : base(TheCase)
        {
            _createCount++;
            // For example, the third grid created in a session gets the key "Grid 3", whatever its
            // name.
            _key = "Grid " + _createCount.ToString();
            _name = ((fswCase)Owner).RGrids.GetNewName();
            ((fswCase)Owner).IsDirty = true;

            _expertMode = new boolvalue(this, ((fswCase)Owner).CalcOptions.ExpertMode.Value, UpdateExpertModeOptions);

            unitmanagermain Units = fswFlaresim.UnitMgr;
            _orientation = globals.fswGridOrientation.goXY;
            // The initial value already matches goXY set above, so NotifyGridOrientation does not
            // need to run here.
            _orientationString = new stringvalue(this, "Northing-Easting", "Northing-Easting;0|Elevation-Northing;1|Elevation-Easting;2|Elevation-Downwind|Wind Rose", NotifyGridOrientation);
            // Allowed range is -10000..10000 in length units, default 0.
            _offset = new dimnumber(this, Units.Length, 0, -10000, 10000);
            // Both main axes report changes to min, max and point count through PlotDimUpdate and
            // PlotDimUpdateI, which copy them onto all four plot axis pairs.
            _axis1 = new fswGridAxis(this, PlotDimUpdate, PlotDimUpdateI);
            _axis1.Title = "Northing";
            _axis2 = new fswGridAxis(this, PlotDimUpdate, PlotDimUpdateI);
            _axis2.Title = "Easting";

            // Each plot axis starts as a copy of the matching main axis, one pair per iso type.
            _plotAxis1 = new fswGridAxis[4];
            _plotAxis2 = new fswGridAxis[4];
            for (int i = 0; i < 4; i++)
            {
                _plotAxis1[i] = new fswGridAxis(this, false);
                _plotAxis1[i].Copy(_axis1);
                _plotAxis2[i] = new fswGridAxis(this, false);
                _plotAxis2[i].Copy(_axis2);
            }

            // The enum default matches the "None" string default, so no notification is needed.
            _pointOrientation = globals.fswPointOrientation.poNone;
            _pointOrientationString = new stringvalue(this, "None", "None;0|Northing-Easting;1|Northing-Elevation;2|Easting-Elevation;3|Maximum;4", NotifyPointOrientation);
            _pointEmissivity = new dimnumber(this, fswFlaresim.UnitMgr.Fraction, 0.7, 0, 1);
            _pointAbsorbtivity = new dimnumber(this, fswFlaresim.UnitMgr.Fraction, 0.7, 0, 1);
            _pointAreaRatio = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, 2, 1.0e-4, 10000);
            _doJetDispersion = new boolvalue(this, true);

            // The three results start unknown and stay so until CalcMaxRadiation converges.
            _findMaxRadiation = new boolvalue(this, true);
            _maxRadiation = new dimnumber(this, Units.Radiation, Constants.Defines.UNKNOWN, 0, 1.0e9);
            _maxRadiationAxis1 = new dimnumber(this, Units.Length, Constants.Defines.UNKNOWN, -10000, 10000);
            _maxRadiationAxis2 = new dimnumber(this, Units.Length, Constants.Defines.UNKNOWN, -10000, 10000);
            _maxRadiationGrid = new intnumber(this, DEFAULTMAXRADPTS, 5, 1001);
            _maxRadiationLimit = new dimnumber(this, Units.Radiation, Constants.Defines.UNKNOWN, 0, 1.0e9);

            _noiseBasis = new stringvalue(this, "Noise", "Noise|NoiseA|Average Noise");
            _jetDispersionDisplay = new stringvalue(this, "Concentration", "Concentration|Approach to LEL");

            // The arrays take the current axis point counts; Calculate and XmlRead resize them
            // with ReDim.
            _radResults = new dnumResultArray(this, Units.Radiation, _axis1.NumPoints.Value, _axis2.NumPoints.Value);
            _radDisplay = new stringvalue(this, "Table", "Table;0|Plot;1", null, false);
            _noiseResults = new dnumResultArray(this, Units.Noise, _axis1.NumPoints.Value, _axis2.NumPoints.Value);
            _noiseDisplay = new stringvalue(this, "Table", "Table;0|Plot;1", null, false);
            _tempResults = new dnumResultArray(this, Units.Temperature, _axis1.NumPoints.Value, _axis2.NumPoints.Value);
            _tempDisplay = new stringvalue(this, "Table", "Table;0|Plot;1", null, false);
            // No concentration array is built here; SetupConcentrationTable creates it below,
            // because its unit depends on the display mode.
            _concDisplay = new stringvalue(this, "Table", "Table;0|Plot;1", null, false);

            // Each grid gets its own copies of the preference plot options, so later edits stay
            // per grid unless UpdateAllOptions spreads them.
            _plotOpts = new fswIsoPlotOptions[4];
            for (int i = 0; i < 4; i++)
            {
                _plotOpts[i] = new fswIsoPlotOptions(this, fswFlaresim.Preferences.PlotOptions[i]);
            }
            // At this point _concResults is null, so the call always creates the array and
            // rewrites the concentration contour levels. It skips rebinding because _concContours
            // does not exist yet.
            SetupConcentrationTable(_axis1.NumPoints.Value, _axis2.NumPoints.Value);

            // Built only after _concResults exists, so all four contours bind real arrays.
            _radContours = new contour(_axis1, _axis2, _radResults, _plotOpts[0]);
            _noiseContours = new contour(_axis1, _axis2, _noiseResults, _plotOpts[1]);
            _tempContours = new contour(_axis1, _axis2, _tempResults, _plotOpts[2]);
            _concContours = new contour(_axis1, _axis2, _concResults, _plotOpts[3]);

            _olayFileAxis1 = new fswGridAxis(this, false);
            _olayFileAxis1.Copy(_axis1);
            // Overlay extents start as Defines.UNKNOWN so OverlayIsDimensioned stays false until
            // an image is placed.
            _olayFileAxis1.MinValue.Value = Constants.Defines.UNKNOWN;
            // The same unknown start is applied to axis 2 and to both offsets below.
            _olayFileAxis1.MaxValue.Value = Constants.Defines.UNKNOWN;
            _olayFileAxis2 = new fswGridAxis(this, false);
            _olayFileAxis2.Copy(_axis2);
            _olayFileAxis2.MinValue.Value = Constants.Defines.UNKNOWN;
            _olayFileAxis2.MaxValue.Value = Constants.Defines.UNKNOWN;

            // Offsets are limited to -5000..5000 in length units.
            _olayFileOffset1 = new dimnumber(this, Units.Length, Constants.Defines.UNKNOWN, -5000, 5000);
            _olayFileOffset2 = new dimnumber(this, Units.Length, Constants.Defines.UNKNOWN, -5000, 5000);

            // The choices come from the case's location list and are refreshed by
            // SetObjectChoices, here and whenever stacks or receptor points are added, removed or
            // renamed.
            _olayReferenceLocationString = new stringvalue(this, "Origin", GetCase().Locations, NotifyReferencePoint);
            _olayReferenceLocationString.SetObjectChoices();

            // Setting a new file name runs NotifyExternalFile, which resets the placement and
            // loads the image.
            _olayExternalFile = new stringvalue(this, "", NotifyExternalFile);
            // Both flags only refresh the data view on change.
            _olayUseExternalFile = new boolvalue(this, true, UpdateDataView, false);
            _showOverlay = new boolvalue(this, true, UpdateDataView, false);
            _flaresimOverlayName = new stringvalue(this, "");

            // The layout file starts from the preference; LayoutFileFull turns a bare name into a
            // path.
            _layoutFile = new stringvalue(this, fswFlaresim.Preferences.GraphLayout);
            _grplotVariable = new stringvalue(this, "Radiation", "Radiation;0|Noise;1|Temperature;3|Concentration;3");
            _contourOption = new stringvalue(this, "B-Spline", "Linear;0|Cubic;1|B-Spline;2");
            _useLayoutOpts = new boolvalue(this, false);
            _labelIsos = new boolvalue(this, false);

            // Must run last, because it wraps value objects built above for case studies.
            InitialiseCaseStudy();
        }

        /// <summary>
        /// Copies inputs, the maximum-radiation summary and the display options from another grid
        /// into this grid's existing value objects, so their callbacks stay attached here. The four
        /// result arrays are not copied; the contours are rebuilt against this grid's own arrays.
        /// The overlay image is duplicated through CreateImage and Copy, while the reference
        /// location object is shared with the source.
        /// </summary>
        public void Copy(fswRGrid Source)
        {
            // The enum and its string are copied separately; calculations read the enum, so both
            // must match.
            _orientation = Source.GridOrientation;
            _orientationString.CopyValueAndStatus(Source.GridOrientationString);
            _offset.Value = Source.Offset.Value;

            // Axis copies go through the receiving axes, so this grid keeps its own axis objects
            // and their callbacks.
            _axis1.Copy(Source.Axis1);
            _axis2.Copy(Source.Axis2);

            for (int i = 0; i < 4; i++)
            {
                _plotAxis1[i].Copy(Source.GetPlotAxis1(i));
                _plotAxis2[i].Copy(Source.GetPlotAxis2(i));
            }

            _pointOrientationString.CopyValueAndStatus(Source.PointOrientationString);
            _pointEmissivity.Value = Source.PointEmissivity.Value;
            _pointAbsorbtivity.Value = Source.PointAbsorbtivity.Value;
            _pointAreaRatio.Value = Source.PointAreaRatio.Value;
            _doJetDispersion.CopyValueAndStatus(Source.JetDispersion);

            _findMaxRadiation.CopyValueAndStatus(Source.FindMaxRadiation);
            _maxRadiation.Value = Source.MaxRadiation.Value;
            _maxRadiationAxis1.Value = Source.MaxRadiationAxis1.Value;
            _maxRadiationAxis2.Value = Source.MaxRadiationAxis2.Value;
            _maxRadiationGrid.CopyValueAndStatus(Source.MaxRadiationGrid);
            _maxRadiationLimit.Value = Source.MaxRadiationLimit.Value;

            _noiseBasis.CopyValueAndStatus(Source.NoiseBasis);
            _jetDispersionDisplay.CopyValueAndStatus(Source.JetDispersionDisplay);

            _radDisplay.CopyValueAndStatus(Source.RadiationDisplay);
            _noiseDisplay.CopyValueAndStatus(Source.NoiseDisplay);
            _tempDisplay.CopyValueAndStatus(Source.TemperatureDisplay);
            _concDisplay.CopyValueAndStatus(Source.ConcentrationDisplay);


            // CopyOptDetails fills the existing options, which the new contours below then bind.
            for (int i = 0; i < 4; i++)
            {
                _plotOpts[i].CopyOptDetails(Source.PlotOptions[i]);
            }

            // New contours bind this grid's axes, its own result arrays and the options just
            // copied.
            _radContours = new contour(_axis1, _axis2, _radResults, _plotOpts[0]);
            _noiseContours = new contour(_axis1, _axis2, _noiseResults, _plotOpts[1]);
            _tempContours = new contour(_axis1, _axis2, _tempResults, _plotOpts[2]);
            _concContours = new contour(_axis1, _axis2, _concResults, _plotOpts[3]);


            _olayFileAxis1.Copy(Source.OlayFileAxis1);
            _olayFileAxis2.Copy(Source.OlayFileAxis2);
            _olayFileOffset1.CopyValueAndStatus(Source.OlayFileOffset1);
            _olayFileOffset2.CopyValueAndStatus(Source.OlayFileOffset2);
            _olayReferenceLocationString.CopyValueAndStatus(Source.OlayReferenceLocationString); 
            // The same location object is shared with the source grid, not duplicated.
            _olayReferenceLocation = Source._olayReferenceLocation;

            _olayExternalFile.CopyValueAndStatus(Source.ExternalFile);
            _olayUseExternalFile.CopyValueAndStatus(Source.UseExternalFile);
            _showOverlay.CopyValueAndStatus(Source.ShowOverlay);
            _flaresimOverlayName.CopyValueAndStatus(Source.FlaresimOverlayName);

            // CreateImage may return null; the image contents are copied only when an image was
            // created.
            if (Source._olayImage != null)
            {
                _olayImage = Flaresim.FlaresimImage.fswGraphics.CreateImage(this, Source._olayImage);
                if (_olayImage != null)
                {
                    _olayImage.Copy(Source._olayImage);
                }
            }

            _layoutFile.CopyValueAndStatus(Source.LayoutFile);
            _grplotVariable.CopyValueAndStatus(Source.GRPlotVariable);
            _contourOption.CopyValueAndStatus(Source.GRContourOption);
            _useLayoutOpts.CopyValueAndStatus(Source.GRUseLayoutFile);
            _labelIsos.CopyValueAndStatus(Source.GRLabelIsopleths);
        }

        #region Generic Methods

        //
        //  GENERIC METHODS - common methods for all classes
        //
        public override void SetName(string Value)
        {
            // Input failing ValidateUserInput, with the character set and length limit given here,
            // is dropped without a message and the old name stays.
            if (!generics.ValidateUserInput(Value, "@()", 150))
            {
                return;
            }
            // CheckName normalises the text before the duplicate test.
            string s = generics.CheckName(Value);
            // The comparison ignores case and includes this grid itself, so "grid a" is rejected
            // when any grid, this one included, is named "Grid A".
            foreach (fswRGrid G in ((fswCase)Owner).RGrids)
            {
                if (G.Name.ToLower() == s.ToLower()) return;
            }
            _name = s;
            // The view is refreshed before the case is told, so the rename reaches other objects
            // after this grid shows it.
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            GetCase().RenameItem(this);
        }
        /// <summary>
        /// Checks the inputs in a fixed order: axis 1 points, minimum and maximum, then the same
        /// for axis 2, then offset, absorptivity, area ratio and emissivity. The first failure sets
        /// Status, logs an error when WriteStatus is true, and returns false. Overlay and
        /// maximum-radiation settings are not checked.
        /// </summary>
        public override bool IsReady(bool WriteStatus)
        {
            //  Axis 1
            if (_axis1.NumPoints.IsUnknown)
            {
                // Messages use the current axis title, such as "Northing:Unknown Minimum"; the
                // logged copy also carries the grid name.
                Status = string.Format("{0}:Unknown Number of Points", _axis1.Title);
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}, {1}:Unknown Number of Points", this.Name, _axis1.Title)));
                return false;
            }
            if (_axis1.MinValue.IsUnknown)
            {
                Status = string.Format("{0}:Unknown Minimum", _axis1.Title);
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}, {1}:Unknown Minimum", this.Name, _axis1.Title)));
                return false;
            }
            if (_axis1.MaxValue.IsUnknown)
            {
                Status = string.Format("{0}:Unknown Maximum", _axis1.Title);
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}, {1}:Unknown Maximum", this.Name, _axis1.Title)));
                return false;
            }
            //  Axis 2
            if (_axis2.NumPoints.IsUnknown)
            {
                Status = string.Format("{0}:Unknown Number of Points", _axis2.Title);
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}, {1}:Unknown Number of Points", this.Name, _axis2.Title)));
                return false;
            }
            if (_axis2.MinValue.IsUnknown)
            {
                Status = string.Format("{0}:Unknown Minimum", _axis2.Title);
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}, {1}:Unknown Minimum", this.Name, _axis2.Title)));
                return false;
            }
            if (_axis2.MaxValue.IsUnknown)
            {
                Status = string.Format("{0}:Unknown Maximum", _axis2.Title);
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}, {1}:Unknown Maximum", this.Name, _axis2.Title)));
                return false;
            }
            // The offset is checked even though it is the plane position rather than an axis
            // value.
            if (_offset.IsUnknown)
            {
                Status = "Unknown Offset ";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Offset", this.Name)));
                return false;
            }
            //  Point
            if (_pointAbsorbtivity.IsUnknown)
            {
                // The three point properties are checked in a different order from the one in
                // which they are declared.
                Status = "Unknown Absorbtivity ";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Absorbtivity", this.Name)));
                return false;
            }
            if (_pointAreaRatio.IsUnknown)
            {
                Status = "Unknown Area Ratio ";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Area Ratio", this.Name)));
                return false;
            }
            if (_pointEmissivity.IsUnknown)
            {
                Status = "Unknown Emissivity ";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Emissivity", this.Name)));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Ignore and Activate only flip the flag and clear results; ClearResults(true) also
        /// invalidates the owner's results.
        /// </summary>
        public override void Ignore()
        {
            _isactive.Value = false;
            ClearResults(true);
            GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }
        public override void Activate()
        {
            _isactive.Value = true;
            ClearResults(true);
            GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }
        /// <summary>
        /// Closes the grid's windows before removing it from the case by key, then lets the base
        /// class finish.
        /// </summary>
        public override void Delete()
        {
            if (_rgridView != null)
            {
                _rgridView.Hide();
                _rgridView = null;
            }
            // Closing here avoids a report window that still refers to a removed grid.
            if (_gReportView != null) { _gReportView.Close(); _gReportView = null; }
            GetCase().RGrids.Remove(Key);
            base.Delete();
        }
        /// <summary>
        /// Creates the view on the first call. Later, a hidden or minimised view is refreshed in
        /// full before showing, because UpdateView skipped it while it was in that state.
        /// </summary>
        public override Control ViewData()
        {
            if (_rgridView == null)
            {
                _rgridView = new viewRGrid(this);
                _fswView = _rgridView;
            }
            else if (!_rgridView.Visible || _rgridView.WindowState == FormWindowState.Minimized)
            {
                // Refreshes data, results and status in that order.
                _rgridView.UpdateData();
                _rgridView.UpdateResults();
                _rgridView.UpdateStatus();
            }
            _rgridView.Show();
            return _fswView;
        }
        /// <summary>
        /// Pushes the changes of one scope, or of all scopes for uvAll, to the grid view when it is
        /// visible and not minimised. The graphic report is refreshed for result changes even when
        /// the grid view is closed.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // Nothing is refreshed while the case is calculating, not even the graphic report.
            if (GetCase().IsCalculating) return;                // Do not Update while calculating
            if ((_rgridView != null) && (_rgridView.Visible) && (_rgridView.WindowState != FormWindowState.Minimized))
            {
                if ((Scope == globals.fswUpdateViewEnum.uvAll) ||
                    (Scope == globals.fswUpdateViewEnum.uvReferences))
                {
                    _rgridView.UpdateReferences();
                }
                if ((Scope == globals.fswUpdateViewEnum.uvAll) ||
                    (Scope == globals.fswUpdateViewEnum.uvData))
                {
                    _rgridView.UpdateData();
                }
                if ((Scope == globals.fswUpdateViewEnum.uvAll) ||
                    (Scope == globals.fswUpdateViewEnum.uvResults))
                {
                    _rgridView.UpdateResults();
                }
                if ((Scope == globals.fswUpdateViewEnum.uvAll) ||
                    (Scope == globals.fswUpdateViewEnum.uvStatus))
                {
                    _rgridView.UpdateStatus();
                }
            }
            // The report only reacts to results and uvAll, not to data or status changes.
            if (_gReportView != null)
            {
                if ((Scope == globals.fswUpdateViewEnum.uvAll) ||
                    (Scope == globals.fswUpdateViewEnum.uvResults))
                {
                    _gReportView.RefreshGraphicReport();
                }
            }
        }
        /// <summary>
        /// Discards calculated values and, with Local true, passes the invalidation on to the
        /// owner. In recall mode it does nothing. The result block only runs while results are
        /// marked valid, so a second call skips it.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall) return;                     //  Not while in recall mode
            // Clears the maximum-radiation results, all four arrays and all four contours, then
            // refreshes references and results before marking results invalid.
            if (_resultsok == true)
            {
                _maxRadiation.Value = Constants.Defines.UNKNOWN;
                _maxRadiationAxis1.Value = Constants.Defines.UNKNOWN;
                _maxRadiationAxis2.Value = Constants.Defines.UNKNOWN;

                _radResults.ClearResults();
                _noiseResults.ClearResults();
                _tempResults.ClearResults();
                _concResults.ClearResults();

                _radContours.ClearResults();
                _noiseContours.ClearResults();
                _tempContours.ClearResults();
                _concContours.ClearResults();

                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }
            // Local means the change started at this grid. The concentration table is resized to
            // the current axis counts, and rebuilt if the display mode changed its unit, before
            // the status is refreshed.
            if (Local)
            {
                SetupConcentrationTable(_axis1.NumPoints.Value, _axis2.NumPoints.Value);
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                // The owner receives Local false, so it clears its own results without treating
                // the change as local.
                Owner.ClearResults(false);
            }
        }

        #endregion
        #region Overrides of references management methods

        /// <summary>
        /// Only stacks and receptor points supply reference locations, so only those trigger a
        /// refresh of the choices.
        /// </summary>
        public override void AddedObject(fswObj TheObj)
        {
            // GetType compares exact runtime types, so a subclass of either type would not match.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack") ||
                TheObj.GetType() == Type.GetType("Flaresim.fswRPoint"))
            {
                _olayReferenceLocationString.SetObjectChoices();
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
        }

        /// <summary>
        /// When a stack or receptor point is removed, the current reference name is kept if it is
        /// still a choice; otherwise the reference falls back to "Origin".
        /// </summary>
        public override void DeletedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack") ||
                TheObj.GetType() == Type.GetType("Flaresim.fswRPoint"))
            {
                // The old name is captured before the choice list is rebuilt.
                string S = _olayReferenceLocationString.Value;
                _olayReferenceLocationString.SetObjectChoices();
                // GetChoice returns an empty string for a name that is no longer on the list.
                if (_olayReferenceLocationString.GetChoice(S) == "") _olayReferenceLocationString.ValidateString("Origin", false);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }
        /// <summary>
        /// Rebuilds the reference choices after a stack or receptor point is renamed, and follows
        /// the rename only when the renamed object's location is the one the overlay refers to.
        /// </summary>
        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                _olayReferenceLocationString.SetObjectChoices();
                // The test compares location objects, not names, so it still works after the name
                // has changed.
                if (((fswStack)TheObj).BaseLocation == _olayReferenceLocation)
                {
                    // Renaming original as new name has been added by this stage
                    _olayReferenceLocationString.Value = ((fswStack)TheObj).BaseLocation.Name;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswRPoint"))
            {
                _olayReferenceLocationString.SetObjectChoices();
                if (((fswRPoint)TheObj).Location == _olayReferenceLocation)
                {
                    // Renaming original as new name has been added by this stage
                    _olayReferenceLocationString.Value = ((fswRPoint)TheObj).Location.Name;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }


        #endregion

        #region Method and Property Overrides

        //
        //  GRID DATA METHODS - methods used internally within fswGrid class
        //
        public boolvalue ExpertMode
        {
            get { return _expertMode; }
        }
        public stringvalue GridOrientationString
        {
            get { return _orientationString; }
        }
        /// <summary>
        /// Label shown for the offset field; Wind Rose shares the Northing-Easting label, and any
        /// other value gets the elevation label.
        /// </summary>
        public string GridOffsetString
        {
            get
            {
                switch (_orientation)
                {
                    case globals.fswGridOrientation.goXY:
                    case globals.fswGridOrientation.goWR:
                        return "Elevation Offset";
                    case globals.fswGridOrientation.goXZ:
                        return "Easting Offset";
                    case globals.fswGridOrientation.goYZ:
                        return "Northing Offset";
                    case globals.fswGridOrientation.goDZ:
                        return "Crosswind Offset";
                    default:
                        return "Elevation Offset";
                }
            }
        }
        public stringvalue PointOrientationString
        {
            get { return _pointOrientationString; }
        }
        public globals.fswGridOrientation GridOrientation
        {
            get { return _orientation; }
        }
        public dimnumber Offset
        {
            get { return _offset; }
        }
        public fswGridAxis Axis1
        {
            get { return _axis1; }
        }
        public fswGridAxis Axis2
        {
            get { return _axis2; }
        }
        public dimnumber PointEmissivity
        {
            get { return _pointEmissivity;  }
        }
        public dimnumber PointAbsorbtivity
        {
            get { return _pointAbsorbtivity; }
        }
        public dimnumber PointAreaRatio
        {
            get { return _pointAreaRatio; }
        }
        //
        // Maximum Radiation methods:
        //
        public dimnumber MaxRadiation
        {
            get { return _maxRadiation; }
        }
        public dimnumber MaxRadiationAxis1
        {
            get { return _maxRadiationAxis1; }
        }
        public dimnumber MaxRadiationAxis2
        {
            get { return _maxRadiationAxis2; }
        }
        public boolvalue FindMaxRadiation
        {
            get { return _findMaxRadiation; }
        }
        public intnumber MaxRadiationGrid
        {
            get { return _maxRadiationGrid; }
        }
        public dimnumber MaxRadiationLimit
        {
            get { return _maxRadiationLimit; }
        }

        public boolvalue JetDispersion
        {
            get { return _doJetDispersion; }
        }

        public stringvalue NoiseBasis
        {
            get { return _noiseBasis; }
        }
        public stringvalue JetDispersionDisplay
        {
            get { return _jetDispersionDisplay; }
        }
        /// <summary>
        /// True once a radiation limit has been entered, that is when the value is not unknown.
        /// </summary>
        public bool SizingLimitDefined
        {
            get { return _maxRadiationLimit.IsUnknown ? false : true; }
        }
        //
        //  Display Types:
        //
        public stringvalue RadiationDisplay
        {
            get { return _radDisplay; }
        }
        public dnumResultArray RadiationResults
        {
            get { return _radResults; }
        }
        public contour RadiationContours
        {
            get { return _radContours; }
        }
        public stringvalue NoiseDisplay
        {
            get { return _noiseDisplay; }
        }
        public dnumResultArray NoiseResults
        {
            get { return _noiseResults; }
        }

        public contour NoiseContours
        {
            get { return _noiseContours; }
        }
        public stringvalue TemperatureDisplay
        {
            get { return _tempDisplay; }
        }
        public dnumResultArray TemperatureResults
        {
            get { return _tempResults; }
        }
        public contour TemperatureContours
        {
            get { return _tempContours; }
        }
        public stringvalue ConcentrationDisplay
        {
            get { return _concDisplay; }
        }
        public dnumResultArray ConcentrationResults
        {
            get { return _concResults; }
        }
        public contour ConcentrationContours
        {
            get { return _concContours; }
        }
        public fswIsoPlotOptions[] PlotOptions
        {
            get { return _plotOpts; }
        }

        //
        //  Various...
        //
        public viewRGrid GridView                           //  Only return grid view if it exists and is available
        {
            // Returns null when the view is missing, hidden or minimised, so callers can skip
            // updates that the view would not show.
            get
            {
                if (_rgridView == null) return null;
                if ((!_rgridView.Visible) || (_rgridView.WindowState == FormWindowState.Minimized)) return null;
                return _rgridView;
            }
        }

        public Flaresim.FlaresimImage.viewIsoCustomise2 IsoCustomise
        {
            get { return _isoCustomise; }
            set { _isoCustomise = value; }
        }
        public Flaresim.FlaresimImage.viewIsoZoom2 IsoZoom
        {
            get { return _isoZoom; }
            set { _isoZoom = value; }
        }

        /// <summary>
        /// Keeps _concResults in the unit that matches the display mode: percent when InLELConc is
        /// true, mole fraction otherwise. An array already in that unit is only resized. Otherwise
        /// a new array replaces it, the concentration contour is rebound, and the ten contour
        /// levels of _plotOpts[3] are rebuilt in the new unit from the preference entry chosen
        /// below.
        /// </summary>
        public void SetupConcentrationTable(int size1, int size2)
        {
            //  Concentrations All Scaled to BaseUnit of Pct or Frac
            quantity concUnit;
            // Index into the preference plot options that holds the default concentration contour
            // levels for the chosen unit.
            int concOptions;
            if (InLELConc())
            {
                concUnit = fswFlaresim.UnitMgr.Percent;
                concOptions = 7;
            }
            else
            {
                concUnit = fswFlaresim.UnitMgr.MoleFraction;
                concOptions = 3;
            }
            // For example, switching the display from Concentration to Approach to LEL, when the
            // LEL basis can be solved, changes the unit from mole fraction to percent. The array
            // is then recreated and its old values are lost, while a repeat call in the same mode
            // only resizes it.
            if ((_concResults != null) && (_concResults.Quantity.Equals(concUnit)))
            {
                _concResults.ReDim(size1, size2);
                return;
            }

            // The new array starts from scratch; the old values are not converted.
            _concResults = new dnumResultArray(this, concUnit, size1, size2);
            if (_concContours != null) _concContours.SetResults(_concResults);

            // The contour levels take value, lower and upper limits from the preference entry, so
            // user-edited concentration levels are reset whenever the unit changes.
            fswIsoPlotOptions defPlotOpts = fswFlaresim.Preferences.PlotOptions[concOptions];
            for (int i = 0; i < 10; i++)
            {
                _plotOpts[3].Contour[i].Value = new dimnumber(_plotOpts[3], concUnit, defPlotOpts.Contour[i].Value.Value,
                    defPlotOpts.Contour[i].Value.Lower, defPlotOpts.Contour[i].Value.Upper);
            }
        }

        //  Overlay Info:
        public dimnumber OlayFileOffset1
        {
            get { return _olayFileOffset1; }
        }
        public dimnumber OlayFileOffset2
        {
            get { return _olayFileOffset2; }
        }
        public stringvalue OlayReferenceLocationString
        {
            get { return _olayReferenceLocationString; }
        }

        public fswGridAxis OlayFileAxis1
        {
            get { return _olayFileAxis1; }
        }
        public fswGridAxis OlayFileAxis2
        {
            get { return _olayFileAxis2; }
        }
        public boolvalue UseExternalFile
        {
            get { return _olayUseExternalFile; }
        }
        public stringvalue ExternalFile
        {
            get { return _olayExternalFile; }
        }
        public Flaresim.FlaresimImage.fswImage OlayImage
        {
            get { return _olayImage; }
        }
        /// <summary>
        /// Makes the overlay exactly cover the grid: its extents copy the main axes and both
        /// offsets become 0 with a fixed-default status.
        /// </summary>
        public void ResetOlayDetails()
        {
            _olayFileAxis1.Copy(_axis1);
            _olayFileAxis2.Copy(_axis2);
            _olayFileOffset1.Value = 0;
            _olayFileOffset1.Status = globals.StatusEnum.dnsFixDefault;
            _olayFileOffset2.Value = 0;
            _olayFileOffset2.Status = globals.StatusEnum.dnsFixDefault;

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        public boolvalue ShowOverlay
        {
            get { return _showOverlay; }
        }
        public stringvalue FlaresimOverlayName
        {
            get { return _flaresimOverlayName; }
        }

        /// <summary>
        /// True only when both overlay axis ranges and both offsets are known. GetImageData and
        /// ResetOlayDetails make it true; NotifyExternalFile and RecallFixUp can make it false
        /// again.
        /// </summary>
        public bool OverlayIsDimensioned
        {
            get
            {
                if (_olayFileAxis1.MinValue.IsUnknown || _olayFileAxis1.MaxValue.IsUnknown) return false;
                if (_olayFileAxis2.MinValue.IsUnknown || _olayFileAxis2.MaxValue.IsUnknown) return false;
                if (_olayFileOffset1.IsUnknown || _olayFileOffset2.IsUnknown) return false;
                return true;
            }
        }

        public stringvalue LayoutFile
        {
            get { return _layoutFile; }
        }
        /// <summary>
        /// A value containing a backslash is used as a full path. Any other value is treated as a
        /// bare name under the application folder, so "Layout1" becomes AppFolderPath +
        /// FSWAppFolder + "Layout1".
        /// </summary>
        public string LayoutFileFull
        {
            get
            {
                return _layoutFile.Value.Contains("\\") ? _layoutFile.Value : fswFlaresim.AppFolderPath + globals.FSWAppFolder + _layoutFile.Value;
            }
 
        }
        public stringvalue GRPlotVariable
        {
            get { return _grplotVariable; }
        }

        public int GRPlotType
        {
            get { return _grplotVariable.ChoiceAsInt; }
        }

        public stringvalue GRContourOption
        {
            get { return _contourOption; }
        }
        public boolvalue GRUseLayoutFile
        {
            get { return _useLayoutOpts; }
        }
        public boolvalue GRLabelIsopleths
        {
            get { return _labelIsos;  }
        }
        #endregion
        #region Notify Methods

        //
        //  NOTIFICATION
        //
        private void NotifyGridOrientation(stringvalue S)
        {
            // Sets the enum and the titles of both grid axes and overlay axes for the chosen
            // plane. An unmatched value leaves them unchanged. Axis ranges are not touched, so a
            // plane change keeps the old numbers under the new titles. PlotDimUpdate then copies
            // the titles onto the plot axes and refreshes the views.
            switch (_orientationString.Value)
            {
                case "Northing-Easting":
                    _orientation = globals.fswGridOrientation.goXY;
                    _axis1.Title = "Northing";
                    _axis2.Title = "Easting";
                    _olayFileAxis1.Title = "Northing";
                    _olayFileAxis2.Title = "Easting";
                    break;
                case "Elevation-Northing":
                    _orientation = globals.fswGridOrientation.goXZ;
                    _axis1.Title = "Elevation";
                    _axis2.Title = "Northing";
                    _olayFileAxis1.Title = "Elevation";
                    _olayFileAxis2.Title = "Northing";
                    break;
                case "Elevation-Easting":
                    _orientation = globals.fswGridOrientation.goYZ;
                    _axis1.Title = "Elevation";
                    _axis2.Title = "Easting";
                    _olayFileAxis1.Title = "Elevation";
                    _olayFileAxis2.Title = "Easting";
                    break;
                case "Elevation-Downwind":
                    _orientation = globals.fswGridOrientation.goDZ;
                    _axis1.Title = "Elevation";
                    _axis2.Title = "Downwind";
                    _olayFileAxis1.Title = "Elevation";
                    _olayFileAxis2.Title = "Downwind";
                    break;
                case "Wind Rose":
                    _orientation = globals.fswGridOrientation.goWR;
                    _axis1.Title = "Northing";
                    _axis2.Title = "Easting";
                    _olayFileAxis1.Title = "Northing";
                    _olayFileAxis2.Title = "Easting";
                    break;
            }
            PlotDimUpdate(null);
        }
        private void NotifyPointOrientation(stringvalue S)
        {
            // Only maps the text to the enum, which UpdateExpertModeOptions tests. An unmatched
            // value leaves the enum as it was.
            switch (_pointOrientationString.Value)
            {
                case "None":
                    _pointOrientation = globals.fswPointOrientation.poNone;
                    break;
                case "Northing-Easting":
                    _pointOrientation = globals.fswPointOrientation.poXY;
                    break;
                case "Northing-Elevation":
                    _pointOrientation = globals.fswPointOrientation.poXZ;
                    break;
                case "Easting-Elevation":
                    _pointOrientation = globals.fswPointOrientation.poYZ;
                    break;
                case "Maximum":
                    _pointOrientation = globals.fswPointOrientation.poMax;
                    break;
            }
        }
        /// <summary>
        /// Runs whenever the external file name changes. It resets the overlay extents, reference
        /// location and offsets so that a new image must be placed again through the wizard, then
        /// loads the image. Load failures clear the file name, and the data view is refreshed in
        /// every case.
        /// </summary>
        private void NotifyExternalFile(stringvalue S)
        {
            try
            {
                //  Clear Overlay File Axis Data
                _olayFileAxis1.MinValue.Value = Constants.Defines.UNKNOWN;
                _olayFileAxis1.MaxValue.Value = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MinValue.Value = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MaxValue.Value = Constants.Defines.UNKNOWN;

                //  Clear Overlay Reference details
                _olayReferenceLocationString.Value = "Origin";
                // The reference object is resolved again, because only setting the string would
                // leave the old object in place.
                _olayReferenceLocation = GetCase().Locations.GetPointName(_olayReferenceLocationString.Value);
                _olayFileOffset1.Value = Constants.Defines.UNKNOWN;
                _olayFileOffset2.Value = Constants.Defines.UNKNOWN;

                // An empty name simply means no overlay image.
                if (_olayExternalFile.Value == "")
                {
                    _olayImage = null;
                }
                else
                {
                    // A file that fails the overlay check is reported through the program's own
                    // exception, which the first catch below absorbs by clearing the file.
                    if (!Flaresim.FlaresimImage.fswGraphics.IsValidOverlayFile(_olayExternalFile.Value))
                    { throw new Flaresim.ErrorHandling.fsexFlaresimException(string.Format("{0} is not a recognised Flaresim overlay file", _olayExternalFile.Value));}
                    //  Hit the drive:
                    _olayImage = Flaresim.FlaresimImage.fswGraphics.CreateImage(this, _olayExternalFile.Value, true); 
                    // An empty ImageName means the load produced no usable image, so the file name
                    // is cleared as well.
                    if (_olayImage.ImageName == "") { _olayImage = null; _olayExternalFile.Value = ""; }
                }
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException)
            {
                // Known failures are absorbed: the image and the file name are cleared and no
                // exception leaves the method.
                _olayImage = null;
                _olayExternalFile.Value = "";
            }
            catch (Exception Any)
            {
                // Any other failure is wrapped as "Unable to open image" and rethrown, after the
                // same clearing.
                _olayImage = null;
                _olayExternalFile.Value = "";
                throw new Flaresim.ErrorHandling.fsexFlaresimException("Unable to open image", Any);
            }
            finally
            {
                // Runs on success and on both failure paths, so the view always shows the cleared
                // or loaded state.
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        //
        //  GRAPHIC REPORT
        //
        public void ShowGraphicReport()
        {
            // Only one report window exists per grid; an open one is closed before a new one opens
            // with the current report variable.
            if (_gReportView != null) { _gReportView.Close(); }
            _gReportView = new FlaresimImage.viewGraphicReport2(this, GRPlotType);
            _gReportView.Show();
        }
        /// <summary>
        /// Called by the report window when it closes, so that UpdateView stops refreshing it.
        /// </summary>
        public void ClosedGraphicReport()
        {
            _gReportView = null;
        }

        //
        //  VIEW
        //
        private void UpdateExpertModeOptions(boolvalue Sender)
        {
            // Leaving expert mode forces the point orientation back to "None"; ValidateString with
            // false sets it without the checks a user entry would get.
            if (!_expertMode.Value && (_pointOrientation != globals.fswPointOrientation.poNone))
            {
                _pointOrientationString.ValidateString("None", false);
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        /// <summary>
        /// Overlay flags use this callback only to redraw the data view.
        /// </summary>
        private void UpdateDataView(boolvalue Sender)
        {
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        /// <summary>
        /// The two wrappers exist only because dimension and integer values have different callback
        /// signatures; both lead to UpdatePlotDims.
        /// </summary>
        public void PlotDimUpdate(dimnumber Sender)
        {
            UpdatePlotDims();
        }
        public void PlotDimUpdateI(intnumber Sender)
        {
            UpdatePlotDims();
        }
        /// <summary>
        /// Copies title, point count, minimum and maximum from the main axes onto all four plot
        /// axis pairs, then refreshes references and results so that plots redraw with the new
        /// extents.
        /// </summary>
        private void UpdatePlotDims()
        {
            for (int i = 0; i < 4; i++)
            {
                _plotAxis1[i].Title = _axis1.Title;
                _plotAxis1[i].NumPoints.Value = _axis1.NumPoints.Value;
                _plotAxis1[i].MinValue.Value = _axis1.MinValue.Value;
                _plotAxis1[i].MaxValue.Value = _axis1.MaxValue.Value;
                _plotAxis2[i].Title = _axis2.Title;
                _plotAxis2[i].NumPoints.Value = _axis2.NumPoints.Value;
                _plotAxis2[i].MinValue.Value = _axis2.MinValue.Value;
                _plotAxis2[i].MaxValue.Value = _axis2.MaxValue.Value;
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        /// <summary>
        /// Looks up the location object for the chosen name and refreshes every view scope, since
        /// the overlay position depends on it.
        /// </summary>
        private void NotifyReferencePoint(stringvalue S)
        {
            _olayReferenceLocation = GetCase().Locations.GetPointName(_olayReferenceLocationString.Value);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        #endregion

        //
        #region Read and Save

        public void XmlRead(XElement El)
        {
            // Reads one ReceptorGrid element, with branches chosen by the case's FileVersionRead.
            // A missing Details element or an Axis count other than two raises a file exception.
            // Any other failure, such as a missing required attribute, is wrapped as an unknown
            // read error. Results are kept only when the file marks them valid and their count
            // matches the axes.
            try
            {
                // The Name attribute is required; without it the access throws and the catch wraps
                // the error.
                _name = El.Attribute("Name").Value;

                // The first boolean tells the read to use the default when the entry is missing;
                // the second gives that default, true.
                _isactive.XmlRead(El, "Active", true, true);

                //  Details:
                XElement xFlare = El.Element("Details");
                // The variable name is reused for several sections of the element below.
                if (xFlare == null) { throw new Flaresim.ErrorHandling.fsexFileException("Unable to find ReceptorGrid:Details"); }

                // Reading with notification runs NotifyGridOrientation, so the enum and default
                // titles follow the stored plane before the axis titles are read from the file.
                _orientationString.XmlReadAndNotify(xFlare, "Orientation", true);
                _offset.XmlRead(xFlare, "Offset", true);
                _pointOrientationString.XmlReadAndNotify(xFlare, "PointOrientation", true);
                _pointEmissivity.XmlRead(xFlare, "PointEmissivity", true);
                _pointAbsorbtivity.XmlRead(xFlare, "PointAbsorbtivity", true);
                _pointAreaRatio.XmlRead(xFlare, "PointAreaRatio", true);
                // Noise basis and display mode exist only from version 3 onward, and the display
                // mode is optional even then.
                if (GetCase().FileVersionRead >= 3)
                {
                    _noiseBasis.XmlRead(xFlare, "NoiseBasis", true);
                    if (xFlare.Element("JetDispersionDisplay") != null)     // NEW FEATURE BETA1
                    {
                        _jetDispersionDisplay.XmlRead(xFlare, "JetDispersionDisplay", true);
                    }
                }
                // Exactly two Axis elements are expected. The first is taken as axis 1 whatever
                // its name, and its Name attribute overwrites the title set by the orientation.
                var Axes1 = from ax in El.Elements("Axis") select ax;
                if (Axes1.Count() != 2) { throw new Flaresim.ErrorHandling.fsexFileException("Unexpected error ReceptorGrid:Axis"); }
                XElement[] Axes = Axes1.ToArray();

                //  Axis 1: [may be axis1 or axis2 first ...]
                Axis1.Title = Axes[0].Attribute("Name").Value;
                // Values go into the existing axis objects, so their change callbacks may run
                // during the read.
                Axis1.MinValue.XmlRead(Axes[0], "MinAxis", true);
                Axis1.MaxValue.XmlRead(Axes[0], "MaxAxis", true);
                Axis1.NumPoints.XmlRead(Axes[0], "NbrOfPoints", true);
                //  Axis 2:
                Axis2.Title = Axes[1].Attribute("Name").Value;
                Axis2.MinValue.XmlRead(Axes[1], "MinAxis", true);
                Axis2.MaxValue.XmlRead(Axes[1], "MaxAxis", true);
                Axis2.NumPoints.XmlRead(Axes[1], "NbrOfPoints", true);

                //  Plot Axes
                if (GetCase().FileVersionRead > 2)
                {
                    // Version 3 and later store eight PlotAxis elements in pairs: elements 2i and
                    // 2i+1 are axis 1 and axis 2 of plot i, so plot 3 uses elements 6 and 7.
                    var Axes2 = from ax in El.Elements("PlotAxis") select ax;
                    // Any other count is treated as a damaged file.
                    if (Axes2.Count() != 8) { throw new Flaresim.ErrorHandling.fsexFileException("Unexpected error ReceptorGrid:PlotAxis"); }
                    XElement[] Axes3 = Axes2.ToArray();
                    for (int i = 0; i < 4; i++)
                    {
                        _plotAxis1[i].Title = Axes3[i * 2].Attribute("Name").Value;
                        _plotAxis1[i].MinValue.XmlRead(Axes3[i * 2], "MinAxis", true);
                        _plotAxis1[i].MaxValue.XmlRead(Axes3[i * 2], "MaxAxis", true);
                        _plotAxis1[i].NumPoints.XmlRead(Axes3[i * 2], "NbrOfPoints", true);
                        _plotAxis2[i].Title = Axes3[i * 2 + 1].Attribute("Name").Value;
                        _plotAxis2[i].MinValue.XmlRead(Axes3[i * 2 + 1], "MinAxis", true);
                        _plotAxis2[i].MaxValue.XmlRead(Axes3[i * 2 + 1], "MaxAxis", true);
                        _plotAxis2[i].NumPoints.XmlRead(Axes3[i * 2 + 1], "NbrOfPoints", true);
                    }
                }
                else
                {
                    // Older files have no per-plot axes, so every plot starts from the main axes
                    // just read.
                    for (int i = 0; i < 4; i++)
                    {
                        _plotAxis1[i].Copy(Axis1);
                        _plotAxis2[i].Copy(Axis2);
                    }
                }

                // The grid's own jet dispersion flag is read from version 3 onward, defaulting to
                // true when absent.
                if (GetCase().FileVersionRead >= 3)
                {
                    _doJetDispersion.XmlRead(El, "DoJetDispersion", true, true);
                }

                // The MaxRadiation section is optional; without it the constructor defaults
                // remain.
                xFlare = El.Element("MaxRadiation");
                if (xFlare != null)
                {
                    _findMaxRadiation.XmlRead(xFlare, "FindMaxRadiation", true, true);
                    // The value and its position are results; the false flag differs from the true
                    // used for inputs.
                    _maxRadiation.XmlRead(xFlare, "MaxRadiationValue", false);
                    _maxRadiationAxis1.XmlRead(xFlare, "MaxRadAxis1", false);
                    _maxRadiationAxis2.XmlRead(xFlare, "MaxRadAxis2", false);
                    // A missing point count falls back to DEFAULTMAXRADPTS.
                    _maxRadiationGrid.XmlRead(xFlare, "MaxRadGrid", true, DEFAULTMAXRADPTS);
                    _maxRadiationLimit.XmlRead(xFlare, "MaxRadLimit", true);
                }
                // From version 3 onward a ResultsOk flag says whether stored results are valid,
                // defaulting to false.
                if (GetCase().FileVersionRead >= 3)
                {
                    _resultsok = generics.ReadBoolean(El, "ResultsOk", false);
                }
                else
                {
                    // Older files have no flag; the radiation value of the first Results element
                    // decides validity, as the note below explains.
                    xFlare = El.Element("Results");
                    if (xFlare != null)
                    {
                        // Old files carry no ResultsOk flag. Results are treated as valid when the
                        // first stored radiation value is not Defines.UNKNOWN.
                        if (generics.ReadFileDbl(xFlare.Attribute("R").Value) == Constants.Defines.UNKNOWN)
                        {
                            // The R attribute must exist on that first element; otherwise the read
                            // fails through the general catch.
                            _resultsok = false;
                        }
                        else
                        {
                            _resultsok = true;
                        }
                    }
                    else _resultsok = false;
                }
                // Loaded results are accepted only after the count check below.
                if (_resultsok)
                {
                    // Newer files nest the result rows under ResultSet; older ones put them
                    // directly under the grid element.
                    if (GetCase().FileVersionRead >= 3)
                    {
                        xFlare = El.Element("ResultSet");
                    }
                    else
                    {
                        xFlare = El;
                    }


                    if (xFlare != null)
                    {
                        var Results = from pr in xFlare.Elements("Results") select pr;
                        // The counts come from the axes just read, so they match the lattice the
                        // results were saved against.
                        int s1 = _axis1.NumPoints.Value;
                        int s2 = _axis2.NumPoints.Value;
                        // For an 11 by 21 grid exactly 231 Results elements are needed; any other
                        // count discards all stored results.
                        if (Results.Count() != s1 * s2)
                        {
                            _resultsok = false;
                        }
                        else
                        {
                            // The arrays are resized to the file's lattice before the cells are
                            // filled.
                            _radResults.ReDim(s1, s2);
                            _noiseResults.ReDim(s1, s2);
                            _tempResults.ReDim(s1, s2);
                            // Going through SetupConcentrationTable gives the concentration array
                            // the unit of the display mode read above.
                            SetupConcentrationTable(s1, s2);

                            // Cells are placed by their stored indices, so the order of the rows
                            // in the file does not matter.
                            foreach (XElement e in Results)
                            {
                                // A1 and A2 are the axis-1 and axis-2 indices written by XmlSave;
                                // the X1 and X2 coordinates are not read back.
                                int n1 = Convert.ToInt32(e.Attribute("A1").Value);        // These should be unnecessary ...
                                int n2 = Convert.ToInt32(e.Attribute("A2").Value);
                                _radResults[n1, n2] = generics.ReadFileDbl(e.Attribute("R").Value);
                                _noiseResults[n1, n2] = generics.ReadFileDbl(e.Attribute("N").Value);
                                _tempResults[n1, n2] = generics.ReadFileDbl(e.Attribute("T").Value);
                                // Only files after version 2 carry the C attribute; older cells
                                // keep whatever the new concentration array holds.
                                if (GetCase().FileVersionRead > 2)
                                {
                                    _concResults[n1, n2] = generics.ReadFileDbl(e.Attribute("C").Value);
                                }
                            }

                            // Concentrations - cater for old data (only added in Beta18)
                            if (generics.IsUnknown(_concResults[0, 0]))
                            {
                                // An unknown first concentration cell marks the whole
                                // concentration set as empty, so exports and plots skip it.
                                _concResults.IsEmpty = true;
                            }
                        }
                    }
                }

                //  Options:
                _radDisplay.XmlRead(El, "RadDisplay", true);
                // The Table or Plot choice for each result type; concentration has one only from
                // version 3 onward.
                _noiseDisplay.XmlRead(El, "NoiseDisplay", true);
                _tempDisplay.XmlRead(El, "TempDisplay", true);

                if (GetCase().FileVersionRead > 2)
                {
                    _concDisplay.XmlRead(El, "ConcDisplay", true);
                }

                // Before version 3 plot options used a fixed layout with fixed units, read by
                // XmlReadRGrid2 with the same ranges as the newer branch. There was no
                // concentration plot.
                if (GetCase().FileVersionRead < 3)
                {
                    //  In early versions, the Scale units were fixed so just use them to read any extra data:
                    _plotOpts[0].XmlReadRGrid2(El, "Radiation", fswFlaresim.UnitMgr.Radiation, 0, 1.0e9);
                    // Noise ranges 0..150 and temperature 0.01..2000 in these calls; radiation
                    // uses 0..1e9.
                    _plotOpts[1].XmlReadRGrid2(El, "Noise", fswFlaresim.UnitMgr.Noise, 0, 150);
                    _plotOpts[2].XmlReadRGrid2(El, "Temperature", fswFlaresim.UnitMgr.Temperature, 0.01, 2000);
                }
                else
                {
                    //  CONTOURING PLOTS:
                    XElement xPlot = El.Element("RadiationPlot");
                    // Each plot section is optional; a missing one keeps the options taken from
                    // preferences.
                    if (xPlot != null)
                    {
                        _plotOpts[0].XmlRead(xPlot, fswFlaresim.UnitMgr.Radiation, 0, 1.0e9);
                    }
                    xPlot = El.Element("NoisePlot");
                    if (xPlot != null)
                    {
                        _plotOpts[1].XmlRead(xPlot, fswFlaresim.UnitMgr.Noise, 0, 150);
                    }
                    xPlot = El.Element("TemperaturePlot");
                    if (xPlot != null)
                    {
                        _plotOpts[2].XmlRead(xPlot, fswFlaresim.UnitMgr.Temperature, 0.01, 2000);
                    }
                    xPlot = El.Element("ConcentrationPlot");
                    if (xPlot != null)
                    {
                        // The concentration plot options are read in the unit that matches the
                        // display mode already read from Details, within 0..1.
                        quantity concUnit = null;
                        if (InLELConc()) concUnit = fswFlaresim.UnitMgr.Percent; else concUnit = fswFlaresim.UnitMgr.MoleFraction;
                        _plotOpts[3].XmlRead(xPlot, concUnit, 0, 1.0);
                    }
                }

                //  OVERLAY:
                XElement oFlare = El.Element("Overlay");
                // The overlay section is optional. Its layout depends on the file version and on
                // the Type attribute.
                if (oFlare != null)
                {
                    if (GetCase().FileVersionRead < 3)              // Pre-Beta5 (new in Beta21, greatly simplified)
                    {
                        //  If it's a meta-draw, it'll have a .FSG ending - otherwise must be external file 
                        string S = generics.ReadString(oFlare, "File", "");
                        // Before version 3 one File entry held either form: a .fsg name is a
                        // drawing for RecallFixUp to convert, anything else an external image.
                        if (S.ToLower().EndsWith(".fsg"))           // Meta-draw image               
                        {
                            _olayUseExternalFile.DefaultedValue = false;
                            _flaresimOverlayName.SpecifiedValue = S;
                        }
                        else
                        {
                            _olayUseExternalFile.DefaultedValue = true;
                            _olayExternalFile.SpecifiedValue = S;
                        }
                        //  Axes - assume the file is in grid coordinates
                        _olayFileAxis1.Title = _axis1.Title;
                        // The old X axis maps to axis 2 (horizontal) and the old Y axis to axis 1,
                        // matching the plot layout.
                        _olayFileAxis2.MinValue.XmlRead(oFlare, "XaxisMin", true);
                        _olayFileAxis2.MaxValue.XmlRead(oFlare, "XaxisMax", true);
                        _olayFileAxis2.Title = _axis2.Title;
                        _olayFileAxis1.MinValue.XmlRead(oFlare, "YaxisMin", true);
                        _olayFileAxis1.MaxValue.XmlRead(oFlare, "YaxisMax", true);
                        // Old overlays were positioned directly in grid coordinates, so both
                        // offsets are zero.
                        _olayFileOffset1.Value = 0;
                        _olayFileOffset2.Value = 0;
                        _showOverlay.XmlRead(oFlare, "ShowOverlay", true, false);
                    }
                    else
                    {
                        // An empty Overlay element means no overlay; XmlSave writes one whenever
                        // no external file is in use.
                        if (!oFlare.IsEmpty)                            // New in Beta 21
                        {
                            // The Type attribute is required once the element has content.
                            if (oFlare.Attribute("Type").Value == "External")
                            {
                                _olayUseExternalFile.DefaultedValue = true;
                                _olayExternalFile.XmlRead(oFlare, "File", true);
                                // Each overlay axis section is optional; a missing one keeps the
                                // constructor's unknown extents.
                                XElement xNode = oFlare.Element("OverlayAxis1");
                                if (xNode != null)
                                {
                                    _olayFileAxis1.Title = generics.ReadString(xNode, "Title", "");
                                    _olayFileAxis1.MinValue.XmlRead(xNode, "MinDim", true);
                                    _olayFileAxis1.MaxValue.XmlRead(xNode, "MaxDim", true);
                                }
                                xNode = oFlare.Element("OverlayAxis2");
                                if (xNode != null)
                                {
                                    _olayFileAxis2.Title = generics.ReadString(xNode, "Title", "");
                                    _olayFileAxis2.MinValue.XmlRead(xNode, "MinDim", true);
                                    _olayFileAxis2.MaxValue.XmlRead(xNode, "MaxDim", true);
                                }
                                // Offsets and the reference name come back as saved; RecallFixUp
                                // later resolves the name to a location object.
                                _olayFileOffset1.XmlRead(oFlare, "OverlayOffset1", true);
                                _olayFileOffset2.XmlRead(oFlare, "OverlayOffset2", true);
                                _olayReferenceLocationString.XmlRead(oFlare, "OverlayReferenceLocation", true);
                                _showOverlay.XmlRead(oFlare, "ShowOverlay", true, false);

                                // An embedded image element, when present, rebuilds the image from
                                // the file itself, and RecallFixUp then keeps it instead of
                                // loading from disk.
                                xNode = oFlare.Element("FlaresimImage");
                                if (xNode != null)
                                {
                                    // CreateImage may return null, in which case the embedded data
                                    // is skipped.
                                    _olayImage = Flaresim.FlaresimImage.fswGraphics.CreateImage(this, xNode);
                                    if (_olayImage != null) _olayImage.XmlRead(xNode);
                                }
                            }
                            else                                        // Pre-Beta5 Flaresim image file
                            {
                                // The other overlay type is read only from files before version 5;
                                // newer files with another type load no overlay.
                                if (GetCase().FileVersionRead < 5)
                                {
                                    _olayUseExternalFile.DefaultedValue = false;
                                    _flaresimOverlayName.XmlRead(oFlare, "OverlayName", true);
                                    _showOverlay.XmlRead(oFlare, "ShowOverlay", true, false);
                                }
                            }
                        }
                    }
                }
                //  GRAPHIC REPORT:
                XElement xReport = El.Element("GraphicReport");
                // The graphic report section is optional.
                if (xReport != null)
                {
                    _layoutFile.XmlRead(xReport, "LayoutFile", true);
                    _contourOption.XmlRead(xReport, "ContourType", true);
                    _grplotVariable.XmlRead(xReport, "GraphicReportType", true);
                    // From version 3 onward both flags are boolean entries that default to false.
                    if (GetCase().FileVersionRead >= 3)
                    {
                        _labelIsos.XmlRead(xReport, "LabelCurve", true, false);
                        _useLayoutOpts.XmlRead(xReport, "UseLayoutOptions", true, false);
                    }
                    else
                    {
                        // Older files store LabelCurve as an integer element: 0 turns labelling
                        // off and any other number turns it on. A missing element makes the access
                        // fail through the general catch.
                        XElement xOld = xReport.Element("LabelCurve");
                        if (Convert.ToInt32(xOld.Value) == 0) _labelIsos.DefaultedValue = false;
                        else _labelIsos.DefaultedValue = true;
                    }
                }
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException FSX)
            {
                // The program's own exceptions pass through unchanged; only other failures get
                // wrapped below.
                throw FSX;
            }
            catch (Exception Any)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error reading Receptor Grid", Any);
            }
        }
        /// <summary>
        /// Runs after XmlRead, once the whole case is loaded, to rebuild state that depends on
        /// other objects: the expert-mode value, conversion of older overlays into external files,
        /// the file path, the reference location and the overlay image. It ends with PreCalculate,
        /// so the receptor point exists afterwards.
        /// </summary>
        public void RecallFixUp()
        {
            // Expert mode follows the case option without running its change callback.
            _expertMode.CalculationValue = GetCase().CalcOptions.ExpertMode.Value;
            //  OVERLAY:
            if (_flaresimOverlayName.Value != "")
            {
                // Only the older overlay forms are handled here; an existing external file skips
                // this block.
                fswOverlay Olay = null;
                // A .fsg drawing is searched for relative to the case. If it is not found the
                // external file is cleared; otherwise a temporary overlay is built from it with
                // the grid's plane and the overlay extents.
                if (_flaresimOverlayName.Value.ToLower().EndsWith(".fsg"))
                {
                    fswCase Cs = GetCase();
                    // SearchForFile returns an empty string when the file cannot be found.
                    _flaresimOverlayName.Value = generics.SearchForFile(Cs, _flaresimOverlayName.Value);
                    if (_flaresimOverlayName.Value == "") { _olayExternalFile.Value = ""; }
                    else
                    {
                        Olay = new fswOverlay(Cs);
                        Olay.SavedFile.SpecifiedValue = _flaresimOverlayName.Value;
                        Olay.OrientationString = GridOrientationString.Value;
                        Olay.Axis1.Copy(_olayFileAxis1);
                        Olay.Axis2.Copy(_olayFileAxis2);
                    }
                }
                else
                {
                    // Any other name is looked up among the case's overlays. When found, that
                    // overlay's extents replace the grid's and the offsets become zero.
                    Olay = GetCase().Overlays.GetOverlayName(_flaresimOverlayName.Value);
                    if (Olay != null)
                    {
                        _olayFileAxis1.Copy(Olay.Axis1);
                        _olayFileAxis2.Copy(Olay.Axis2);
                        _olayFileOffset1.Value = 0;
                        _olayFileOffset2.Value = 0;
                    }
                }
                // ConvertFromMetaDraw returns the name of an external file; from then on the grid
                // treats the overlay as external.
                if (Olay != null)
                {
                    _olayExternalFile.Value = Olay.ConvertFromMetaDraw();
                    _olayUseExternalFile.Value = true;
                }
            }

            // External file names are resolved relative to the case again, so a moved case can
            // still find its image.
            if (_olayUseExternalFile.Value && _olayExternalFile.Value != "")
            {
                _olayExternalFile.Value = generics.SearchForFile(GetCase(), _olayExternalFile.Value);
            }
            // An empty reference name falls back to "Origin" before the location object is looked
            // up.
            if (_olayReferenceLocationString.Value == "") _olayReferenceLocationString.ValidateString("Origin", false);
            _olayReferenceLocation = GetCase().Locations.GetPointName(_olayReferenceLocationString.Value);

            // Without a file, the overlay extents and offsets become unknown with defaulted
            // status, so OverlayIsDimensioned is false.
            if (_olayExternalFile.Value == "")
            {
                _olayImage = null;
                _olayFileAxis1.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileAxis1.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileOffset1.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileOffset2.DefaultedValue = Constants.Defines.UNKNOWN;
            }
            else
            {
                // An image already made from embedded data in XmlRead is kept; otherwise the file
                // is loaded.
                if (_olayImage == null) _olayImage = Flaresim.FlaresimImage.fswGraphics.CreateImage(this, _olayExternalFile.Value, false);
                // An empty ImageName means the load failed; the overlay is then reset exactly as
                // if no file were set.
                if (_olayImage.ImageName == "")
                {
                    _olayImage = null;
                    _olayExternalFile.Value = "";
                    _olayFileAxis1.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileAxis1.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileAxis2.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileAxis2.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileOffset1.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileOffset2.DefaultedValue = Constants.Defines.UNKNOWN;
                }
                else
                {
                    _olayImage.RecallFixUp();
                }
            }


            // Rebuilds the receptor point and plane geometry from the loaded inputs.
            PreCalculate();
        }

        public void XmlSave(string FolderName, XElement caseEl)
        {
            // Writes one ReceptorGrid element under caseEl, with chart images written into
            // FolderName first. Only the first catch lets the program's own exceptions through
            // unchanged; any other error becomes an unknown save error.
            try
            {
                // The element is added to caseEl only at the end, so a failure leaves the case
                // element without a partial grid.
                XElement El = new XElement("ReceptorGrid", new XAttribute("Name", _name));

                // Chart images are written before any data, and only their file names are recorded
                // in the element.
                GenerateAndSavePlots(El, FolderName);

                _isactive.XmlSave(El, "Active");

                // Details holds the scalar settings and, below, both axis titles.
                XElement xFlare = new XElement("Details");
                _orientationString.XmlSave(xFlare, "Orientation");
                _offset.XmlSave(xFlare, "Offset");
                _pointOrientationString.XmlSave(xFlare, "PointOrientation");
                _pointEmissivity.XmlSave(xFlare, "PointEmissivity");
                _pointAbsorbtivity.XmlSave(xFlare, "PointAbsorbtivity");
                _pointAreaRatio.XmlSave(xFlare, "PointAreaRatio");
                _noiseBasis.XmlSave(xFlare, "NoiseBasis");
                _jetDispersionDisplay.XmlSave(xFlare, "JetDispersionDisplay");

                xFlare.Add(new XElement("Axis1", Axis1.Title));
                xFlare.Add(new XElement("Axis2", Axis2.Title));
                El.Add(xFlare);

                // The main axes are written as two Axis elements in axis-1, axis-2 order, which
                // XmlRead relies on.
                xFlare = new XElement("Axis", new XAttribute("Name", Axis1.Title));
                Axis1.MinValue.XmlSave(xFlare, "MinAxis");
                Axis1.MaxValue.XmlSave(xFlare, "MaxAxis");
                Axis1.NumPoints.XmlSave(xFlare, "NbrOfPoints");
                El.Add(xFlare);

                xFlare = new XElement("Axis", new XAttribute("Name", Axis2.Title));
                Axis2.MinValue.XmlSave(xFlare, "MinAxis");
                Axis2.MaxValue.XmlSave(xFlare, "MaxAxis");
                Axis2.NumPoints.XmlSave(xFlare, "NbrOfPoints");
                El.Add(xFlare);

                // Plot axes are written in pairs per plot, giving the eight PlotAxis elements that
                // XmlRead expects.
                for (int i = 0; i < 4; i++)
                {
                    xFlare = new XElement("PlotAxis", new XAttribute("Name", _plotAxis1[i].Title));
                    _plotAxis1[i].MinValue.XmlSave(xFlare, "MinAxis");
                    _plotAxis1[i].MaxValue.XmlSave(xFlare, "MaxAxis");
                    _plotAxis1[i].NumPoints.XmlSave(xFlare, "NbrOfPoints");
                    El.Add(xFlare);

                    xFlare = new XElement("PlotAxis", new XAttribute("Name", _plotAxis2[i].Title));
                    _plotAxis2[i].MinValue.XmlSave(xFlare, "MinAxis");
                    _plotAxis2[i].MaxValue.XmlSave(xFlare, "MaxAxis");
                    _plotAxis2[i].NumPoints.XmlSave(xFlare, "NbrOfPoints");
                    El.Add(xFlare);
                }

                _doJetDispersion.XmlSave(El, "DoJetDispersion");

                // The maximum-radiation section is always written, including unknown results.
                xFlare = new XElement("MaxRadiation");
                _findMaxRadiation.XmlSave(xFlare, "FindMaxRadiation");
                _maxRadiation.XmlSave(xFlare, "MaxRadiationValue");
                _maxRadiationAxis1.XmlSave(xFlare, "MaxRadAxis1");
                _maxRadiationAxis2.XmlSave(xFlare, "MaxRadAxis2");
                _maxRadiationGrid.XmlSave(xFlare, "MaxRadGrid");
                _maxRadiationLimit.XmlSave(xFlare, "MaxRadLimit");
                El.Add(xFlare);

                // ResultsOk is always written; the ResultSet only when results are valid.
                generics.SaveBoolean(El, "ResultsOk", _resultsok);
                if (_resultsok)
                {
                    xFlare = new XElement("ResultSet");
                    // The arrays are switched to their calculation unit before values are written.
                    _radResults.SetToCalculationUnit();
                    _noiseResults.SetToCalculationUnit();
                    _tempResults.SetToCalculationUnit();
                    _concResults.SetToCalculationUnit();

                    double a1 = _axis1.MinValue.Value;
                    // Node spacing is (max - min) / (points - 1): min 0, max 100 and 11 points
                    // give 10, so node i = 3 is written with X1 = 30.
                    double dx1 = (_axis1.MaxValue.Value - a1) / (_axis1.NumPoints.Value - 1);
                    double a2 = _axis2.MinValue.Value;
                    double dx2 = (_axis2.MaxValue.Value - a2) / (_axis2.NumPoints.Value - 1);
                    // An inactive grid writes an empty ResultSet, so a later XmlRead finds no rows
                    // and, for any non-empty grid, marks results invalid.
                    if (_isactive.Value)
                    {
                        for (int i = 0; i < _axis1.NumPoints.Value; i++)
                        {
                            double x1 = a1 + dx1 * i;
                            for (int j = 0; j < _axis2.NumPoints.Value; j++)
                            {
                                double x2 = a2 + dx2 * j;
                                // One element per node; XmlRead places cells by A1 and A2 and
                                // ignores the X1 and X2 coordinates.
                                xFlare.Add(new XElement("Results",
                                                        new XAttribute("R", generics.SaveFileValue(_radResults[i, j])),
                                                        new XAttribute("N", generics.SaveFileValue(_noiseResults[i, j])),
                                                        new XAttribute("T", generics.SaveFileValue(_tempResults[i, j])),
                                                        new XAttribute("C", generics.SaveFileValue(_concResults[i, j])),
                                                        new XAttribute("A1", i.ToString()),
                                                        new XAttribute("A2", j.ToString()),
                                                        new XAttribute("X1", generics.SaveFileValue(x1)),
                                                        new XAttribute("X2", generics.SaveFileValue(x2))));
                            }
                        }
                    }
                    El.Add(xFlare);
                }

                //  Options:
                _radDisplay.XmlSave(El, "RadDisplay");
                // The Table or Plot choice for each result type.
                _noiseDisplay.XmlSave(El, "NoiseDisplay");
                _tempDisplay.XmlSave(El, "TempDisplay");
                _concDisplay.XmlSave(El, "ConcDisplay");

                // The four plot option sections use the names that XmlRead looks for.
                XElement xPlot = new XElement("RadiationPlot");
                _plotOpts[0].XmlSave(xPlot);
                El.Add(xPlot);
                xPlot = new XElement("NoisePlot");
                _plotOpts[1].XmlSave(xPlot);
                El.Add(xPlot);
                xPlot = new XElement("TemperaturePlot");
                _plotOpts[2].XmlSave(xPlot);
                El.Add(xPlot);
                xPlot = new XElement("ConcentrationPlot");
                _plotOpts[3].XmlSave(xPlot);
                El.Add(xPlot);

                //  OVERLAY:
                XElement oFlare = new XElement("Overlay");
                // The full overlay description is written only for an external file; otherwise the
                // element stays empty and XmlRead skips it.
                if (_olayUseExternalFile.Value)
                {
                    oFlare.Add(new XAttribute("Type", "External"));
                    _olayExternalFile.XmlSave(oFlare, "File");
                    XElement xNode = new XElement("OverlayAxis1");
                    xNode.Add(new XElement("Title", _olayFileAxis1.Title));
                    _olayFileAxis1.MinValue.XmlSave(xNode, "MinDim");
                    _olayFileAxis1.MaxValue.XmlSave(xNode, "MaxDim");
                    oFlare.Add(xNode);
                    xNode = new XElement("OverlayAxis2");
                    xNode.Add(new XElement("Title", _olayFileAxis2.Title));
                    _olayFileAxis2.MinValue.XmlSave(xNode, "MinDim");
                    _olayFileAxis2.MaxValue.XmlSave(xNode, "MaxDim");
                    oFlare.Add(xNode);
                    _olayFileOffset1.XmlSave(oFlare, "OverlayOffset1");
                    _olayFileOffset2.XmlSave(oFlare, "OverlayOffset2");
                    _olayReferenceLocationString.XmlSave(oFlare, "OverlayReferenceLocation");
                    _showOverlay.XmlSave(oFlare, "ShowOverlay");

                    // The image writes its own data into the Overlay element, which XmlRead reads
                    // back from the embedded image element.
                    if (_olayImage != null) _olayImage.XmlSave(oFlare);

                }
                // The Overlay element is always added, even when empty.
                El.Add(oFlare);

                // Report settings are always written, whether or not a report was opened.
                XElement xReport = new XElement("GraphicReport");
                _layoutFile.XmlSave(xReport, "LayoutFile");
                _contourOption.XmlSave(xReport, "ContourType");
                _grplotVariable.XmlSave(xReport, "GraphicReportType");
                _labelIsos.XmlSave(xReport, "LabelCurve");
                _useLayoutOpts.XmlSave(xReport, "UseLayoutOptions");

                El.Add(xReport);

                //  Save Isopleths?
                if (fswFlaresim.Preferences.SaveIsoplethData)
                {
                    // Isopleth data is optional by preference, and each type is added only when
                    // IsoplethXml succeeds, so types without results are left out.
                    XElement E = new XElement("RadiationIsoData");
                    if (IsoplethXml(E, 0)) El.Add(E);       // Radiation
                    E = new XElement("NoiseIsoData");
                    if (IsoplethXml(E, 1)) El.Add(E);       // Noise
                    E = new XElement("TemperatureIsoData");
                    if (IsoplethXml(E, 2)) El.Add(E);       // Temperature
                    E = new XElement("ConcentrationIsoData");
                    if (IsoplethXml(E, 3)) El.Add(E);       // Concentration
                }
                caseEl.Add(El);
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException FSX)
            {
                throw FSX;
            }
            catch (Exception Any)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error Saving Receptor Grid", Any);
            }
        }
        /// <summary>
        /// Writes one JPEG per iso type into FolderName and records each file name in El. When
        /// plotting fails, an error graphic is written under the same name so that the recorded
        /// file always exists.
        /// </summary>
        public void GenerateAndSavePlots(XElement El, string FolderName)
        {
            // The grid name is passed through CheckName before it becomes part of a file name.
            string gName = generics.CheckName(this.Name);

            // A grid named "Main" gives "RGChart Main.jpg" for radiation, and likewise "NGChart",
            // "TGChart" and "CGChart" for the other types.
            string plotName = "RGChart";
            string FullName = FolderName + "\\" + plotName + " " + gName + ".jpg";
            // The true argument plots against the grid axes; ExportIsoFile returns false on any
            // failure.
            if (!ExportIsoFile(0, true, FullName))      // Radiation
            {
                Flaresim.FlaresimImage.fswPlotGen.CreateErrorGraphic("Radiation Plot", FullName);
            }
            El.Add(new XElement("RadiationChart", (plotName + " " + gName + ".jpg")));

            plotName = "NGChart";
            FullName = FolderName + "\\" + plotName + " " + gName + ".jpg";
            if (!ExportIsoFile(1, true, FullName))      // Noise
            {
                Flaresim.FlaresimImage.fswPlotGen.CreateErrorGraphic("Noise Plot", FullName);
            }
            El.Add(new XElement("NoiseChart", (plotName + " " + gName + ".jpg")));

            plotName = "TGChart";
            FullName = FolderName + "\\" + plotName + " " + gName + ".jpg";
            if (!ExportIsoFile(2, true, FullName))      // Temperature
            {
                Flaresim.FlaresimImage.fswPlotGen.CreateErrorGraphic("Temperature Plot", FullName);
            }
            El.Add(new XElement("TemperatureChart", (plotName + " " + gName + ".jpg")));

            plotName = "CGChart";
            FullName = FolderName + "\\" + plotName + " " + gName + ".jpg";
            if (!ExportIsoFile(3, true, FullName))      // Concentration
            {
                Flaresim.FlaresimImage.fswPlotGen.CreateErrorGraphic("Concentration Plot", FullName);
            }
            El.Add(new XElement("ConcentrationChart", (plotName + " " + gName + ".jpg")));
        }

        /// <summary>
        /// Maps an iso index to its contour, result array, options, contour set and description.
        /// Indices 0 to 3 succeed; any other leaves the references untouched and returns false.
        /// </summary>
        private bool SetIsoDetails(int IsoType, ref fswIsoPlotOptions opts, ref contour con, ref dnumResultArray res,
            ref fswIsoPlotOptions.isoContour[] conSet, ref string desc)
        {
            bool OkFlag = true;
            switch (IsoType)
            {
                case 0:
                    con = this.RadiationContours;
                    res = this.RadiationResults;
                    opts = this.PlotOptions[0];
                    conSet = this.PlotOptions[0].Contour;
                    desc = "Radiation";
                    break;
                case 1:
                    con = this.NoiseContours;
                    res = this.NoiseResults;
                    opts = this.PlotOptions[1];
                    conSet = this.PlotOptions[1].Contour;
                    // The noise description is the current basis, such as "NoiseA", so exports
                    // name the value actually stored.
                    desc = this.NoiseBasis.Value;
                    break;
                case 2:
                    con = this.TemperatureContours;
                    res = this.TemperatureResults;
                    opts = this.PlotOptions[2];
                    conSet = this.PlotOptions[2].Contour;
                    desc = "Temperature";
                    break;
                case 3:
                    con = this.ConcentrationContours;
                    res = this.ConcentrationResults;
                    opts = this.PlotOptions[3];
                    conSet = this.PlotOptions[3].Contour;
                    // The concentration description comes from ActiveModeLabel, which falls back
                    // to "Concentration" when the LEL basis cannot be solved.
                    desc = ActiveModeLabel();
                    break;
                default:
                    OkFlag = false;
                    break;
            }
            return OkFlag;
        }
        /// <summary>
        /// Renders one iso type to a file through the plot generator; any exception gives false
        /// instead of propagating.
        /// </summary>
        public bool ExportIsoFile(int IsoType, bool UseGridAxis, string FileName)
        {
            try
            {
                Flaresim.FlaresimImage.fswPlotGen FP = new Flaresim.FlaresimImage.fswPlotGen();
                FP.SetInfo(this, IsoType, UseGridAxis);
                return FP.GenPlot(FileName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the isopleth curves and then the flare geometry as CSV text. It returns false for
        /// a bad index, empty results or a failed contour update. Each curve gives rows of value,
        /// axis-2 and axis-1 coordinates. Each tip active for calculation then adds its stack line,
        /// stack-to-tip line and flame shape, projected onto the grid plane. Any exception gives
        /// false.
        /// </summary>
        public bool SaveToCSV(string FileName, int IsoType)
        {
            fswIsoPlotOptions opts = null;
            contour con = null;
            dnumResultArray res = null;
            fswIsoPlotOptions.isoContour[] conSet = null;
            string desc = "";
            try
            {
                // The validity check comes first, because the references stay null for a bad
                // index.
                if (!SetIsoDetails(IsoType, ref opts, ref con, ref res, ref conSet, ref desc)) return false;
                if (res.IsEmpty) return false;
                // Contours are recalculated only when out of date; a negative UpdateAll result
                // aborts before the file is opened.
                if (!con.IsOk) if (con.UpdateAll() < 0) return false;

                // An existing file is overwritten.
                StreamWriter Str = new StreamWriter(FileName, false);
                Str.WriteLine("\"Points List,{0}\"", Name);
                Str.WriteLine("\"{0} Isopleth\"", GridOrientationString.Value);
                // The offset is written in interface units with its unit symbol.
                Str.WriteLine("\"{0} = {1:G} [{2}]\"", GridOffsetString, _offset.InterfaceValue, _offset.InterfaceUnitSymbol);

                // Sections are walked with FirstSection and NextSection until null; each is one
                // curve at one contour value.
                contour.conSection IP = con.FirstSection;
                while (IP != null)
                {
                    // Header line for each curve section.
                    Str.WriteLine("\"{0} Curve, No. Points = \", {1:N}", desc, IP.Npts.ToString());
                    // Columns are value, axis 2, then axis 1, horizontal before vertical, so the
                    // points can be drawn as x,y pairs.
                    Str.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\",\"{4} [{5}]\"", desc, res.CurrentUnitText, _axis2.Title, _offset.InterfaceUnitSymbol, _axis1.Title, _offset.InterfaceUnitSymbol);
                    for (int i = 0; i < IP.Npts; i++)
                    {
                        Str.WriteLine("{0}, {1}, {2}", generics.SaveFileValue(IP.ContourValue),
                                      generics.SaveFileValue(IP.Axis2Values[i]), 
                                      generics.SaveFileValue(IP.Axis1Values[i]));
                    }
                    IP = con.NextSection;
                }
                //  Now get the flare:
                double Y1 = 0, X1 = 0, Y2 = 0, X2 = 0;
                // Only tips active for calculation are exported; each tip also exports the stack
                // it sits on.
                foreach (fswTip tp in GetCase().Tips)
                {
                    if (!tp.IsActiveForCalc) continue;
                    fswStack st = tp.OnStack;
                    // A segment is written only when the Y coordinate of both ends is known.
                    if (!st.BaseLocation.AbsY.IsUnknown && !st.EndOfStack.AbsY.IsUnknown)
                    {
                        // Y1 and Y2 receive the axis-2 (horizontal) coordinate and X1 and X2 the
                        // axis-1 coordinate. For Elevation-Northing, for example, Y1 is the
                        // northing and X1 the elevation.
                        switch (_orientation)
                        {
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                Y1 = st.BaseLocation.AbsY.InterfaceValue;
                                X1 = st.BaseLocation.AbsX.InterfaceValue;
                                Y2 = st.EndOfStack.AbsY.InterfaceValue;
                                X2 = st.EndOfStack.AbsX.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goXZ:
                                Y1 = st.BaseLocation.AbsX.InterfaceValue;
                                X1 = st.BaseLocation.AbsZ.InterfaceValue;
                                Y2 = st.EndOfStack.AbsX.InterfaceValue;
                                X2 = st.EndOfStack.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goYZ:
                                Y1 = st.BaseLocation.AbsY.InterfaceValue;
                                X1 = st.BaseLocation.AbsZ.InterfaceValue;
                                Y2 = st.EndOfStack.AbsY.InterfaceValue;
                                X2 = st.EndOfStack.AbsZ.InterfaceValue;
                                break;
                            // For the downwind plane the horizontal value is the signed downwind
                            // distance, converted to interface length units, and the vertical
                            // value is the elevation.
                            case globals.fswGridOrientation.goDZ:
                                double t = DownwindDistance(st.BaseLocation.AsFSEVector);
                                Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X1 = st.BaseLocation.AbsZ.InterfaceValue;
                                t = DownwindDistance(st.EndOfStack.AsFSEVector);
                                Y2 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X2 = st.EndOfStack.AbsZ.InterfaceValue;
                                break;
                        }

                        // A stack shared by several tips is written once per tip.
                        Str.WriteLine("\"Stack - {0}\"", st.Name);
                        Str.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\"", _axis2.Title, _axis2.MinValue.InterfaceUnitSymbol,
                                                                    _axis1.Title, _axis1.MinValue.InterfaceUnitSymbol);
                        Str.WriteLine("{0:G}, {1:G}", Y1, X1);
                        Str.WriteLine("{0:G}, {1:G}", Y2, X2);
                    }

                    // The stack-to-tip segment uses the same projection as the stack itself.
                    if (!tp.EndOfTip.AbsY.IsUnknown && !st.EndOfStack.AbsY.IsUnknown)
                    {
                        switch (_orientation)
                        {
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                Y1 = st.EndOfStack.AbsY.InterfaceValue;
                                X1 = st.EndOfStack.AbsX.InterfaceValue;
                                Y2 = tp.EndOfTip.AbsY.InterfaceValue;
                                X2 = tp.EndOfTip.AbsX.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goXZ:
                                Y1 = st.EndOfStack.AbsX.InterfaceValue;
                                X1 = st.EndOfStack.AbsZ.InterfaceValue;
                                Y2 = tp.EndOfTip.AbsX.InterfaceValue;
                                X2 = tp.EndOfTip.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goYZ:
                                Y1 = st.EndOfStack.AbsY.InterfaceValue;
                                X1 = st.EndOfStack.AbsZ.InterfaceValue;
                                Y2 = tp.EndOfTip.AbsY.InterfaceValue;
                                X2 = tp.EndOfTip.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goDZ:
                                double t = DownwindDistance(st.EndOfStack.AsFSEVector);
                                Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X1 = st.EndOfStack.AbsZ.InterfaceValue;
                                t = DownwindDistance(tp.EndOfTip.AsFSEVector);
                                Y2 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X2 = tp.EndOfTip.AbsZ.InterfaceValue;
                                break;
                        }

                        Str.WriteLine("\"Tip - {0}\"", tp.Name);
                        Str.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\"", _axis2.Title, _axis2.MinValue.InterfaceUnitSymbol,
                                                                    _axis1.Title, _axis1.MinValue.InterfaceUnitSymbol);
                        Str.WriteLine("{0:G}, {1:G}", Y1, X1);
                        Str.WriteLine("{0:G}, {1:G}", Y2, X2);
                    }

                    // A flame shape is written only when its first point has a known Y; every
                    // point then follows.
                    if (!tp.FlameShape[0].Y.IsUnknown)
                    {
                        Str.WriteLine("\"Flame Shape, Tip - {0}\"", tp.Name);
                        Str.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\"", _axis2.Title, _axis2.MinValue.InterfaceUnitSymbol,
                                                                    _axis1.Title, _axis1.MinValue.InterfaceUnitSymbol);
                        for (int i = 0; i < tp.FlameShape.Count(); i++)
                        {
                            switch (_orientation)
                            {
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    Y1 = tp.FlameShape[i].Y.InterfaceValue;
                                    X1 = tp.FlameShape[i].X.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goXZ:
                                    Y1 = tp.FlameShape[i].X.InterfaceValue;
                                    X1 = tp.FlameShape[i].Z.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goYZ:
                                    Y1 = tp.FlameShape[i].Y.InterfaceValue;
                                    X1 = tp.FlameShape[i].Z.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goDZ:
                                    double t = DownwindDistance(tp.FlameShape[i].AsFSEVector);
                                    Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                    X1 = tp.FlameShape[i].Z.InterfaceValue;
                                    break;
                            }
                            Str.WriteLine("{0:G}, {1:G}", Y1, X1);
                        }
                    }
                }

                // The file is closed on the success path before returning true.
                Str.Close();
                return true;
            }
            catch (Exception Any)
            {
                // Exceptions turn into a false return; the wrapping exception is built here but
                // not thrown.
                new Flaresim.ErrorHandling.fsexFlaresimException("Exception", Any);
                return false;
            }
        }

        /// <summary>
        /// Writes one ContourResults document holding the same content as IsoplethXml, declared as
        /// ISO-8859-1. It returns false when IsoplethXml fails, without writing the file.
        /// </summary>
        public bool SaveToXml(string FileName, int IsoType)
        {
            try
            {
                XDocument xIso = new XDocument(
                    new XDeclaration("1.0", "ISO-8859-1", "yes"),
                    new XElement("ContourResults"));
                XElement El = xIso.Root;
                if (!IsoplethXml(El, IsoType)) { return false; }
                xIso.Save(FileName);
                return true;
            }
            catch (Exception Any)
            {
                new Flaresim.ErrorHandling.fsexFlaresimException("Exception", Any);
                return false;
            }
        }
        /// <summary>
        /// Builds a ContourDetails element with the curves and flare geometry of one iso type and
        /// adds it to El only when it is complete, so a failure leaves El unchanged. Used by
        /// SaveToXml and by XmlSave when isopleth data is saved.
        /// </summary>
        private bool IsoplethXml(XElement El, int IsoType)
        {
            fswIsoPlotOptions opts = null;
            contour con = null;
            dnumResultArray res = null;
            fswIsoPlotOptions.isoContour[] conSet = null;
            string desc = "";

            try
            {
                // Same failure tests as SaveToCSV: bad index, empty results or failed contour
                // update.
                if (!SetIsoDetails(IsoType, ref opts, ref con, ref res, ref conSet, ref desc)) return false;
                if (res.IsEmpty) return false;
                if (!con.IsOk) if (con.UpdateAll() < 0) return false;

                // Attributes record type, grid name, plane, offset, units and which axis title is
                // X (axis 2) and which is Y (axis 1).
                XElement IsoData = new XElement("ContourDetails");
                IsoData.Add(new XAttribute("Type", desc));
                IsoData.Add(new XAttribute("Name", this.Name));
                IsoData.Add(new XAttribute("Orientation", GridOrientationString.Value));
                IsoData.Add(new XAttribute("Offset", generics.SaveFileValue(_offset.InterfaceValue)));
                IsoData.Add(new XAttribute("PositionUnit", _offset.InterfaceUnitSymbol));
                IsoData.Add(new XAttribute("ContourUnit", res.CurrentUnitText));
                IsoData.Add(new XAttribute("XAxis", _axis2.Title));
                IsoData.Add(new XAttribute("YAxis", _axis1.Title));

                contour.conSection IP = con.FirstSection;
                while (IP != null)
                {
                    // One ContourSection per curve, carrying its contour number, value and point
                    // count.
                    XElement Points = new XElement("ContourSection", new XAttribute("Number", IP.ContourNum.ToString()),
                        new XAttribute("Value", generics.SaveFileValue(IP.ContourValue)), new XAttribute("NPts", IP.Npts.ToString()));
                    for (int i = 0; i < IP.Npts; i++)
                    {
                        // X holds the axis-2 value and Y the axis-1 value, as in the CSV columns.
                        XElement Pt = new XElement("CPoint", new XAttribute("X", generics.SaveFileValue(IP.Axis2Values[i])),
                                                             new XAttribute("Y", generics.SaveFileValue(IP.Axis1Values[i])));
                        Points.Add(Pt);
                    }
                    IsoData.Add(Points);
                    IP = con.NextSection;
                }

                //  Now Summarise the FLAME:
                double Y1 = 0, X1 = 0, Y2 = 0, X2 = 0;
                // The flare geometry uses the same tip filter and projection as SaveToCSV.
                foreach (fswTip tp in GetCase().Tips)
                {
                    if (!tp.IsActiveForCalc) continue;
                    fswStack st = tp.OnStack;
                    if (!st.BaseLocation.AbsY.IsUnknown && !st.EndOfStack.AbsY.IsUnknown)
                    {
                        switch (_orientation)
                        {
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                Y1 = st.BaseLocation.AbsY.InterfaceValue;
                                X1 = st.BaseLocation.AbsX.InterfaceValue;
                                Y2 = st.EndOfStack.AbsY.InterfaceValue;
                                X2 = st.EndOfStack.AbsX.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goXZ:
                                Y1 = st.BaseLocation.AbsX.InterfaceValue;
                                X1 = st.BaseLocation.AbsZ.InterfaceValue;
                                Y2 = st.EndOfStack.AbsX.InterfaceValue;
                                X2 = st.EndOfStack.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goYZ:
                                Y1 = st.BaseLocation.AbsY.InterfaceValue;
                                X1 = st.BaseLocation.AbsZ.InterfaceValue;
                                Y2 = st.EndOfStack.AbsY.InterfaceValue;
                                X2 = st.EndOfStack.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goDZ:
                                double t = DownwindDistance(st.BaseLocation.AsFSEVector);
                                Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X1 = st.BaseLocation.AbsZ.InterfaceValue;
                                t = DownwindDistance(st.EndOfStack.AsFSEVector);
                                Y2 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X2 = st.EndOfStack.AbsZ.InterfaceValue;
                                break;
                        }
                        XElement Stak = new XElement("Stack", new XAttribute("Name", st.Name));
                        // The variable named Y1 holds the horizontal coordinate, which is written
                        // as attribute X, and X1 is written as Y.
                        Stak.Add(new XElement("Base", new XAttribute("X", generics.SaveFileValue(Y1)), new XAttribute("Y", generics.SaveFileValue(X1))));
                        Stak.Add(new XElement("End", new XAttribute("X", generics.SaveFileValue(Y2)), new XAttribute("Y", generics.SaveFileValue(X2))));
                        IsoData.Add(Stak);
                    }

                    if (!tp.EndOfTip.AbsY.IsUnknown && !st.EndOfStack.AbsY.IsUnknown)
                    {
                        switch (_orientation)
                        {
                            case globals.fswGridOrientation.goXY:
                            case globals.fswGridOrientation.goWR:
                                Y1 = st.EndOfStack.AbsY.InterfaceValue;
                                X1 = st.EndOfStack.AbsX.InterfaceValue;
                                Y2 = tp.EndOfTip.AbsY.InterfaceValue;
                                X2 = tp.EndOfTip.AbsX.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goXZ:
                                Y1 = st.EndOfStack.AbsX.InterfaceValue;
                                X1 = st.EndOfStack.AbsZ.InterfaceValue;
                                Y2 = tp.EndOfTip.AbsX.InterfaceValue;
                                X2 = tp.EndOfTip.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goYZ:
                                Y1 = st.EndOfStack.AbsY.InterfaceValue;
                                X1 = st.EndOfStack.AbsZ.InterfaceValue;
                                Y2 = tp.EndOfTip.AbsY.InterfaceValue;
                                X2 = tp.EndOfTip.AbsZ.InterfaceValue;
                                break;
                            case globals.fswGridOrientation.goDZ:
                                double t = DownwindDistance(st.EndOfStack.AsFSEVector);
                                Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X1 = st.EndOfStack.AbsZ.InterfaceValue;
                                t = DownwindDistance(tp.EndOfTip.AsFSEVector);
                                Y2 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                X2 = tp.EndOfTip.AbsZ.InterfaceValue;
                                break;
                        }
                        XElement Tip = new XElement("Tip", new XAttribute("Name", tp.Name));
                        Tip.Add(new XElement("Base", new XAttribute("X", generics.SaveFileValue(Y1)), new XAttribute("Y", generics.SaveFileValue(X1))));
                        Tip.Add(new XElement("End", new XAttribute("X", generics.SaveFileValue(Y2)), new XAttribute("Y", generics.SaveFileValue(X2))));
                        IsoData.Add(Tip);
                    }

                    // Flame points are written only when the first point has a known Y.
                    if (!tp.FlameShape[0].Y.IsUnknown)
                    {
                        XElement Flare = new XElement("FlameShape", new XAttribute("Tip", tp.Name));
                        for (int i = 0; i < tp.FlameShape.Count(); i++)
                        {
                            switch (_orientation)
                            {
                                case globals.fswGridOrientation.goXY:
                                case globals.fswGridOrientation.goWR:
                                    Y1 = tp.FlameShape[i].Y.InterfaceValue;
                                    X1 = tp.FlameShape[i].X.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goXZ:
                                    Y1 = tp.FlameShape[i].X.InterfaceValue;
                                    X1 = tp.FlameShape[i].Z.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goYZ:
                                    Y1 = tp.FlameShape[i].Y.InterfaceValue;
                                    X1 = tp.FlameShape[i].Z.InterfaceValue;
                                    break;
                                case globals.fswGridOrientation.goDZ:
                                    double t = DownwindDistance(tp.FlameShape[i].AsFSEVector);
                                    Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                    X1 = tp.FlameShape[i].Z.InterfaceValue;
                                    break;
                            }
                            Flare.Add(new XElement("FlamePoint", new XAttribute("X", generics.SaveFileValue(Y1)), new XAttribute("Y", generics.SaveFileValue(X1))));
                        }
                        IsoData.Add(Flare);
                    }
                }

                // Adding at the end means the caller sees either the whole section or nothing.
                El.Add(IsoData);
                return true;
            }
            catch (Exception Any)
            {
                new Flaresim.ErrorHandling.fsexFlaresimException("Exception", Any);
                return false;
            }
        }
        /// <summary>
        /// Writes a plain-text drawing command script. Each new contour value opens a named layer
        /// with a colour number and a text label, each curve section becomes a polyline, and the
        /// flame shapes go into one extra layer when the plot options ask for the flare. It uses
        /// the same failure tests as the other exports.
        /// </summary>
        public bool SaveToScript(string FileName, int IsoType)
        {
            fswIsoPlotOptions opts = null;
            contour con = null;
            dnumResultArray res = null;
            fswIsoPlotOptions.isoContour[] conSet = null;
            string desc = "";

            try
            {
                if (!SetIsoDetails(IsoType, ref opts, ref con, ref res, ref conSet, ref desc)) return false;
                if (res.IsEmpty) return false;
                if (!con.IsOk) if (con.UpdateAll() < 0) return false;

                StreamWriter Str = new StreamWriter(FileName, false);
                // LastVal starts at 0 and is replaced whenever a section value differs, so
                // consecutive sections with the same value share one layer.
                double LastVal = 0;
                int nn = 0;

                contour.conSection IP = con.FirstSection;
                while (IP != null)
                {
                    double v = IP.ContourValue;
                    if (generics.IsDifferent(LastVal, v))
                    {
                        // The layer name joins the description and the value, such as "Radiation_"
                        // followed by the value in significant figures.
                        string Desc = string.Format("{0}_{1}", desc, generics.ExtendedFormatDbl(v, "sigfig"));
                        Str.WriteLine("-Layer");
                        Str.WriteLine("New");
                        Str.WriteLine(Desc);
                        Str.WriteLine("Make");
                        Str.WriteLine(Desc);
                        Str.WriteLine("Color");
                        // The colour number rises by 20 per layer: 10 for the first, 30 for the
                        // second, 50 for the third.
                        Str.WriteLine("{0:F0}", 10 + nn * 20);
                        
                        Str.WriteLine();
                        Str.WriteLine();
                        Str.WriteLine("TEXT");
                        // The label is placed at the first point of the first section of the
                        // layer.
                        Str.WriteLine("{0:G},{1:G}", generics.SaveFileValue(IP.Axis2Values[0]), generics.SaveFileValue(IP.Axis1Values[0]));
                        Str.WriteLine();
                        Str.WriteLine();
                        Str.WriteLine("{0} [{1}]", Desc, res.CurrentUnitText);
                        
                        LastVal = v;
                        nn++;
                    }
                    // Each section is a polyline ended by a blank line.
                    Str.WriteLine("pline");
                    for (int i = 0; i < IP.Npts; i++)
                    {
                        Str.WriteLine("{0},{1}", generics.SaveFileValue(IP.Axis2Values[i]), generics.SaveFileValue(IP.Axis1Values[i]));
                    }
                    Str.WriteLine();
                    IP = con.NextSection;
                }
                //  Now get the flame shapes, if displayed:
                double Y1 = 0, X1 = 0;
                // Flame shapes are written only when the plot options show the flare.
                if (opts.FlareDisplay)
                {
                    // The flame layer is opened once, at the first active tip, even if no tip has
                    // a known flame shape.
                    bool StartNewLayer = false;
                    foreach (fswTip tp in GetCase().Tips)
                    {
                        // This filter uses IsActive, unlike the IsActiveForCalc filter in the CSV
                        // and XML exports.
                        if (tp.IsActive)
                        {
                            if (!StartNewLayer)
                            {
                                string desc2 = "Flame_shapes";
                                Str.WriteLine("-Layer");
                                Str.WriteLine("New");
                                Str.WriteLine(desc2);
                                Str.WriteLine("Make");
                                Str.WriteLine(desc2);
                                Str.WriteLine("Color");
                                Str.WriteLine("40");
                                Str.WriteLine();
                                Str.WriteLine();
                                StartNewLayer = true;
                            }
                            // Points use the same projection as the other exports, horizontal
                            // value first.
                            if (!tp.FlameShape[0].Y.IsUnknown)
                            {
                                Str.WriteLine("pline");
                                for (int i = 0; i < tp.FlameShape.Count(); i++)
                                {
                                    switch (_orientation)
                                    {
                                        case globals.fswGridOrientation.goXY:
                                        case globals.fswGridOrientation.goWR:
                                            Y1 = tp.FlameShape[i].Y.InterfaceValue;
                                            X1 = tp.FlameShape[i].X.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goXZ:
                                            Y1 = tp.FlameShape[i].X.InterfaceValue;
                                            X1 = tp.FlameShape[i].Z.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goYZ:
                                            Y1 = tp.FlameShape[i].Y.InterfaceValue;
                                            X1 = tp.FlameShape[i].Z.InterfaceValue;
                                            break;
                                        case globals.fswGridOrientation.goDZ:
                                            double t = DownwindDistance(tp.FlameShape[i].AsFSEVector);
                                            Y1 = dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Length, t);
                                            X1 = tp.FlameShape[i].Z.InterfaceValue;
                                            break;
                                    }
                                    Str.WriteLine("{0:G},{1:G}", Y1, X1);
                                }
                                Str.WriteLine();
                            }
                        }
                    }
                }
                // The closing command ends the script.
                Str.WriteLine("_stopscript");
                Str.Close();
                return true;
            }
            catch (Exception Any)
            {
                new Flaresim.ErrorHandling.fsexFlaresimException("Exception", Any);
                return false;
            }
        }

        /// <summary>
        /// Asks the overlay image for its picture within the given extents. The inputs are copied
        /// into locals and written back only after the image call returns, so on failure or
        /// exception the caller's values stay as passed. It fails without an image or while the
        /// overlay axes are not ready.
        /// </summary>
        public bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, MemoryStream Buffer)
        {
            try
            {
                double x0 = Xmin;
                double x1 = Xmax;
                double y0 = Ymin;
                double y1 = Ymax;
                if (_olayImage == null) return false;
                if (!_olayFileAxis1.IsReady || !_olayFileAxis2.IsReady) return false;
                // The image may adjust all four extents; they go back to the caller together with
                // the result.
                bool ok = _olayImage.GetOverlayPicture(ref x0, ref x1, ref y0, ref y1, Buffer);
                Xmin = x0;
                Xmax = x1;
                Ymin = y0;
                Ymax = y1;
                return ok;
            }
            catch (Exception Any)
            {
                new Flaresim.ErrorHandling.fsexFlaresimException("RGrid:GetOverlayPictureException", Any);
                return false;
            }
        }

        /// <summary>
        /// Runs the overlay positioning wizard. SetImageData first pushes the grid's reference
        /// choice into the image, ViewData shows the wizard, and GetImageData copies the outcome
        /// back. Without an image nothing happens.
        /// </summary>
        public void ViewOverlayWizard()
        {
            if (_olayImage != null)
            {
                SetImageData();
                _olayImage.ViewData();
                GetImageData();
            }
        }
        /// <summary>
        /// Refreshes the image's reference choices. When the image refers to a different location
        /// than the grid, the grid's choice is applied and the image's placement is cleared, since
        /// a position measured from the old reference would be wrong.
        /// </summary>
        private void SetImageData()
        {
            _olayImage.ReferenceLocationString.SetObjectChoices();
            if (_olayImage.ReferenceLocationString.Value != _olayReferenceLocationString.Value)
            {
                _olayImage.ReferenceLocationString.ValidateString(_olayReferenceLocationString.Value, false);
                _olayImage.ClearLocation();
            }
        }

        /// <summary>
        /// Only an OK result changes the grid. Overlay minima become 0, maxima take the image's
        /// axis sizes, and the reference and offsets follow the wizard. Results are then cleared,
        /// because the overlay counts as an input change.
        /// </summary>
        private void GetImageData()
        {
            if (_olayImage.WizardResult == DialogResult.OK)
            {
                _olayFileAxis1.MinValue.DefaultedValue = 0;
                _olayFileAxis1.MaxValue.CopyValueAndStatus(_olayImage.Axis1);
                _olayFileAxis2.MinValue.DefaultedValue = 0;
                _olayFileAxis2.MaxValue.CopyValueAndStatus(_olayImage.Axis2);
                _olayReferenceLocationString.ValidateString(_olayImage.ReferenceLocationString.Value, false);
                _olayFileOffset1.CopyValueAndStatus(_olayImage.Location1);
                _olayFileOffset2.CopyValueAndStatus(_olayImage.Location2);

                // ClearResults(true) also invalidates the owner's results.
                ClearResults(true);
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }


        /// <summary>
        /// Builds a new receptor point carrying the grid's point properties, places it on the grid
        /// plane, and defines _gridPoint and the plane normal _gridVector for the current
        /// orientation. Always returns true. The point's own PreCalculate runs last, after its
        /// location is set.
        /// </summary>
        public bool PreCalculate()
        {
            //  Create Information Point:
            _rPoint = new fswRPoint(GetCase(), false);
            // The orientation is passed as text; ValidateString with false sets it without the
            // user-entry checks.
            _rPoint.OrientationString.ValidateString(PointOrientationString.Value, false);
            _rPoint.Emissivity.Value = _pointEmissivity.Value;
            _rPoint.Absorbtivity.Value = _pointAbsorbtivity.Value;
            _rPoint.AreaRatio.Value = _pointAreaRatio.Value;
            // Wind Rose uses the Northing-Easting plane, so both get a horizontal plane at the
            // offset elevation.
            if ((_orientation == globals.fswGridOrientation.goXY) ||
                (_orientation == globals.fswGridOrientation.goWR))
            {
                _rPoint.Location.AbsX.Value = 0;
                _rPoint.Location.AbsY.Value = 0;
                _rPoint.Location.AbsZ.Value = _offset.Value;
                // The plane passes through (0, 0, offset) with the Z axis as normal. The other
                // cases follow the same pattern with the Y axis or X axis as normal.
                _gridPoint = new Flaresim.Engineering.fseVector(0, 0, _offset.Value);
                _gridVector = Flaresim.Engineering.fseVector.Zaxis;
            }
            if (_orientation == globals.fswGridOrientation.goXZ)
            {
                _rPoint.Location.AbsX.Value = 0;
                _rPoint.Location.AbsY.Value = _offset.Value;
                _rPoint.Location.AbsZ.Value = 0;
                _gridPoint = new Flaresim.Engineering.fseVector(0, _offset.Value, 0);
                _gridVector = Flaresim.Engineering.fseVector.Yaxis;
            }
            if (_orientation == globals.fswGridOrientation.goYZ)
            {
                _rPoint.Location.AbsX.Value = _offset.Value;
                _rPoint.Location.AbsY.Value = 0;
                _rPoint.Location.AbsZ.Value = 0;
                _gridPoint = new Flaresim.Engineering.fseVector(_offset.Value, 0, 0);
                _gridVector = Flaresim.Engineering.fseVector.Xaxis;
            }
            // The downwind plane is vertical, shifted sideways from the origin by the offset.
            if (_orientation == globals.fswGridOrientation.goDZ)
            {
                _dwWindAngle = GetCase().CalcOptions.ActiveEnvironment.WindDirection.Value;
                // Example: wind angle 0 gives theta = pi, so a downwind coordinate of 50 maps to
                // north -50 and east 0 before the crosswind shift.
                _dwTheta = _dwWindAngle + System.Math.PI ;
                // With wind angle 0 and offset 10 the shift is north 0, east 10, so the plane
                // contains points with east = 10.
                _dwNorthOffset = -1.0 * _offset.Value * System.Math.Sin(_dwWindAngle);
                _dwEastOffset = _offset.Value * System.Math.Cos(_dwWindAngle);

                _rPoint.Location.AbsX.Value = _dwNorthOffset;
                _rPoint.Location.AbsY.Value = _dwEastOffset;
                _rPoint.Location.AbsZ.Value = 0;
                _gridPoint = new Flaresim.Engineering.fseVector(_dwNorthOffset, _dwEastOffset, 0);
                // The normal (-sin w, cos w, 0) is perpendicular to the downwind direction. For w
                // = 0 it is (0, 1, 0), the east axis, which matches the east = 10 plane above.
                _gridVector = new Flaresim.Engineering.fseVector(-1.0 * System.Math.Sin(_dwWindAngle), System.Math.Cos(_dwWindAngle), 0);
                _gridVector.Normalize();
            }
            _rPoint.PreCalculate();
            return true;
        }

        /// <summary>
        /// Fills all four result arrays by moving the receptor point to every node and reading its
        /// values; PreCalculate must have run. One progress step is reported per axis-1 row. It
        /// then optionally searches for the maximum radiation. Any error other than a thread abort
        /// is logged as a failed calculation instead of propagating.
        /// </summary>
        public void Calculate(Flaresim.Engineering.Shield3DCollection Sh3DColl)
        {
            try
            {
                int s1 = _axis1.NumPoints.Value;
                int s2 = _axis2.NumPoints.Value;
                double a1 = _axis1.MinValue.Value;
                // Spacing example: min -100, max 100 and 21 points give dx1 = 10, so i = 0 is at
                // -100 and i = 20 at 100.
                double dx1 = (_axis1.MaxValue.Value - a1) / (s1 - 1);
                double a2 = _axis2.MinValue.Value;
                double dx2 = (_axis2.MaxValue.Value - a2) / (s2 - 1);
                double offset = _offset.Value;
                // The arrays are resized to the current lattice; SetupConcentrationTable also
                // fixes the concentration unit.
                _radResults.ReDim(s1, s2);
                _noiseResults.ReDim(s1, s2);
                _tempResults.ReDim(s1, s2);
                SetupConcentrationTable(s1, s2);

                fswCase Flt = GetCase();
                // Concentration is calculated only when the case option is on. With active tips it
                // then stays on if any tip reports JetDispOk and turns off if none does; with no
                // active tips it keeps the case option.
                bool needJetDisp = Flt.CalcOptions.JetDispersion.Value;
                int concIdx = 0;

                if (needJetDisp)
                {
                    var usedTips = from fswTip t in GetCase().Tips where t.IsActiveForCalc select t;
                    foreach (fswTip tp in usedTips)
                    {
                        if (tp.JetDispOk)
                        {
                            needJetDisp = true;
                            concIdx = 1;
                        }
                        else
                        {
                            needJetDisp = false;
                        }
                    }
                    // Example: tip A with JetDispOk then tip B without leaves needJetDisp false
                    // after the loop, but concIdx is 1, so this block turns it back on.
                    if (concIdx != 0)
                    {
                        // This supercedes anything set above
                        needJetDisp = true;
                        concIdx = 0;
                    }
                }

                //  Find Out if we can solve Concentration in LEL Base:
                bool doComputeConcInLEL = false;
                // The LEL basis is used only when concentration is calculated and InLELConc is
                // true; otherwise raw concentration is stored.
                if (needJetDisp)
                {
                    // Only doing LEL calcs if mode is set
                    if (this.InLELConc())
                    {
                        doComputeConcInLEL = true;
                    }
                    else
                    {
                        // CanSolveConcInLEL(true) posts a warning only when the LEL mode is
                        // selected but cannot be solved.
                        doComputeConcInLEL = false;
                        //  generate warning message ... about no confined gases/vapour mixtures
                        this.CanSolveConcInLEL(true);
                    }
                }


                for (int i = 0; i < s1; i++)
                {
                    double x1 = a1 + dx1 * i;
                    for (int j = 0; j < s2; j++)
                    {
                        double x2 = a2 + dx2 * j;
                        // UpdateLocation takes north, east and elevation in the same order
                        // PreCalculate writes AbsX, AbsY and AbsZ. Axis 1 is northing here and
                        // axis 2 easting.
                        if ((_orientation == globals.fswGridOrientation.goXY) || (_orientation == globals.fswGridOrientation.goWR))
                        {
                            _rPoint.UpdateLocation(x1, x2, offset);
                        }
                        else if (_orientation == globals.fswGridOrientation.goXZ)
                        {
                            _rPoint.UpdateLocation(x2, offset, x1);
                        }
                        else if (_orientation == globals.fswGridOrientation.goYZ)
                        {
                            _rPoint.UpdateLocation(offset, x2, x1);
                        }
                        else
                        {
                            // The downwind coordinate x2 is rotated by theta and shifted by the
                            // crosswind offset; axis 1 is always elevation.
                            double x3 = x2 * System.Math.Cos(_dwTheta) + _dwNorthOffset;
                            double x4 = x2 * System.Math.Sin(_dwTheta) + _dwEastOffset;
                            _rPoint.UpdateLocation(x3, x4, x1);
                        }
                        // The receptor point computes all its values at the node; the code below
                        // copies those it needs.
                        _rPoint.Calculate(Sh3DColl);
                        _radResults[i, j] = _rPoint.Radiation.Value;
                        // The noise basis picks which value is stored; any value other than
                        // "Noise" or "NoiseA" stores the average noise.
                        if (_noiseBasis.Value == "Noise")
                        {
                            _noiseResults[i, j] = _rPoint.Noise.Value;
                        }
                        else if (_noiseBasis.Value == "NoiseA")
                        {
                            _noiseResults[i, j] = _rPoint.NoiseA.Value;
                        }
                        else  // if (_noiseBasis.Value == "Average Noise")
                        {
                            _noiseResults[i, j] = _rPoint.AverageNoise.Value;
                        }
                        _tempResults[i, j] = _rPoint.Temperature.Value;
                        // Without concentration the cells keep whatever SetupConcentrationTable
                        // left in them.
                        if (needJetDisp)
                        {
                            _rPoint.CalculateConcentration();
                            if (doComputeConcInLEL)
                            {
                                // The LEL basis stores the approach-to-LEL value, in percent as
                                // the table was set up.
                                _concResults[i, j] = _rPoint.CalculateApproachToLEL(false);
                            }
                            else
                            {
                                _concResults[i, j] = _rPoint.Concentration.Value;
                            }

                        }
                    }

                    // Progress is reported once per axis-1 row, not per node.
                    Flt.AddProgress(0);

                }

                //  Work out Maximum Radiation, if required
                if (_findMaxRadiation.Value && (!CalcMaxRadiation(Sh3DColl)))
                {
                    // CalcMaxRadiation moves the receptor point again, so after this the point no
                    // longer sits on the last node.
                    Flt.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Grid {0} : Search for maximum radiation failed", Name)));
                }

                // An info message is logged after every run that reaches this point, even when the
                // maximum search failed.
                Flt.AddErrorMessage(new fswError(fswErrorEnum.eInfo, string.Format("Grid {0} : Calculated", Name)));

            }
            catch (System.Threading.ThreadAbortException TAX)
            {
                // Thread aborts pass through so that a cancelled calculation is not reported as a
                // failure.
                throw TAX;
            }
            catch (Exception)
            {
                // All other failures are logged and absorbed; arrays may be partly filled.
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Grid {0} : Calculation failed", Name)));
            }
        }
        /// <summary>
        /// Wind rose pass: when called repeatedly, each cell keeps the largest value seen across
        /// the calls. Initialise must be true on the first call so the tables are sized and seeded
        /// with Defines.UNKNOWN, which any real value exceeds. Concentration here is always raw
        /// concentration, never the LEL basis.
        /// </summary>
        public void CalculateWR(Flaresim.Engineering.Shield3DCollection Sh3DColl, bool Initialise)
        {
            try
            {
                // Same lattice and spacing as Calculate, so every call visits the same nodes.
                int s1 = _axis1.NumPoints.Value;
                int s2 = _axis2.NumPoints.Value;
                double a1 = _axis1.MinValue.Value;
                double dx1 = (_axis1.MaxValue.Value - a1) / (s1 - 1);
                double a2 = _axis2.MinValue.Value;
                double dx2 = (_axis2.MaxValue.Value - a2) / (s2 - 1);
                double offset = _offset.Value;
                // Arrays are resized only on the first call; later calls keep and compare against
                // the stored values.
                if (Initialise)
                {
                    _radResults.ReDim(s1, s2);
                    _noiseResults.ReDim(s1, s2);
                    _tempResults.ReDim(s1, s2);
                    SetupConcentrationTable(s1, s2);

                }
                
                fswCase Flt = GetCase();
                bool needJetDisp = Flt.CalcOptions.JetDispersion.Value;
                int concIdx = 0;
                        // Same concentration decision as in Calculate, but without the LEL basis.
                        if (needJetDisp)
                        {
                            concIdx = 0;
                            var usedTips = from fswTip t in Flt.Tips where t.IsActiveForCalc select t;
                            foreach (fswTip tp in usedTips)
                            {
                                if (tp.JetDispOk)
                                {
                                    needJetDisp = true;
                                    concIdx = 1;
                                }
                                else
                                {
                                    needJetDisp = false;
                                }
                            }
                            if (concIdx != 0)
                            {
                                // This supercedes anything set above
                                needJetDisp = true;
                                concIdx = 0;
                            }

                        }
                
                // Node placement is the same as in Calculate for every orientation.
                for (int i = 0; i < s1; i++)
                {
                    double x1 = a1 + dx1 * i;
                    for (int j = 0; j < s2; j++)
                    {
                        double x2 = a2 + dx2 * j;
                        if ((_orientation == globals.fswGridOrientation.goXY) || (_orientation == globals.fswGridOrientation.goWR))
                        {
                            _rPoint.UpdateLocation(x1, x2, offset);
                        }
                        else if (_orientation == globals.fswGridOrientation.goXZ)
                        {
                            _rPoint.UpdateLocation(x2, offset, x1);
                        }
                        else if (_orientation == globals.fswGridOrientation.goYZ)
                        {
                            _rPoint.UpdateLocation(offset, x2, x1);
                        }
                        else
                        {
                            double x3 = x2 * System.Math.Cos(_dwTheta) + _dwNorthOffset;
                            double x4 = x2 * System.Math.Sin(_dwTheta) + _dwEastOffset;
                            _rPoint.UpdateLocation(x3, x4, x1);
                        }
                        // Initialise:
                        if (Initialise)
                        {
                            // Each cell is seeded just before its first evaluation, so the
                            // comparison below always takes the first real value.
                            _radResults[i, j] = Constants.Defines.UNKNOWN;
                            _noiseResults[i, j] = Constants.Defines.UNKNOWN;
                            _tempResults[i, j] = Constants.Defines.UNKNOWN;
                            _concResults[i, j] = Constants.Defines.UNKNOWN;
                        }
                        _rPoint.Calculate(Sh3DColl);
                        // Each call keeps the larger of the stored and new values, so calls giving
                        // 3.2, 4.1 and 2.0 at one node leave 4.1.
                        _radResults[i, j] = (_rPoint.Radiation.Value > _radResults[i, j]) ? _rPoint.Radiation.Value : _radResults[i,j];
                        if (_noiseBasis.Value == "Noise")
                        {
                            _noiseResults[i, j] = (_rPoint.Noise.Value > _noiseResults[i, j]) ? _rPoint.Noise.Value : _noiseResults[i, j];
                        }
                        else if (_noiseBasis.Value == "NoiseA")
                        {
                            _noiseResults[i, j] = (_rPoint.NoiseA.Value > _noiseResults[i, j]) ? _rPoint.NoiseA.Value : _noiseResults[i, j];
                        }
                        else
                        {
                            _noiseResults[i, j] = (_rPoint.AverageNoise.Value > _noiseResults[i, j]) ? _rPoint.AverageNoise.Value : _noiseResults[i, j];
                        }

                        // The same running maximum applies to temperature and, when calculated, to
                        // concentration.
                        _tempResults[i, j] = (_rPoint.Temperature.Value > _tempResults[i, j]) ? _rPoint.Temperature.Value : _tempResults[i,j];  
                        if (needJetDisp)
                        {
                            _rPoint.CalculateConcentration();
                            _concResults[i, j] = (_rPoint.Concentration.Value > _concResults[i, j]) ? _rPoint.Concentration.Value : _concResults[i,j];
                        }
                    }

                    // One progress step per axis-1 row, as in Calculate.
                    Flt.AddProgress(0);

                }
            }
            catch (System.Threading.ThreadAbortException TAX)
            {
                throw TAX;
            }
            catch (Exception)
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Grid {0} : Calculation failed", Name)));
            }


        }
        /// <summary>
        /// Finds where the segment from p1 to p2 crosses the grid plane, with _gridVector as a unit
        /// normal. t1 is the cosine between the segment and the normal, t2 the distance from p1 to
        /// the plane along the normal, and t = t2 / t1 the distance along the segment to the
        /// crossing.
        /// </summary>
        public Flaresim.Engineering.fseVector FindInterceptPoint(Flaresim.Engineering.fseVector p1, Flaresim.Engineering.fseVector p2)
        {
            Flaresim.Engineering.fseVector p3 = (p2 - p1);
            // The segment length d is kept before normalising, so that the crossing can be limited
            // to the segment.
            double d = p3.Magnitude();
            p3.Normalize();
            double t1 = Flaresim.Engineering.fseVector.DotProduct(p3, _gridVector);
            double t2 = Flaresim.Engineering.fseVector.DotProduct((_gridPoint - p1), _gridVector);
            // Both zero means the segment lies in the plane, so there is no single crossing and
            // Unknown is returned.
            if ((generics.IsZero(t1)) && (generics.IsZero(t2))) return Flaresim.Engineering.fseVector.Unknown;   // General problem
            // A zero t1 alone means the segment is parallel to the plane and never crosses it.
            if (generics.IsZero(t1)) return null;                                                               // No intercept - perpendicular
            double t = t2 / t1;
            // Example: plane at elevation 10, p1 (0,0,0), p2 (0,0,20). Then d = 20, t1 = 1, t2 =
            // 10 and t = 10, giving (0,0,10). A crossing exactly at p1 (t = 0) returns null.
            if ((t > 0) && (t <= d))                                                                            // Tails along line
            {
                return t * p3 + p1;
            }
            return null;
        }

        /// <summary>
        /// Signed distance of P along the downwind axis of the Elevation-Downwind plane; it needs
        /// the geometry from PreCalculate. The point is projected onto the plane and taken relative
        /// to _gridPoint. The sign is negative when that offset points within 0.1 rad of the wind
        /// angle and positive otherwise. Elevation is not included and is exported separately.
        /// </summary>
        public double DownwindDistance(Flaresim.Engineering.fseVector P)
        {
            Flaresim.Engineering.fseVector Pdash = Flaresim.Engineering.fseVector.ProjectPoint(P, _gridPoint, _gridVector);
            Pdash = Pdash - _gridPoint;
            // Only the north-east part of the offset matters; the angle is measured in that plane.
            double theta = System.Math.Atan2(Pdash.Y, Pdash.X);
            // Atan2 returns -pi..pi; shifting negative angles gives 0..2pi, the range the wind
            // angle is compared in.
            theta = (theta < 0) ? theta + 2 * System.Math.PI : theta;
            // Example with wind 0 and plane at east 10: P at north -50 gives angle pi and +50,
            // matching Calculate, where x2 = 50 maps to north -50. P at north +30 gives angle 0
            // and -30.
            double factor = (System.Math.Abs(theta - _dwWindAngle) > 0.1) ? 1.0 : -1.0;
            // The magnitude is the north-east length of the offset.
            return factor * System.Math.Abs(Flaresim.Engineering.fseVector.Hypot(Pdash.X, Pdash.Y));
        }

        /// <summary>
        /// Refines the peak of radiation over the grid plane. A coarse N x N scan finds the best
        /// cell. A three-point search then walks toward the maximum until V1 and V2 are closer than
        /// 0.005 on both axes. Returns false and writes Defines.UNKNOWN to the results if 500
        /// iterations pass without converging.
        /// </summary>
        public bool CalcMaxRadiation(Flaresim.Engineering.Shield3DCollection Sh3DColl)
        {
            // Each vector holds radiation in [0], the axis-1 coordinate in [1] and the axis-2
            // coordinate in [2]; SwapPnt exchanges all three together.
            double[] V1 = new double[3];        // Vector 1 - Max   Rad + position (SEARCH)
            double[] V2 = new double[3];        // Vector 2 - Basis Rad + position (SEARCH) - 2nd largest in search. Used to reset 
            double[] V3 = new double[3];        // Vector 3 - test radiation (SEARCH)
            double[] V4 = new double[3];        // Vector 4 - midpoint between V1 and V3
            double[] V5 = new double[3];        // Vector 5 - midpoint between V1 and V2
            double[] V6 = new double[3];        // Vector 6 - midpoint between V3 and V5
            double[] V7 = new double[3];        // Vector 7 - 2xV5 - V3
            double[] V8 = new double[3];        // Vector 8 - additional trial point

            // Counts refinement passes; the loop stops at 500 whether or not it has converged.
            int cc;                             // Counter used in search loop to stop
            // Indices of the best coarse cell, set by the scan below.
            int im = -1, jm = -1;                   // Position index of largest radiation

            try
            {
                // Coarse scan size from MaxRadiationGrid, s by s points across the full grid,
                // independent of the main point counts.
                int s = _maxRadiationGrid.Value;
                double dx1, dx2;
                // Generate a NxN grid across the main grid
                int m1, m2, m3, m4;
                quantity rad = fswFlaresim.UnitMgr.Radiation;
                // Scratch array for the coarse scan; it is not kept after the method returns.
                dnumResultArray temp = new dnumResultArray(this, rad, s, s);
                // Example: s = 11 over 0..100 gives a spacing of 10, so the scan runs through 0,
                // 10, ..., 100.
                dx1 = (_axis1.MaxValue.Value - _axis1.MinValue.Value) / (s - 1);
                dx2 = (_axis2.MaxValue.Value - _axis2.MinValue.Value) / (s - 1);
                for (int i = 0; i < s; i++)
                {
                    double x1 = _axis1.MinValue.Value + i * dx1;
                    for (int j = 0; j < s; j++)
                    {
                        double x2 = _axis2.MinValue.Value + j * dx2;
                        // Only radiation is calculated at each position, through CalcRadiationAt.
                        temp[i, j] = CalcRadiationAt(Sh3DColl, x1, x2);
                    }
                }
                //
                //  Find Index with maximum:
                V1[0] = Constants.Defines.UNKNOWN;
                // The comparison is strict, so with equal values the first cell found, lowest i
                // then lowest j, wins.
                for (int i = 0; i < s; i++)
                {
                    for (int j = 0; j < s; j++)
                    {
                        if (temp[i, j] > V1[0])
                        {
                            im = i;
                            jm = j;                    //  Position of max.
                            V1[0] = temp[i, j];        //  Maximum Radiation Results (roughly)
                        }
                    }
                }
                // The coarse peak is turned from indices into coordinates.
                V1[1] = _axis1.MinValue.Value + im * dx1;
                V1[2] = _axis2.MinValue.Value + jm * dx2;
                //  Try finding a second maximum in neighbouring cells:
                m1 = im - 1;
                // The neighbourhood is clamped at the edges; for im = 0 the rows searched are 0
                // and 1 only.
                m2 = im + 1;
                if (m1 < 0) m1 = 0;
                if (m2 > (s - 1)) m2 = s - 1;
                m3 = jm - 1;
                m4 = jm + 1;
                if (m3 < 0) m3 = 0;
                if (m4 > (s - 1)) m4 = s - 1;
                V2[0] = Constants.Defines.UNKNOWN;
                // Searches the up to eight neighbours of the best cell, never the cell itself, for
                // the second point V2.
                for (int i = m1; i <= m2; i++)
                {
                    for (int j = m3; j <= m4; j++)
                    {
                        if ((i != im) || (j != jm))
                        {
                            if (temp[i, j] > V2[0])
                            {
                                V2[0] = temp[i, j];
                                V2[1] = _axis1.MinValue.Value + i * dx1;
                                V2[2] = _axis2.MinValue.Value + j * dx2;
                            }
                        }
                    }
                }
                //  Get V3 value - a third value offset in x or y-coords from #1
                if ((V1[1] != V2[1]) && (V1[2] != V2[2]))
                {
                    // When V2 is diagonal to V1, V3 takes V2's axis-1 value and V1's axis-2 value,
                    // another corner of the same cell, so the three points form a triangle.
                    V3[1] = V2[1];
                    V3[2] = V1[2];
                }
                else
                {
                    // When V2 differs only along axis 1, V3 steps one cell back along axis 2;
                    // otherwise it steps one cell back along axis 1.
                    if (V1[1] != V2[1])
                    {
                        V3[1] = V1[1];
                        V3[2] = V1[2] - dx2;
                    }
                    else
                    {
                        V3[1] = V1[1] - dx1;
                        V3[2] = V1[2];
                    }
                }
                // V3 may lie outside the grid when V1 sits on the minimum edge; radiation is still
                // calculated there.
                V3[0] = CalcRadiationAt(Sh3DColl, V3[1], V3[2]);
                // After this V2 is at least V3, which the loop relies on.
                if (V3[0] > V2[0])  //  If Maximum is here, then swap out...
                {
                    SwapPnt(V2, V3);
                }
                //
                //  Generic Maximum Searcher:
                //
                cc = 0;
                // Each pass reflects the lowest point V3 through the midpoint of the two best, V1
                // and V2, then expands, replaces or shrinks the triangle depending on the new
                // value. The three points are sorted again at the end of each pass.
                do
                {
                    cc++;
                    // Initialise values
                    V5[1] = (V1[1] + V2[1]) / 2;
                    V5[2] = (V1[2] + V2[2]) / 2;
                    // Example: V1 (0,0), V2 (10,0), V3 (0,-10) give V5 (5,0) and V7 (10,10), the
                    // mirror of V3 across the V1-V2 edge.
                    V7[1] = 2 * V5[1] - V3[1];
                    V7[2] = 2 * V5[2] - V3[2];
                    V7[0] = CalcRadiationAt(Sh3DColl, V7[1], V7[2]);  // 7 = 2xV5-V3
                    // The reflected point beats the second-best point.
                    if (V7[0] > V2[0])
                    {
                        if (V1[0] > V2[0])     //  New position outside "trough"
                        {
                            SwapPnt(V7, V3);    // V3 = new
                            SwapPnt(V3, V2);    // V2 = new, V3 = old V2
                        }
                        else                    // New position is between V1 and V2, redefine domain
                        {
                            // V8 = V7 + (V7 - V5), one more step in the same direction; in the
                            // example above V8 is (15,20).
                            V8[1] = 2 * V7[1] - V5[1];              // New reflection about origin, outside the search region
                            V8[2] = 2 * V7[2] - V5[2];
                            V8[0] = CalcRadiationAt(Sh3DColl, V8[1], V8[2]);
                            // The farther point V8 or the nearer V7, whichever is better, becomes
                            // V1, and the old points shift down one place.
                            if (V8[0] > V1[0])
                            {
                                SwapPnt(V2, V3);    // New V2 = Old V3
                                SwapPnt(V1, V2);    // New V1 = old V2
                                SwapPnt(V8, V1);    // New V1 = V8
                            }
                            else
                            {
                                SwapPnt(V2, V3);    // New V2 = old V3
                                SwapPnt(V1, V2);    // New V1 = old V2
                                SwapPnt(V7, V1);    // V1 = V7
                            }
                        }
                    }
                    else    //  New position maximum in trough, reset V2 or V3 with intermediate positions
                    {
                        // The reflection did not beat V2. It still replaces V3 when it beats it.
                        if (V7[0] > V3[0])      // Reset V3
                        {
                            SwapPnt(V7, V3);
                        }
                        // Find a new position for V3:
                        V6[1] = (V3[1] + V5[1]) / 2;
                        // Two candidates are tried between the midpoint V5 and the low side:
                        // halfway to V3 (V6) and halfway to V7 (V8). The better one is kept in V6.
                        V6[2] = (V3[2] + V5[2]) / 2;
                        V6[0] = CalcRadiationAt(Sh3DColl, V6[1], V6[2]);
                        V8[1] = (V7[1] + V5[1]) / 2;
                        V8[2] = (V7[2] + V5[2]) / 2;
                        V8[0] = CalcRadiationAt(Sh3DColl, V8[1], V8[2]);
                        if (V8[0] > V6[0])
                        {
                            SwapPnt(V8, V6);
                        }
                        // A candidate that beats V3 replaces it.
                        if (V6[0] > V3[0])      // New V3 is outside original triangle, swap
                        {
                            SwapPnt(V6, V3);
                        }
                        else   // tighten triangle - reset values
                        {
                            // Otherwise the triangle is shrunk towards V1: V3 moves halfway to V1
                            // and V2 moves to the V1-V2 midpoint, both with fresh radiation
                            // values.
                            V4[1] = (V1[1] + V3[1]) / 2;            // V4 is new V3
                            V4[2] = (V1[2] + V3[2]) / 2;
                            V4[0] = CalcRadiationAt(Sh3DColl, V4[1], V4[2]);
                            SwapPnt(V4, V3);
                            V5[0] = CalcRadiationAt(Sh3DColl, V5[1], V5[2]);    // V5 is new V2
                            SwapPnt(V5, V2);
                        }
                    }
                    // Three compare-and-swap steps sort the points so that V1 >= V2 >= V3 by
                    // radiation before the convergence test.
                    if (V3[0] > V2[0])
                    {
                        SwapPnt(V3, V2);
                    }
                    if (V2[0] > V1[0])
                    {
                        SwapPnt(V2, V1);
                    }
                    if (V3[0] > V2[0])
                    {
                        SwapPnt(V3, V2);
                    }

                } while ((System.Math.Abs(V1[1] - V2[1]) >= 0.005 || System.Math.Abs(V1[2] - V2[2]) >= 0.005) && (cc < 500));
                //
                if (cc < 500)
                {
                    // On convergence the best point's value and coordinates are stored in
                    // calculation units.
                    _maxRadiation.CalculationValue = V1[0];
                    _maxRadiationAxis1.CalculationValue = V1[1];
                    _maxRadiationAxis2.CalculationValue = V1[2];
                    return true;
                }
                else
                {
                    // After 500 passes without convergence the results become unknown and false is
                    // returned, which Calculate reports as a failed search.
                    _maxRadiation.CalculationValue = Constants.Defines.UNKNOWN;
                    _maxRadiationAxis1.CalculationValue = Constants.Defines.UNKNOWN;
                    _maxRadiationAxis2.CalculationValue = Constants.Defines.UNKNOWN;
                    return false;
                }
            }
            catch (System.Threading.ThreadAbortException TAX)
            {
                throw TAX;
            }
            catch (Exception X)
            {
                // Unexpected errors are logged with their message and give false; Calculate then
                // adds its own failure message as well.
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Grid {0} : Unexpected error {1} searching for maximum radiation",Name,X.Message)));
                return false;
            }
        }

        /// <summary>
        /// Radiation at one point of the grid plane, given by its axis-1 and axis-2 coordinates. It
        /// uses the same mapping as the Calculate loops but computes radiation only, and leaves the
        /// receptor point at that position.
        /// </summary>
        private double CalcRadiationAt(Flaresim.Engineering.Shield3DCollection Sh3DColl, double p1, double p2)
        {
            if ((_orientation == globals.fswGridOrientation.goXY) || (_orientation == globals.fswGridOrientation.goWR))
            {
                _rPoint.UpdateLocation(p1, p2, _offset.Value);
            }
            else if (_orientation == globals.fswGridOrientation.goXZ)
            {
                _rPoint.UpdateLocation(p2, _offset.Value, p1);
            }
            else if (_orientation == globals.fswGridOrientation.goYZ)
            {
                _rPoint.UpdateLocation(_offset.Value, p2, p1);
            }
            else
            {
                // The downwind plane uses the theta and offsets stored by PreCalculate.
                double x3 = p2 * System.Math.Cos(_dwTheta) + _dwNorthOffset;
                double x4 = p2 * System.Math.Sin(_dwTheta) + _dwEastOffset;
                _rPoint.UpdateLocation(x3, x4, p1);
            }
            _rPoint.CalculateRadiation(Sh3DColl);
            return _rPoint.Radiation.Value;
        }

        /// <summary>
        /// Swaps value and both coordinates in place. The arrays themselves stay in their
        /// variables, so each name keeps its role after the swap.
        /// </summary>
        private void SwapPnt(double[] a, double[] b)
        {
            double dm;
            dm = a[0];
            a[0] = b[0];
            b[0] = dm;
            dm = a[1];
            a[1] = b[1];
            b[1] = dm;
            dm = a[2];
            a[2] = b[2];
            b[2] = dm;
        }

        #endregion

        #region Case Study Methods

        /// <summary>
        /// Case-study lists built by InitialiseCaseStudy; Sort reorders all three together.
        /// </summary>
        private List<csVarWrapper> _csInputVars = null;        // alphabetical
        private List<csVarWrapper> _csInputRangeVars = null;       // alphabetical
        private List<csVarWrapper> _csResultVars = null;    // alphabetical
        /// <summary>
        /// Static, so the action list is shared by every grid and built by the first one.
        /// </summary>
        private static List<csActionOption> _csActionOptions = null;   // In order of presentation 

        /// <summary>
        /// Starts null, and InitialiseCaseStudy sorts alphabetically without setting it, so the
        /// first Sort call always sorts.
        /// </summary>
        private string _sortOrder = null;           //  ByIndex, ByAlpha

        public List<csVarWrapper> GetInputVars
        {
            get { return _csInputVars; }
        }
        public List<csVarWrapper> GetInputRangeVars
        {
            get { return _csInputRangeVars; }
        }
        public List<csVarWrapper> GetResultVars
        {
            get { return _csResultVars; }
        }
        public List<csActionOption> GetActionOptions
        {
            get { return _csActionOptions; }
        }
        public string SortOrder
        {
            get { return _sortOrder; }
        }
        /// <summary>
        /// Sorts the three lists by their index or alphabetically; any unknown sort type is treated
        /// as by-index. Asking for the current order does nothing.
        /// </summary>
        public void Sort(string SortType)
        {
            if (SortType != _sortOrder)
            {
                if (SortType == "ByIndex")
                {
                    _csInputVars.Sort(new csWrapperCompareIdx());
                    _csInputRangeVars.Sort(new csWrapperCompareIdx());
                    _csResultVars.Sort(new csWrapperCompareIdx());
                    _sortOrder = "ByIndex";
                }
                else if (SortType == "ByAlpha")
                {
                    _csInputVars.Sort(new csWrapperCompare());
                    _csInputRangeVars.Sort(new csWrapperCompare());
                    _csResultVars.Sort(new csWrapperCompare());
                    _sortOrder = "ByAlpha";
                }
                else
                {
                    // Unknown sort types fall back to index order.
                    _csInputVars.Sort(new csWrapperCompareIdx());
                    _csInputRangeVars.Sort(new csWrapperCompareIdx());
                    _csResultVars.Sort(new csWrapperCompareIdx());
                    _sortOrder = "ByIndex";
                }
            }
        }
        /// <summary>
        /// Creates the case-study wrappers, each with a display name, the wrapped value and an
        /// index used for by-index sorting. The lists are then sorted alphabetically, and the range
        /// list takes only the dimension-number inputs.
        /// </summary>
        public void InitialiseCaseStudy()
        {
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            // The number after each name is the position used when sorting by index.
            _csInputVars.Add(new csVarWrapper("Active", _isactive, 4));
            _csInputVars.Add(new csVarWrapper("Max. Radiation Target", _maxRadiationLimit, 1));
            _csInputVars.Add(new csVarWrapper("Find Max. Radiation", _findMaxRadiation, 2));
            _csInputVars.Add(new csVarWrapper("Max. Radiation Points", _maxRadiationGrid, 3));
            _csInputVars.Add(new csVarWrapper("Grid Plane", _orientationString, 4));
            _csInputVars.Add(new csVarWrapper("Grid Offset", _offset, 5));
            _csInputVars.Add(new csVarWrapper("Axis 1 Min", _axis1.MinValue, 6));
            _csInputVars.Add(new csVarWrapper("Axis 1 Max", _axis1.MaxValue, 7));
            _csInputVars.Add(new csVarWrapper("Axis 1 NPts", _axis1.NumPoints, 8));
            _csInputVars.Add(new csVarWrapper("Axis 2 Min", _axis2.MinValue, 9));
            _csInputVars.Add(new csVarWrapper("Axis 2 Max", _axis2.MaxValue, 10));
            _csInputVars.Add(new csVarWrapper("Axis 2 NPts", _axis2.NumPoints, 11));    
            _csInputVars.Add(new csVarWrapper("Point Orientation", _pointOrientationString, 12));
            _csInputVars.Add(new csVarWrapper("Emissivity", _pointEmissivity, 13));
            _csInputVars.Add(new csVarWrapper("Absorbtivity", _pointAbsorbtivity, 14));
            _csInputVars.Add(new csVarWrapper("Area Ratio", _pointAreaRatio, 15));
            _csInputVars.Add(new csVarWrapper("Noise Basis", _noiseBasis, 16));
            _csInputVars.Add(new csVarWrapper("Report Dispersion As", _jetDispersionDisplay, 17));




            // Results exposed to case studies are the maximum radiation value and its two
            // coordinates, plus the display mode.
            _csResultVars.Add(new csVarWrapper("Max. Radiation", _maxRadiation, 1));
            _csResultVars.Add(new csVarWrapper("Max. Radiation Axis 1", _maxRadiationAxis1, 2));
            _csResultVars.Add(new csVarWrapper("Max. Radiation Axis 2", _maxRadiationAxis2, 3));
            // The display mode appears both as an input and as a result.
            _csResultVars.Add(new csVarWrapper("Report Dispersion As", _jetDispersionDisplay, 4));



            // The range list is filled after this sort, so it is alphabetical too.
            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());
            foreach (csVarWrapper W in _csInputVars)
            {
                // Only dimension-number inputs can be varied over a range.
                if (W.VarType == csVarTypeEnum.csvtDNum)
                {
                    _csInputRangeVars.Add(W);
                }
            }
            // Builds the shared action list only once.
            InitialiseActions();
        }
        private static void InitialiseActions()
        {
            // Each option lists its parameters and its file types, separated by "|".
            if (_csActionOptions == null)
            {
                _csActionOptions = new List<csActionOption>();
                _csActionOptions.Add(new csActionOption("Save Plot", "Radiation|Noise|Surface Temp.|Concentration",
                    "jpg|bmp|png|emf|pdf"));
                _csActionOptions.Add(new csActionOption("Save Table", "Radiation|Noise|Surface Temp.|Concentration",
                    "xls|csv|txt"));
                _csActionOptions.Add(new csActionOption("Save Graphic Report", "Radiation|Noise|Surface Temp.|Concentration",
                    "jpg|bmp|png|emf|pdf"));
                _csActionOptions.Add(new csActionOption("Save Isopleth Curve Data", "Radiation|Noise|Surface Temp.|Concentration",
                    "csv|xml|scr"));
            }

        }
        /// <summary>
        /// Runs one case-study action. A root ending in a backslash is used as a folder; anything
        /// else gets "_" appended and becomes a file-name prefix, so "Run1" with file name "Rad"
        /// and option "jpg" gives "Run1_Rad.jpg". Unknown actions do nothing.
        /// </summary>
        public void RunAction(string SaveRoot, csAction TheAction)
        {
            string Path = (SaveRoot.EndsWith("\\")) ? SaveRoot : SaveRoot + "_";
            switch (TheAction.Action)
            {
                case "Save Plot":
                    CSSavePlot(Path, TheAction);
                    break;
                case "Save Table":
                    CSSaveTable(Path, TheAction);
                    break;
                case "Save Graphic Report":
                    CSSaveGReport(Path, TheAction);
                    break;
                case "Save Isopleth Curve Data":
                    CSSaveIsoCurve(Path, TheAction);
                    break;
            }
        }
        /// <summary>
        /// Maps the action parameter to an iso index and exports that plot against the grid axes.
        /// The success flag is not checked, and an unknown parameter writes nothing.
        /// </summary>
        private void CSSavePlot(string SaveRoot, csAction TheAction)
        {
            string FileName = SaveRoot + TheAction.FileName + "." + TheAction.Option;
            switch (TheAction.Parameter)
            {
                case "Radiation":
                    ExportIsoFile(0, true, FileName);
                    break;
                case "Noise":
                    ExportIsoFile(1, true, FileName);
                    break;
                case "Surface Temp.":
                    ExportIsoFile(2, true, FileName);
                    break;
                case "Concentration":
                    ExportIsoFile(3, true, FileName);
                    break;
            }
        }

        private void CSSaveTable(string SaveRoot, csAction TheAction)
        {
            // A fresh table view formats the chosen result array with the axes before SaveGrid
            // writes it in the requested format.
            viewResultTable VRT = new viewResultTable();
            string FileName = SaveRoot + TheAction.FileName + "." + TheAction.Option;

            switch (TheAction.Parameter)
            {
                case "Radiation":
                    VRT.SetDesc("Radiation");
                    VRT.UpdateResults(_axis1, _axis2, _radResults);
                    grids.SaveGrid(FileName, TheAction.Option, VRT.TheTable);
                    break;
                case "Noise":
                    // The noise table is titled by the current noise basis.
                    VRT.SetDesc(this.NoiseBasis.Value);
                    VRT.UpdateResults(_axis1, _axis2, _noiseResults);
                    grids.SaveGrid(FileName, TheAction.Option, VRT.TheTable);
                    break;
                case "Surface Temp.":
                    VRT.SetDesc("Surface Temp.");
                    VRT.UpdateResults(_axis1, _axis2, _tempResults);
                    grids.SaveGrid(FileName, TheAction.Option, VRT.TheTable);
                    break;
                case "Concentration":
                    VRT.SetDesc("Concentration");
                    VRT.UpdateResults(_axis1, _axis2, _concResults);
                    grids.SaveGrid(FileName, TheAction.Option, VRT.TheTable);
                    break;
            }
        }

        /// <summary>
        /// Writes a graphic report for the chosen iso type using the grid's full layout path.
        /// </summary>
        private void CSSaveGReport(string SaveRoot, csAction TheAction)
        {
            Flaresim.FlaresimImage.graphicReport2 GR = new Flaresim.FlaresimImage.graphicReport2();
            string FileName = SaveRoot + TheAction.FileName + "." + TheAction.Option;

            switch (TheAction.Parameter)
            {
                case "Radiation":
                    GR.SaveIsoplethReport(FileName, this, 0, this.LayoutFileFull);
                    break;
                case "Noise":
                    GR.SaveIsoplethReport(FileName, this, 1, this.LayoutFileFull);
                    break;
                case "Surface Temp.":
                    GR.SaveIsoplethReport(FileName, this, 2, this.LayoutFileFull);
                    break;
                case "Concentration":
                    GR.SaveIsoplethReport(FileName, this, 3, this.LayoutFileFull);
                    break;
            }
        }
        /// <summary>
        /// Picks the iso type from the parameter and the writer from the option: csv, xml or scr.
        /// </summary>
        private void CSSaveIsoCurve(string SaveRoot, csAction TheAction)
        {
            Flaresim.FlaresimImage.graphicReport2 GR = new Flaresim.FlaresimImage.graphicReport2();
            string FileName = SaveRoot + TheAction.FileName + "." + TheAction.Option;
            // An unknown parameter leaves -1, which SetIsoDetails rejects, so the chosen writer
            // returns false without creating a file.
            int IsoType = -1;
            switch (TheAction.Parameter)
            {
                case "Radiation":       IsoType = 0;        break;
                case "Noise":           IsoType = 1;        break;
                case "Surface Temp.":   IsoType = 2;        break;
                case "Concentration":   IsoType = 3;        break;
            }
            switch (TheAction.Option)
            {
                case "csv":     SaveToCSV(FileName, IsoType); break;
                case "xml":     SaveToXml(FileName, IsoType); break;
                case "scr":     SaveToScript(FileName, IsoType); break;

            }
        }
        #endregion

        #region FlaresimImage.IGraphics Methods

        public string Axis1Label
        {
            get { return _axis1.Title; }
        }
        public string Axis2Label
        {
            get { return _axis2.Title; }
        }
        /// <summary>
        /// Places the overlay image in grid coordinates. The reference location is mapped onto the
        /// two grid axes, the image size is the overlay axis ranges, and the image's minimum corner
        /// is the reference coordinate minus the distance from the image minimum to the reference
        /// point. Example: reference at axis 2 = 200, overlay axis-2 minimum 0 and offset 50 give
        /// ImageXMin = 150.
        /// </summary>
        public bool GetImageProperties(ref double ImageXMin, ref double ImageYMin, 
                                       ref double ImageWidth, ref double ImageHeight)
        {
            // Fails before any output is set when either main axis is incomplete or no reference
            // location is resolved.
            if (!_axis1.IsReady || !_axis2.IsReady) return false;
            if (_olayReferenceLocation == null) return false;

            double RefAxis1 = 0;                    //  Axis1 of Reference Location
            double RefAxis2 = 0;                    //  Axis2 of Reference Location
            // Absolute coordinates are refreshed before being read in calculation units.
            _olayReferenceLocation.CalculateAbsCoordinates(false);
            // The same axis mapping as the calculations: for Elevation-Northing, axis 1 is the
            // elevation and axis 2 the northing. The downwind plane uses DownwindDistance for axis
            // 2.
            switch (_orientation)
            {
                case globals.fswGridOrientation.goXY:
                case globals.fswGridOrientation.goWR:
                    RefAxis1 = _olayReferenceLocation.AbsX.CalculationValue;
                    RefAxis2 = _olayReferenceLocation.AbsY.CalculationValue;
                    break;
                case globals.fswGridOrientation.goXZ:
                    RefAxis1 = _olayReferenceLocation.AbsZ.CalculationValue;
                    RefAxis2 = _olayReferenceLocation.AbsX.CalculationValue;
                    break;
                case globals.fswGridOrientation.goYZ:
                    RefAxis1 = _olayReferenceLocation.AbsZ.CalculationValue;
                    RefAxis2 = _olayReferenceLocation.AbsY.CalculationValue;
                    break;
                case globals.fswGridOrientation.goDZ:
                    RefAxis1 = _olayReferenceLocation.AbsZ.CalculationValue;
                    RefAxis2 = DownwindDistance(_olayReferenceLocation.AsFSEVector);
                    break;
            }
            
            // Width follows axis 2 (horizontal) and height axis 1 (vertical).
            ImageWidth = _olayFileAxis2.Range;
            ImageHeight = _olayFileAxis1.Range;
            // Distance from the image's minimum edge to the reference point along each axis.
            double oX1 = _olayFileOffset1.CalculationValue - _olayFileAxis1.MinValue.CalculationValue;
            double oX2 = _olayFileOffset2.CalculationValue - _olayFileAxis2.MinValue.CalculationValue;
            ImageXMin = RefAxis2 - oX2;
            ImageYMin = RefAxis1 - oX1;
            return true;
        }
        /// <summary>
        /// Indices outside 0..3 return null instead of throwing.
        /// </summary>
        public fswGridAxis GetPlotAxis1(int Idx)
        {
            if ((Idx < 0) || (Idx > 3)) return null;
            return _plotAxis1[Idx];
        }
        public fswGridAxis GetPlotAxis2(int Idx)
        {
            if ((Idx < 0) || (Idx > 3)) return null;
            return _plotAxis2[Idx];
        }
        /// <summary>
        /// Titles match the descriptions SetIsoDetails uses: the noise basis for index 1 and the
        /// active concentration mode for index 3.
        /// </summary>
        public string IsoTitle(int IsoIndex)
        {
            switch (IsoIndex)
            {
                case 0:     return "Radiation";
                case 1:     return _noiseBasis.Value; 
                case 2:     return "Temperature";
                case 3:     return ActiveModeLabel();
                default:    return "";
            }
        }
        /// <summary>
        /// Index mapping for options, values and contours is the same as in SetIsoDetails; any
        /// other index returns null.
        /// </summary>
        public fswIsoPlotOptions GetIsoOptions(int IsoIndex)
        {
            switch (IsoIndex)
            {
                case 0:     return _plotOpts[0];
                case 1:     return _plotOpts[1];
                case 2:     return _plotOpts[2];
                case 3:     return _plotOpts[3];
                default:    return null;
            }
        }
        public dnumResultArray GetIsoValues(int IsoIndex)
        {
            switch (IsoIndex)
            {
                case 0:     return _radResults;
                case 1:     return _noiseResults; 
                case 2:     return _tempResults;
                case 3:     return _concResults;
                default:    return null;
            }
        }
        public contour GetIsoContour(int IsoIndex)
        {
            switch (IsoIndex)
            {
                case 0:     return _radContours;
                case 1:     return _noiseContours; 
                case 2:     return _tempContours;
                case 3:     return _concContours;
                default:    return null;
            }
        }
        /// <summary>
        /// Copies one type's plot options to every other grid in the case, not to this one, and
        /// refreshes each of their result views.
        /// </summary>
        public void UpdateAllOptions(fswIsoPlotOptions NewOpts, int IsoIndex)
        {
            foreach (fswRGrid G in GetCase().RGrids)
            {
                // This grid is skipped; the caller already holds the new options.
                if (G != this)
                {
                    G.PlotOptions[IsoIndex].CopyOptDetails(NewOpts);
                    G.UpdateView(null, globals.fswUpdateViewEnum.uvResults);
                }
            }
        }
        /// <summary>
        /// The flame is drawn on every plot except concentration.
        /// </summary>
        public bool GetPlotFlame(int IsoIndex)
        {
            return IsoIndex != 3;
        }
        /// <summary>
        /// The LEL basis counts as solvable only when the LEL mode is selected and the receptor
        /// point does not report an empty active fluid. With no receptor point yet, the
        /// null-conditional call compares null with "", which is false, so the basis counts as
        /// solvable until PreCalculate builds the point. Any other mode returns false.
        /// </summary>
        private bool CanSolveConcInLEL(bool addError)
        {
            if (_jetDispersionDisplay.Value == "Approach to LEL")
            {
                // An empty active fluid name means the point cannot give one fluid for the LEL
                // basis.
                if (_rPoint?.LELActiveFluid() == "")
                {
                    // Cant calculate in LEL, no action required
                    if (addError) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("More than one Active Fluid, results will not be shown in LEL Basis for {0} grid ", Name)));
                    return false;
                }
                return true;
            } else
            {
                //  Not doing LEL basis, so nothing to do
                return false;
            }
        }
        // Note, this might be used outside the calculate and only relies on the Active Fluid in the Case
        public bool InLELConc()
        {
            // True only when the LEL mode is selected and solvable, which is what ActiveModeLabel
            // reports.
            if (ActiveModeLabel() == "Approach to LEL" ) return true;

            return false;
        }
        /// <summary>
        /// Reports the concentration mode actually in effect: the LEL mode is shown as
        /// "Concentration" when it cannot be solved. It feeds plot titles, export descriptions and
        /// the unit choice in SetupConcentrationTable.
        /// </summary>
        public string ActiveModeLabel()
        {
            string d = _jetDispersionDisplay.Value;
            if (d == "Approach to LEL")
            {
                // Called with false, so reading the label never posts a warning.
                if (!CanSolveConcInLEL(false))
                {
                    return "Concentration";
                }
            }
            return d;
        }

        /// <summary>
        /// The iso code equals the iso index.
        /// </summary>
        public int GetIsoCode(int IsoIndex)
        {
            return IsoIndex;
        }
        #endregion
    }
}
