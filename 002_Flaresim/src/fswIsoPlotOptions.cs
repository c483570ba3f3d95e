/*
 * Holds the display settings for an isopleth plot: grid, title, description, axes, flare, shield
 * and receptor-point drawing, legend layout, fill settings, and a fixed set of ten contour levels,
 * each with a colour, width and line style. An instance gets its values from SetDefaults, from the
 * copy constructor or CopyOptDetails, or from one of three XML readers. XmlRead and XmlSave use
 * the same PlotArea, LegendArea and ContourSet layout. XmlReadRGrid2 and XmlReadLayout read
 * contour data from two other element layouts. All three readers end with SortContours, which puts
 * the known contour values in ascending order and moves unknown values to the end. The static
 * helpers convert fonts, colours and line styles between file text and runtime values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Drawing;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    /// <summary>
    /// This class holds the plot options for 2D and 3D isopleth plots
    /// </summary>
    public class fswIsoPlotOptions : fswObj
    {
        #region class variables

        /// <summary>
        /// Shared by all instances and incremented once by each constructor, never decremented. Its
        /// new value becomes the suffix of the key and name, so the third instance created in a run
        /// is keyed "IsoOpt3", and keys stay distinct within a run.
        /// </summary>
        private static int _createCount = 0;
        /// <summary>
        /// Both areas are reference objects returned directly by PlotArea and LegendArea, so
        /// readers and callers change their extents in place. SetDefaults replaces _legendArea with
        /// a new object but only changes the fields of _plotArea. A PlotArea reference held by a
        /// caller stays current; a LegendArea reference does not after SetDefaults.
        /// </summary>
        private areaItem _plotArea;
        private areaItem _legendArea;
        /// <summary>
        /// Always exactly ten slots: every loop in this class runs over indices 0 to 9, and the
        /// readers reject more than ten contours from a file. Because isoContour is a struct, the
        /// slots exist as soon as the array is created.
        /// </summary>
        private isoContour[] _Contours;

        #endregion class variables

        #region constructors

        /// <summary>
        /// Constructor sets the name and key for the descendent and creates sub descendent items
        /// </summary>
        /// <param name="Owner">The owning (ancestor) object for this item</param>
        public fswIsoPlotOptions(fswObj Owner) : base(Owner)
        {
            // Both constructors use the same key scheme, so a copy gets its own key and name
            // instead of the source's.
            _createCount++;
            _key = "IsoOpt" + _createCount.ToString();
            _name = _key;

            // Fresh areas start with every extent at 0 until SetDefaults, a copy or a reader sets
            // them.
            _plotArea = new areaItem();
            _legendArea = new areaItem();
            // The slots exist, but each slot's dimnumber Value is still null. SetDefaults,
            // CopyOptDetails or a reader must fill all ten before SortContours,
            // CheckDuplicateValue or XmlSave read the values.
            _Contours = new isoContour[10];

            // FillTransparency is created with 30 and the range 0 to 100. That 30 is also the
            // value SetDefaults and the readers fall back to. Every other option property keeps
            // its type default (false, 0, null or Color.Empty) until SetDefaults or a copy sets
            // it.
            FillTransparency = new intnumber(this, 30, 0, 100);
        }

        /// <summary>
        /// Constructor that creates a copy of the source object
        /// </summary>
        /// <param name="Owner">The owning (ancestor) object for this item</param>
        /// <param name="Source">The source object to copy from</param>
        public fswIsoPlotOptions(fswObj Owner, fswIsoPlotOptions Source) : base(Owner)
        {
            // Like the first constructor, the copy takes the next key from the shared counter, not
            // the source's key.
            _createCount++;
            _key = "IsoOpt" + _createCount.ToString();
            _name = _key;

            // The extents are copied into new areaItem objects instead of sharing the source's
            // objects. Later edits to one instance's PlotArea or LegendArea do not affect the
            // other.
            _plotArea = new areaItem();
            _plotArea.XMin = Source.PlotArea.XMin;
            _plotArea.XMax = Source.PlotArea.XMax;
            _plotArea.YMin = Source.PlotArea.YMin;
            _plotArea.YMax = Source.PlotArea.YMax;
            _legendArea = new areaItem();
            _legendArea.XMin = Source.LegendArea.XMin;
            _legendArea.XMax = Source.LegendArea.XMax;
            _legendArea.YMin = Source.LegendArea.YMin;
            _legendArea.YMax = Source.LegendArea.YMax;

            // The plain options are copied one by one. Color and int are value types and strings
            // are immutable, so none of these values is shared with the source in a way that lets
            // later edits leak across.
            this.GridDisplay = Source.GridDisplay;
            this.GridLines = Source.GridLines;
            this.GridBackColour = Source.GridBackColour;

            this.TitleDisplay = Source.TitleDisplay;
            this.TitleSpace = Source.TitleSpace;
            this.TitleSpacing = Source.TitleSpacing;
            this.TitleFont = Source.TitleFont;
            this.TitleFontSize = Source.TitleFontSize;
            this.TitleFontStyle = Source.TitleFontStyle;

            this.DescDisplay = Source.DescDisplay;
            this.DescSpace = Source.DescSpace;
            this.DescFont = Source.DescFont;
            this.DescFontSize = Source.DescFontSize;
            this.DescFontStyle = Source.DescFontStyle;

            this.XAxisDisplay = Source.XAxisDisplay;
            this.XAxisSpace = Source.XAxisSpace;
            this.XAxisFont = Source.XAxisFont;
            this.XAxisFontSize = Source.XAxisFontSize;
            this.XAxisFontStyle = Source.XAxisFontStyle;

            this.YAxisDisplay = Source.YAxisDisplay;
            this.YAxisSpace = Source.YAxisSpace;
            this.YAxisFont = Source.YAxisFont;
            this.YAxisFontSize = Source.YAxisFontSize;
            this.YAxisFontStyle = Source.YAxisFontStyle;

            this.ScaleFont = Source.ScaleFont;
            this.ScaleFontSize = Source.ScaleFontSize;

            this.FlareDisplay = Source.FlareDisplay;
            this.FlameThick = Source.FlameThick;
            this.FlameColour = Source.FlameColour;
            this.StackThick = Source.StackThick;
            this.StackColour = Source.StackColour;
            this.TipThick = Source.TipThick;
            this.TipColour = Source.TipColour;

            this.ShieldDisplay = Source.ShieldDisplay;
            this.ShieldThick = Source.ShieldThick;
            this.ShieldColour = Source.ShieldColour;

            this.RPointsDisplay = Source.RPointsDisplay;
            this.RPointsThick = Source.RPointsThick;
            this.RPointsColour = Source.RPointsColour;

            // The constructor always copies LegendCols. CopyOptDetails skips it when
            // CopyAreaValues is false.
            this.LegendCols = Source.LegendCols;
            this.LegendFont = Source.LegendFont;
            this.LegendFontSize = Source.LegendFontSize;

            this.LegDescDisplay = Source.LegDescDisplay;
            this.LegDescFont = Source.LegDescFont;
            this.LegDescFontSize = Source.LegDescFontSize;
            this.LegDescFontStyle = Source.LegDescFontStyle;

            this.LegendThick = Source.LegendThick;
            this.LegendThickToggle = Source.LegendThickToggle;
            this.UseLayoutFile = Source.UseLayoutFile;
            this.ContourInterpolation = Source.ContourInterpolation;

            this.FillContours = Source.FillContours;
            // A new intnumber owned by this instance is built first, and then only the value and
            // status are taken from the source, so the two instances never share one
            // FillTransparency object.
            this.FillTransparency = new intnumber(this, 30, 0, 100);
            this.FillTransparency.CopyValueAndStatus(Source.FillTransparency);

            _Contours = new isoContour[10];
            // Every source slot must already hold a Value, because its quantity, value and bounds
            // are read to build the copy.
            for (int i = 0; i < 10; i++)
            {
                // Each copy is a new dimnumber owned by this instance, with the source's quantity,
                // value and bounds, and with SortContours as its final argument. Colour, width and
                // style are plain values and are copied directly.
                _Contours[i].Value = new dimnumber(this, Source.Contour[i].Value.Quantity, Source.Contour[i].Value.Value, Source.Contour[i].Value.Lower, Source.Contour[i].Value.Upper, SortContours);
                _Contours[i].Colour = Source.Contour[i].Colour;
                _Contours[i].LineWidth = Source.Contour[i].LineWidth;
                _Contours[i].LineStyle = Source.Contour[i].LineStyle;
            }

        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Options for grid display
        /// </summary>
        public bool GridDisplay { get; set; }

        /// <summary>
        /// Saved and read as the Lines attribute of the Grid element. SetDefaults sets it to 3.
        /// </summary>
        public int GridLines { get; set; }

        /// <summary>
        /// The background color for the grid
        /// </summary>
        public Color GridBackColour { get; set; }

        /// <summary>
        /// Options for title display
        /// </summary>
        public bool TitleDisplay { get; set; }

        /// <summary>
        /// Saved as the Space attribute of Title. TitleSpacing, below, is a separate Spacing
        /// attribute.
        /// </summary>
        public int TitleSpace { get; set; }

        /// <summary>
        /// XmlRead reads this and XmlSave writes it, but XmlReadLayout never reads it, so loading a
        /// layout keeps the current value.
        /// </summary>
        public int TitleSpacing { get; set; }

        /// <summary>
        /// Holds a real font name. The readers pass the file text through GetFontName, so a numeric
        /// code such as "1" arrives here as "Courier New".
        /// </summary>
        public string TitleFont { get; set; }

        public int TitleFontSize { get; set; }

        /// <summary>
        /// Normal, bold, italic, underline etc
        /// </summary>
        public string TitleFontStyle { get; set; }

        /// <summary>
        /// Options for description display
        /// </summary>
        public bool DescDisplay { get; set; }

        public int DescSpace { get; set; }

        public string DescFont { get; set; }

        public int DescFontSize { get; set; }
        /// <summary>
        /// Style strings are stored and saved exactly as the file gives them, with no mapping or
        /// checking.
        /// </summary>
        public string DescFontStyle { get; set; }

        /// <summary>
        /// Options for X/Y axis information
        /// </summary>
        public bool XAxisDisplay { get; set; }

        public int XAxisSpace { get; set; }

        public string XAxisFont { get; set; }

        public int XAxisFontSize { get; set; }

        public string XAxisFontStyle { get; set; }

        public bool YAxisDisplay { get; set; }

        public int YAxisSpace { get; set; }

        public string YAxisFont { get; set; }

        public int YAxisFontSize { get; set; }

        public string YAxisFontStyle { get; set; }

        /// <summary>
        /// Scale has no Display flag. Only its font and size are read and saved.
        /// </summary>
        public string ScaleFont { get; set; }

        public int ScaleFontSize { get; set; }

        /// <summary>
        /// Options for drawing the flare, stack and tip in the plot
        /// </summary>
        public bool FlareDisplay { get; set; }

        /// <summary>
        /// Thickness of the main flame
        /// </summary>
        public int FlameThick { get; set; }
        /// <summary>
        /// Colours are saved by Color.Name and read back through GetColour, so a named colour reads
        /// back under the same name.
        /// </summary>
        public Color FlameColour { get; set; }
        public int StackThick { get; set; }
        public Color StackColour { get; set; }
        public int TipThick { get; set; }
        public Color TipColour { get; set; }

        /// <summary>
        /// Options for drawing the shield in the plot
        /// </summary>
        public bool ShieldDisplay { get; set; }
        public int ShieldThick { get; set; }
        public Color ShieldColour { get; set; }

        /// <summary>
        /// Options for drawing the receptor points in the plot
        /// </summary>
        public bool RPointsDisplay { get; set; }
        public int RPointsThick { get; set; }
        public Color RPointsColour { get; set; }

        /// <summary>
        /// Options for the layout of the plot legend
        /// </summary>
        public int LegendCols { get; set; }

        public string LegendFont { get; set; }

        public int LegendFontSize { get; set; }

        /// <summary>
        /// SetDefaults never sets this flag, so it keeps its current value, which is false on a
        /// fresh instance.
        /// </summary>
        public bool LegDescDisplay { get; set; }

        public string LegDescFont { get; set; }

        public int LegDescFontSize { get; set; }

        public string LegDescFontStyle { get; set; }

        /// <summary>
        /// Saved in the LegendThickness element, whose Display attribute holds LegendThickToggle.
        /// XmlReadLayout reads neither value.
        /// </summary>
        public int LegendThick { get; set; }

        public bool LegendThickToggle { get; set; }

        /// <summary>
        /// Only the ContourSet UseLayoutFile attribute changes this on read. When that attribute is
        /// missing the current value is kept, whereas a missing FillContours attribute resets
        /// FillContours to false.
        /// </summary>
        public bool UseLayoutFile { get; set; }

        /// <summary>
        /// The interpolation to apply to the level data
        /// </summary>
        public int ContourInterpolation { get; set; }

        /// <summary>
        /// The contour levels together with the colour, width and style used to draw each of them
        /// </summary>
        public isoContour[] Contour
        {
            // Returns the array itself, not a copy. Because the elements are structs stored in an
            // array, code such as Contour[i].Colour = c changes this instance directly.
            // SetDefaults and CopyOptDetails replace the array, so an array reference fetched
            // before those calls no longer reflects this instance afterwards.
            get { return _Contours; }
        }

        /// <summary>
        /// True to fill the space between the isopleth lines
        /// </summary>
        public bool FillContours { get; set; }

        /// <summary>
        /// The amount of transparency on the fill, 0-100 where 100 is completely transparent
        /// </summary>
        public intnumber FillTransparency { get; set; }

        #endregion properties

        #region class properties

        /// <summary>
        /// Returns the live areaItem. Callers and the readers set its extents through this
        /// reference.
        /// </summary>
        public areaItem PlotArea
        {
            get { return _plotArea; }
        }

        public areaItem LegendArea
        {
            get { return _legendArea; }
        }

        #endregion

        #region structs

        /// <summary>
        /// A value type: copying a slot into a local gives a copy whose field changes never reach
        /// the array. Write through the array element or a ref parameter, as SwapContours does.
        /// Value is a reference, so two copies of one slot share the same dimnumber.
        /// </summary>
        public struct isoContour
        {
            public dimnumber Value { get; set; }
            public Color Colour { get; set; }
            public int LineWidth { get; set; }

            /// <summary>
            /// Integer value where 0 = solid, 1 = dash, 2 = dot, 3 = dash dot, 4 = dash dot dot
            /// </summary>
            public int LineStyle { get; set; }
        }

        /// <summary>
        /// The extents of a rectangular region of the plot
        /// </summary>
        public class areaItem
        {
            /// <summary>
            /// Files hold these as X1, X2, Y1 and Y2. They are stored as given, with no ordering
            /// between minimum and maximum enforced here.
            /// </summary>
            public double XMin { get; set; }
            public double XMax { get; set; }
            public double YMin { get; set; }
            public double YMax { get; set; }

            public areaItem()
            {
            }
        }

        #endregion structs

        #region class functions

        /// <summary>
        /// A generic font type setting can be either an official font name or an integer value of
        /// 0, 1 or 2. The integer value is converted to a string 'Arial', 'Courier New', 'Times New Roman'
        /// </summary>
        /// <param name="Input">The font name or integer value</param>
        /// <returns>A true font name</returns>
        public static string GetFontName(string Input)
        {
            // int.TryParse overwrites iVal, so the starting -1 only matters before the call. A
            // null input fails the parse and is returned as null.
            int iVal = -1;

            if (int.TryParse(Input, out iVal))
            {
                // Integer codes 0 to 2 pick one of three built-in fonts, and any other integer,
                // such as "5" or "-1", falls back to Arial. A real font name that XmlSave wrote,
                // such as "Verdana", is not numeric, so it comes back unchanged.
                switch (iVal)
                {
                    case 0:                    
                        return "Arial";
                    case 1:
                        return "Courier New";
                    case 2:
                        return "Times New Roman";
                    default:
                        return "Arial";
                }
            }
            else
            {
                return Input;
            }
        }

        /// <summary>
        /// Attempt to get a color from the color name. Originally plot options stored colours as
        /// numbers, meaning colours in older liquid layout files might not have colours - in which
        /// case we attempt to match to a windows color
        /// </summary>
        /// <param name="ColourName">The name, blue, red, light blue etc</param>
        /// <returns>The color that matches the name, or Gray if unable to</returns>
        public static Color GetColour(string ColourName)
        {
            // Color.FromName resolves any known colour name. An unknown name gives a colour whose
            // alpha, red, green and blue are all zero, which is what the test below detects.
            // Transparent is known and has non-zero RGB, so it passes straight through.
            Color cOut = Color.FromName(ColourName);

            if (cOut.A == 0 && cOut.R == 0 && cOut.G == 0 && cOut.B == 0)
            {
                // Only names that FromName could not resolve get here. The switch maps a few grey
                // and colour names, and some numeric strings, to named colours: "MidGrey" becomes
                // DarkGray and "Lemon" becomes LemonChiffon. The ten colours it can produce
                // besides the greys match the ten SetDefaults gives the contours, in the same
                // order.
                switch (ColourName)
                {
                    case "MidGrey":
                        cOut = Color.FromName("DarkGray");
                        break;
                    case "DarkGrey":
                        cOut = Color.FromName("Gray");
                        break;
                    case "LightGrey":
                        cOut = Color.FromName("LightGray");
                        break;
                    case "16711680":
                        cOut = Color.FromName("Blue");
                        break;
                    case "16744448":
                    case "PaleBlue":
                        cOut = Color.FromName("LightSkyBlue");
                        break;
                    case "16776960":
                        cOut = Color.FromName("Cyan");
                        break;
                    case "16760832":
                    case "BlueGreen":
                        cOut = Color.FromName("MediumTurquoise");
                        break;
                    case "65280":
                        cOut = Color.FromName("Green");
                        break;
                    case "8454016":
                        cOut = Color.FromName("PaleGreen");
                        break;
                    case "8454143":
                    case "Lemon":
                        cOut = Color.FromName("LemonChiffon");
                        break;
                    case "65535":
                        cOut = Color.FromName("Yellow");
                        break;
                    case "33023":
                        cOut = Color.FromName("Orange");
                        break;
                    case "255":
                        cOut = Color.FromName("Red");
                        break;
                    default:
                        // Any other text becomes Gray, so this method never returns the all-zero
                        // unknown colour and a bad colour name never stops a file from loading.
                        cOut = Color.FromName("Gray");
                        break;
                }
            }

            return cOut;
        }

        /// <summary>
        /// Get the line style from a string, or return an integer value if string
        /// </summary>
        /// <param name="Input">The string or integer value</param>
        /// <returns>The line style </returns>
        public static int GetLineStyleIntFromStr(string Input)
        {
            // The input is lowercased first, so matching ignores case, and the capitalised
            // "DashDot" that XmlSave writes reads back as 3. Both the word and its digit are
            // accepted. Any other text gives 0, which is solid.
            switch (Input.ToLower())
            {
                case "solid":
                case "0":
                    return 0;
                case "dash":
                case "1":
                    return 1;
                case "dot":
                case "2":
                    return 2;
                case "dashdot":
                case "3":
                    return 3;
                case "dashdotdot":
                case "4":
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Get the 'string' representation of the integer line style
        /// </summary>
        /// <param name="Input">The line style as an integer</param>
        /// <returns>The 'string' version of the line style</returns>
        public static string GetLineStyleStringFromInt(int Input)
        {
            // This is the reverse of GetLineStyleIntFromStr for 0 to 4. Any other number is
            // written as "Solid", so an out-of-range style becomes 0 after a save and reload.
            switch (Input)
            {
                case 0:
                    return "Solid";
                case 1:
                    return "Dash";
                case 2:
                    return "Dot";
                case 3:
                    return "DashDot";
                case 4:
                    return "DashDotDot";
                default:
                    return "Solid";
            }
        }

        /// <summary>
        /// Swap the contour values and colour/width/style to allow in-order sorting
        /// </summary>
        /// <param name="One">The first item to swap</param>
        /// <param name="Two">The second item to swap</param>
        public static void SwapContours(ref isoContour One, ref isoContour Two)
        {
            // The number and status are swapped inside the two dimnumber objects, not the objects
            // themselves, so each slot keeps its own dimnumber with its quantity and bounds.
            // Colour, width and style move as plain values. Both parameters are ref, so the struct
            // changes reach the caller's array slots. Example: slots holding 500 Blue and 200 Red
            // end up holding 200 Red and 500 Blue.
            double temp = One.Value.Value;
            globals.StatusEnum tempStatus = One.Value.Status;
            Color tCol = One.Colour;
            int tWidth = One.LineWidth;
            int tStyle = One.LineStyle;

            One.Value.Value = Two.Value.Value;
            One.Value.Status = Two.Value.Status;
            One.Colour = Two.Colour;
            One.LineWidth = Two.LineWidth;
            One.LineStyle = Two.LineStyle;

            Two.Value.Value = temp;
            Two.Value.Status = tempStatus;
            Two.Colour = tCol;
            Two.LineWidth = tWidth;
            Two.LineStyle = tStyle;
        }


        #endregion class functions

        #region class methods

        /// <summary>
        /// Set the default values. Copies the Plot window default values
        /// </summary>
        /// <param name="CType">0 = radiation, 1 = noise, 2 = temperature, 3 = mole fraction, 4 = mass concentration, 6 = trace volume concentration, 7 = percent</param>
        public void SetDefaults(int CType)
        {
            // The plot area spans 1 to 99 on both axes. The legend below spans 103 to 129 in X,
            // past the plot's X maximum, and 25 to 75 in Y.
            _plotArea.XMin = 1;
            _plotArea.XMax = 99;
            _plotArea.YMin = 1;
            _plotArea.YMax = 99;

            // Unlike _plotArea, the legend area is replaced, not updated in place, so a LegendArea
            // reference taken earlier keeps the old extents.
            _legendArea = new areaItem();
            _legendArea.XMin = 103;
            _legendArea.XMax = 129;
            _legendArea.YMin = 25;
            _legendArea.YMax = 75;

            GridDisplay = true;
            GridLines = 3;
            // The named Transparent colour is saved by name and resolves directly in GetColour
            // when read back.
            GridBackColour = Color.FromName("Transparent");

            TitleDisplay = false;
            TitleSpace = 5; // mm
            TitleSpacing = 10; // pixels
            TitleFont = "Arial";
            TitleFontSize = 10;
            TitleFontStyle = "Bold";

            DescDisplay = false;
            DescSpace = 5; // mm
            DescFont = "Arial";
            DescFontSize = 8;
            DescFontStyle = "Normal";

            XAxisDisplay = true;
            XAxisSpace = 5; // mm
            XAxisFont = "Arial";
            XAxisFontSize = 9;
            XAxisFontStyle = "Normal";

            YAxisDisplay = true;
            YAxisSpace = 5; // mm
            YAxisFont = "Arial";
            YAxisFontSize = 9;
            YAxisFontStyle = "Normal";

            ScaleFont = "Arial";
            ScaleFontSize = 8;

            FlareDisplay = true;
            FlameThick = 5; // pixels
            FlameColour = Color.FromName("Orange");
            StackThick = 2;
            StackColour = Color.FromName("Black");
            TipThick = 5;
            TipColour = Color.FromName("Black");

            ShieldDisplay = true;
            ShieldThick = 3;
            ShieldColour = Color.FromName("DarkGray");

            RPointsDisplay = true;
            RPointsThick = 5;
            RPointsColour = Color.FromName("Red");

            LegendCols = 1;
            LegendFont = "Arial";
            LegendFontSize = 8;

            LegDescFont = "Arial";
            LegDescFontSize = 8;

            LegendThickToggle = true;
            LegDescFontStyle = "Normal";

            LegendThick = 10;
            UseLayoutFile = false;
            // 2 is also the value XmlRead uses when the ContourInterpolation attribute is missing.
            ContourInterpolation = 2;

            FillContours = false;
            // Sets the value on the existing intnumber, so its range of 0 to 100 from the
            // constructor stays in place.
            FillTransparency.Value = 30;

            // Contour i always gets strColours[i], so the lowest default level is drawn Blue and
            // the highest Red.
            String[] strColours = new String[10] { "Blue", "LightSkyBlue", "Cyan", "MediumTurquoise", "Green", "PaleGreen", "LemonChiffon", "Yellow", "Orange", "Red" };

            // There is one table of ten default levels for each contour type, and every table is
            // in ascending order, so the defaults are already sorted and no SortContours call is
            // needed here.
            double[] Rvalues = new double[10] { 1388, 1577, 1892.7, 3154.5, 4731.8, 6309.1, 7886.4, 9463.6, 15722.7, 31545.0 };
            double[] Nvalues = new double[10] { 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };
            double[] Tvalues = new double[10] { 298.15, 323.15, 348.15, 373.15, 398.15, 423.15, 448.15, 473.15, 498.15, 523.15 };
            double[] MFvalues = new double[10] { 0.0001, 0.00025, 0.0005, 0.00075, 0.001, 0.0025, 0.005, 0.0075, 0.01, 0.02 };
            double[] MDvalues = new double[10] { 0.00000001, 0.00000005, 0.0000001, 0.0000002, 0.0000005, 0.000001, 0.000002, 0.000005, 0.00001, 0.00002 };
            double[] TVDvalues = new double[10] { 0.0000001, 0.000001, 0.000005, 0.00001, 0.00005, 0.0001, 0.01, 0.02, 0.05, 0.1 };
            double[] FLvalues = new double[10] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

            // A new array replaces the old one, and each handled type gets fresh dimnumbers owned
            // by this instance. They are built without the SortContours argument that the readers
            // and the copy constructor pass.
            _Contours = new isoContour[10];

            for (int i = 0; i < 10; i++)
            {
                // Each contour type sets its own quantity and bounds (the wind rose plot, type 5,
                // shows radiation). Any unlisted type leaves Value unset, while colour, width and
                // style are still filled in below.
                switch (CType)
                {
                    case 0:
                    case 5:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.Radiation, Rvalues[i], 0, 1.0E9);
                        break;
                    case 1:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.Noise, Nvalues[i], 0, 150);
                        break;
                    case 2:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.Temperature, Tvalues[i], 0.01, 2000);
                        break;
                    case 3:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.MoleFraction, MFvalues[i], 0, 1);
                        break;
                    case 4:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.MassConc, MDvalues[i], 0, 1);
                        break;
                    case 6:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.TraceVolumeConc, TVDvalues[i], 0, 1);
                        break;
                    case 7:
                        _Contours[i].Value = new dimnumber(this, fswFlaresim.UnitMgr.Percent, FLvalues[i], 0, 10000);
                        break;
                    default:
                        break;
                }
                _Contours[i].Colour = Color.FromName(strColours[i]);
                _Contours[i].LineWidth = 1;
                _Contours[i].LineStyle = 0;
            }
        }

        /// <summary>
        /// Copy the plot view options details including the plot and legend areas
        /// </summary>
        /// <param name="Source">The options to copy from</param>
        public void CopyOptDetails(fswIsoPlotOptions Source)
        {
            // The one-argument form copies everything, including the plot and legend extents and
            // LegendCols.
            CopyOptDetails(Source, true);
        }

        /// <summary>
        /// Copies every option from Source into this instance. With CopyAreaValues false, the plot
        /// and legend extents and LegendCols keep their current values and everything else comes
        /// from Source. Example: CopyOptDetails(other, false) applies another plot's fonts, colours
        /// and contours without moving this plot's legend or changing its column count.
        /// </summary>
        public void CopyOptDetails(fswIsoPlotOptions Source, bool CopyAreaValues)
        {
            if (CopyAreaValues)
            {
                // Extents are copied into the existing areaItem objects, so references already
                // taken from PlotArea and LegendArea keep showing this instance's areas.
                _plotArea.XMax = Source.PlotArea.XMax;
                _plotArea.XMin = Source.PlotArea.XMin;
                _plotArea.YMax = Source.PlotArea.YMax;
                _plotArea.YMin = Source.PlotArea.YMin;
                _legendArea.XMax = Source.LegendArea.XMax;
                _legendArea.XMin = Source.LegendArea.XMin;
                _legendArea.YMax = Source.LegendArea.YMax;
                _legendArea.YMin = Source.LegendArea.YMin;
            }

            this.GridDisplay = Source.GridDisplay;
            this.GridLines = Source.GridLines;
            this.GridBackColour = Source.GridBackColour;

            this.TitleDisplay = Source.TitleDisplay;
            this.TitleSpace = Source.TitleSpace;
            this.TitleSpacing = Source.TitleSpacing;
            this.TitleFont = Source.TitleFont;
            this.TitleFontSize = Source.TitleFontSize;
            this.TitleFontStyle = Source.TitleFontStyle;

            this.DescDisplay = Source.DescDisplay;
            this.DescSpace = Source.DescSpace;
            this.DescFont = Source.DescFont;
            this.DescFontSize = Source.DescFontSize;
            this.DescFontStyle = Source.DescFontStyle;

            this.XAxisDisplay = Source.XAxisDisplay;
            this.XAxisSpace = Source.XAxisSpace;
            this.XAxisFont = Source.XAxisFont;
            this.XAxisFontSize = Source.XAxisFontSize;
            this.XAxisFontStyle = Source.XAxisFontStyle;

            this.YAxisDisplay = Source.YAxisDisplay;
            this.YAxisSpace = Source.YAxisSpace;
            this.YAxisFont = Source.YAxisFont;
            this.YAxisFontSize = Source.YAxisFontSize;
            this.YAxisFontStyle = Source.YAxisFontStyle;

            this.ScaleFont = Source.ScaleFont;
            this.ScaleFontSize = Source.ScaleFontSize;

            this.FlareDisplay = Source.FlareDisplay;
            this.FlameThick = Source.FlameThick;
            this.FlameColour = Source.FlameColour;
            this.StackThick = Source.StackThick;
            this.StackColour = Source.StackColour;
            this.TipThick = Source.TipThick;
            this.TipColour = Source.TipColour;

            this.ShieldDisplay = Source.ShieldDisplay;
            this.ShieldThick = Source.ShieldThick;
            this.ShieldColour = Source.ShieldColour;

            this.RPointsDisplay = Source.RPointsDisplay;
            this.RPointsThick = Source.RPointsThick;
            this.RPointsColour = Source.RPointsColour;

            this.UseLayoutFile = Source.UseLayoutFile;
            this.ContourInterpolation = Source.ContourInterpolation;

            if (CopyAreaValues)
                this.LegendCols = Source.LegendCols;
            this.LegendFont = Source.LegendFont;
            this.LegendFontSize = Source.LegendFontSize;

            this.LegDescDisplay = Source.LegDescDisplay;
            this.LegDescFont = Source.LegDescFont;
            this.LegDescFontSize = Source.LegDescFontSize;
            this.LegDescFontStyle = Source.LegDescFontStyle;

            this.LegendThick = Source.LegendThick;
            this.LegendThickToggle = Source.LegendThickToggle;

            this.FillContours = Source.FillContours;
            // Copies value and status into the existing FillTransparency object instead of
            // replacing it.
            this.FillTransparency.CopyValueAndStatus(Source.FillTransparency);

            // The contour array is replaced, so an array reference taken earlier from Contour no
            // longer belongs to this instance. Each new dimnumber gets only the source's quantity,
            // value and bounds, and, unlike in the copy constructor, no SortContours argument.
            _Contours = new isoContour[10];
            for (int i = 0; i < 10; i++)
            {
                _Contours[i].Value = new dimnumber(this, Source.Contour[i].Value.Quantity, Source.Contour[i].Value.Value, Source.Contour[i].Value.Lower, Source.Contour[i].Value.Upper);
                _Contours[i].Colour = Source.Contour[i].Colour;
                _Contours[i].LineWidth = Source.Contour[i].LineWidth;
                _Contours[i].LineStyle = Source.Contour[i].LineStyle;
            }
        }

        /// <summary>
        /// Sort the array of contours into numerical order
        /// </summary>
        /// <param name="Sender"></param>
        public void SortContours(dimnumber Sender)
        {
            // Repeats bubble passes over the nine neighbouring pairs until a pass makes no swap.
            // Known values end in ascending order and unknown values gather at the end. Sender is
            // not used, which is why the readers call it with null. Example with the first three
            // slots: 5, unknown, 3 becomes 5, 3, unknown on the first pass and 3, 5, unknown on
            // the second, and the third pass swaps nothing.
            bool bSorted;
            do
            {
                bSorted = false;

                // Stopping at 9 lets slot i be compared with slot i+1 across all ten slots. Each
                // slot's Value must be set, because every one of them is read.
                for (int i = 0; i < 9; i++)
                {
                    // we already have the value assigned in index i. Check it against the next item, and
                    // if its not unknown, and what we already have is unknown or larger, then swap it
                    // up the line
                    if (generics.IsUnknown(_Contours[i + 1].Value.Value) == false)
                    {
                        // A pair is swapped only when the later value is known, so an unknown
                        // value never moves ahead of a known one and two unknown values are never
                        // swapped.
                        if (generics.IsUnknown(_Contours[i].Value.Value) == true)
                        {
                            SwapContours(ref _Contours[i], ref _Contours[i + 1]);
                            bSorted = true;
                        }
                        else if (_Contours[i].Value.Value > _Contours[i + 1].Value.Value)
                        {
                            SwapContours(ref _Contours[i], ref _Contours[i + 1]);
                            bSorted = true;
                        }
                    }
                }


            } while (bSorted == true);
        }

        /// <summary>
        /// Check to see if the value is a duplicate or not. Value to check is in a string and is in
        /// the supplied user units type. Index of i = the 'slot' to check against - ie dont check against
        /// self
        /// </summary>
        /// <param name="idx">The index into the contour array that we have a new value in</param>
        /// <param name="UnitName"></param>
        /// <param name="SValue"></param>
        /// <returns></returns>
        public bool CheckDuplicateValue(int idx, string UnitName, string SValue)
        {
            // Parses the candidate with generics.ExtendedExtractDbl, then compares it with each
            // slot's value converted into UnitName, skipping slot idx. The comparison is exact, so
            // 100 and 100.0001 do not count as duplicates. Any exception during parsing or
            // conversion is caught and reported as no duplicate.
            try
            {
                double dVal = generics.ExtendedExtractDbl(SValue);

                for (int i = 0; i < 10; i++)
                {
                    // Example: with idx 2 and the text "100", the method returns true if another
                    // slot, say 5, also reads 100 in UnitName. A match only in slot 2 is ignored.
                    if (_Contours[i].Value.GetValueWithUnits(UnitName) == dVal && idx != i)
                        return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// XML read the plot options from either a LIQUID data file or an FS 2018 data file
        /// </summary>
        /// <param name="El"></param>
        /// <param name="Qty"></param>
        /// <param name="Lower"></param>
        /// <param name="Upper"></param>
        public void XmlRead(XElement El, quantity Qty, double Lower, double Upper)
        {
            // Reads the PlotArea, LegendArea and ContourSet children of El, the layout that
            // XmlSave writes. The three containers are required. Each child such as Grid or Title
            // is optional and leaves its options unchanged when missing, but once a child is
            // present all of its attributes must exist and parse. Options are applied as they are
            // read, so a failure partway through leaves the earlier ones already changed.
            try
            {
                XElement oPlotElement = El.Element("PlotArea");
                if (oPlotElement == null)
                {
                    throw new fsexFileException("Unable to find PlotArea element");
                }

                // The four extents are required and parsed with generics.ReadFileDbl. A missing
                // attribute makes Attribute() return null, and the exception from reading its
                // Value is wrapped below as the general file error.
                this.PlotArea.XMin = generics.ReadFileDbl(oPlotElement.Attribute("X1").Value);
                this.PlotArea.XMax = generics.ReadFileDbl(oPlotElement.Attribute("X2").Value);
                this.PlotArea.YMin = generics.ReadFileDbl(oPlotElement.Attribute("Y1").Value);
                this.PlotArea.YMax = generics.ReadFileDbl(oPlotElement.Attribute("Y2").Value);

                XElement oPAElem = oPlotElement.Element("Grid");
                if (oPAElem != null)
                {
                    // Only the exact text "Yes" counts as true. "No", "yes" or anything else gives
                    // false. Every Display and Yes/No flag in this file uses the same test.
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        GridDisplay = true;
                    else
                        GridDisplay = false;

                    // Convert.ToInt32 needs a whole-number string. Text such as "3.0" or an empty
                    // value throws a FormatException, which is wrapped as the general file error.
                    GridLines = Convert.ToInt32(oPAElem.Attribute("Lines").Value);
                    // Colours go through GetColour, so known names and mapped codes resolve and
                    // any unknown text reads as Gray instead of failing the load.
                    GridBackColour = GetColour(oPAElem.Attribute("BackColour").Value);
                }

                oPAElem = oPlotElement.Element("Title");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        TitleDisplay = true;
                    else
                        TitleDisplay = false;

                    TitleSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    TitleSpacing = Convert.ToInt32(oPAElem.Attribute("Spacing").Value);
                    // Fonts go through GetFontName, so numeric codes 0 to 2 become real font
                    // names.
                    TitleFont = GetFontName(oPAElem.Attribute("Font").Value);
                    TitleFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    TitleFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = oPlotElement.Element("Desc");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        DescDisplay = true;
                    else
                        DescDisplay = false;

                    DescSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    DescFont = GetFontName(oPAElem.Attribute("Font").Value);
                    DescFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    DescFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = oPlotElement.Element("XAxis");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        XAxisDisplay = true;
                    else
                        XAxisDisplay = false;

                    XAxisSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    XAxisFont = GetFontName(oPAElem.Attribute("Font").Value);
                    XAxisFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    XAxisFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = oPlotElement.Element("YAxis");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        YAxisDisplay = true;
                    else
                        YAxisDisplay = false;

                    YAxisSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    YAxisFont = GetFontName(oPAElem.Attribute("Font").Value);
                    YAxisFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    YAxisFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = oPlotElement.Element("Scale");
                if (oPAElem != null)
                {
                    ScaleFont = GetFontName(oPAElem.Attribute("Font").Value);
                    ScaleFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                }

                oPAElem = oPlotElement.Element("Flare");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        FlareDisplay = true;
                    else
                        FlareDisplay = false;

                    FlameThick = Convert.ToInt32(oPAElem.Attribute("FlameThick").Value);
                    FlameColour = GetColour(oPAElem.Attribute("FlameColour").Value);

                    StackThick = Convert.ToInt32(oPAElem.Attribute("StackThick").Value);
                    StackColour = GetColour(oPAElem.Attribute("StackColour").Value);

                    TipThick = Convert.ToInt32(oPAElem.Attribute("TipThick").Value);
                    TipColour = GetColour(oPAElem.Attribute("TipColour").Value);
                }

                oPAElem = oPlotElement.Element("Shield");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        ShieldDisplay = true;
                    else
                        ShieldDisplay = false;

                    ShieldThick = Convert.ToInt32(oPAElem.Attribute("ShieldThick").Value);
                    ShieldColour = GetColour(oPAElem.Attribute("ShieldColour").Value);
                }

                oPAElem = oPlotElement.Element("RPoints");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        RPointsDisplay = true;
                    else
                        RPointsDisplay = false;

                    RPointsThick = Convert.ToInt32(oPAElem.Attribute("RPointsThick").Value);
                    RPointsColour = GetColour(oPAElem.Attribute("RPointsColour").Value);
                }

                // LegendThickness is stored inside PlotArea even though it sets legend options.
                // XmlReadLayout does not look for it.
                oPAElem = oPlotElement.Element("LegendThickness");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        LegendThickToggle = true;
                    else
                        LegendThickToggle = false;

                    LegendThick = Convert.ToInt32(oPAElem.Attribute("LegendThick").Value);
                }

                // LegendArea is required, like PlotArea. Its Desc child is a different element
                // from PlotArea's Desc and sets the LegDesc options.
                oPlotElement = El.Element("LegendArea");
                if (oPlotElement == null)
                {
                    throw new fsexFileException("Unable to find LegendArea element");
                }

                this.LegendArea.XMin = generics.ReadFileDbl(oPlotElement.Attribute("X1").Value);
                this.LegendArea.XMax = generics.ReadFileDbl(oPlotElement.Attribute("X2").Value);
                this.LegendArea.YMin = generics.ReadFileDbl(oPlotElement.Attribute("Y1").Value);
                this.LegendArea.YMax = generics.ReadFileDbl(oPlotElement.Attribute("Y2").Value);

                oPAElem = oPlotElement.Element("Layout");
                if (oPAElem != null)
                {
                    LegendCols = Convert.ToInt32(oPAElem.Attribute("NumCols").Value);
                    LegendFont = GetFontName(oPAElem.Attribute("Font").Value);
                    LegendFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                }

                oPAElem = oPlotElement.Element("Desc");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        LegDescDisplay = true;
                    else
                        LegDescDisplay = false;
                    
                    LegDescFont = GetFontName(oPAElem.Attribute("Font").Value);
                    LegDescFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    LegDescFontStyle = oPAElem.Attribute("Style").Value;
                }

                // ContourSet is required, but every attribute on it is optional.
                oPlotElement = El.Element("ContourSet");
                if (oPlotElement == null)
                {
                    throw new fsexFileException("Unable to find ContourSet element");
                }

                // When the attribute is missing UseLayoutFile is left as it was. FillContours,
                // FillTransparency and ContourInterpolation fall back to fixed values instead.
                XAttribute xAt = oPlotElement.Attribute("UseLayoutFile");
                if (xAt != null)
                {
                    if (xAt.Value == "Yes")
                        UseLayoutFile = true;
                    else
                        UseLayoutFile = false;
                }

                xAt = oPlotElement.Attribute("ContourInterpolation");
                if (xAt != null)
                {
                    ContourInterpolation = Convert.ToInt32(xAt.Value);
                }
                else
                {
                    ContourInterpolation = 2;   // default
                }

                xAt = oPlotElement.Attribute("FillContours");
                if (xAt != null)
                {
                    if (xAt.Value == "Yes")
                        FillContours = true;
                    else
                        FillContours = false;
                }
                else
                {
                    FillContours = false;   // default
                }

                xAt = oPlotElement.Attribute("FillTransparency");
                if (xAt != null)
                {
                    // A non-integer string throws here and is wrapped as the general file error. A
                    // missing attribute resets the value to 30.
                    FillTransparency.Value = Convert.ToInt32(xAt.Value);
                }
                else
                {
                    FillTransparency.Value = 30;  // default
                }

                // Contour elements are taken in file order. More than ten are rejected before any
                // slot is written, so the contour slots stay untouched, although the options above
                // are already applied.
                IEnumerable<XElement> contourElements = from rc in oPlotElement.Elements("Contour")
                                            select rc;

                if (contourElements.Count() > 10)
                    throw new fsexFileException("Unexpected number of contour settings");

                // Fewer than ten elements fill only the first slots. The other slots keep the
                // dimnumbers they already held, so the array must be fully filled beforehand, for
                // example by SetDefaults.
                int idx = 0;
                foreach (XElement xElem in contourElements)
                {
                    // Each contour gets a new dimnumber with the caller's quantity and bounds and
                    // SortContours as its last argument. It is then marked dnsSpecified. Style
                    // text goes through GetLineStyleIntFromStr, so both words and digits are
                    // accepted.
                    _Contours[idx].Value = new dimnumber(this, Qty, generics.ReadFileDbl(xElem.Attribute("IsoValue").Value), Lower, Upper, SortContours);

                    _Contours[idx].Value.Status = globals.StatusEnum.dnsSpecified;
                    _Contours[idx].Colour = GetColour(xElem.Attribute("Colour").Value);
                    _Contours[idx].LineWidth = System.Convert.ToInt32(xElem.Attribute("LineWidth").Value);
                    _Contours[idx].LineStyle = GetLineStyleIntFromStr(xElem.Attribute("Style").Value);
                    idx++;
                }

                // Sorting last puts the levels in ascending order whatever order the file listed
                // them in. Slots kept from before take part in the sort too.
                SortContours(null);

            }
            catch (fsexFlaresimException exFs)
            {
                // Exceptions of type fsexFlaresimException pass through unchanged. Any other
                // exception is replaced by an fsexFileException that is given the original
                // exception.
                throw exFs;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Plot preferences", ex);
            }

        }

        /// <summary>
        /// XML read the plot options from FS 2018 data file with Radiation R-Grid and Isopleth. This 2018 save
        /// file is compatible with LIQUID data files. Also try and load these settings in from an FS 2018 layout
        /// file
        /// </summary>
        /// <param name="El"></param>
        /// <param name="CType"></param>
        /// <param name="Qty"></param>
        /// <param name="Lower"></param>
        /// <param name="Upper"></param>
        public void XmlReadRGrid2(XElement El, string CType, quantity Qty, double Lower, double Upper)
        {
            // Changes only the contour slots and FillContours. Areas, fonts and all other options
            // keep their current values.
            try
            {
                // Element names are built from the trimmed CType. For "Noise" the container is
                // NoiseIsopleths, each entry is a NoiseIsopleth, and its data sits in the child
                // elements NoiseIsoplethValue, NoiseIsoplethColour, NoiseIsoplethType and
                // NoiseIsoplethWidth.
                string elValue = CType.Trim() + "Isopleths";

                XElement oPlotElement = El.Element(elValue);
                if (oPlotElement == null)
                {
                    throw new fsexFileException(string.Format("RGrid:Unable to find {0} element", elValue));
                }

                elValue = CType.Trim() + "Isopleth";

                IEnumerable<XElement> isoplethElements = from rc in oPlotElement.Elements(elValue)
                                            select rc;

                // As in XmlRead, more than ten entries are rejected before any slot changes, and
                // fewer than ten leave the remaining slots as they were.
                if (isoplethElements.Count() > 10)
                    throw new fsexFileException(string.Format("RGrid:Unexpected number of {0}s", elValue));

                int idx = 0;
                foreach (XElement xElem in isoplethElements)
                {
                    // Unlike XmlRead, the value, colour and width are read from the text of child
                    // elements, not from attributes.
                    _Contours[idx].Value = new dimnumber(this, Qty, generics.ReadFileDbl(xElem.Element(elValue + "Value").Value), Lower, Upper, SortContours);
                    _Contours[idx].Value.Status = globals.StatusEnum.dnsSpecified;
                    _Contours[idx].Colour = GetColour(xElem.Element(elValue + "Colour").Value);

                    // Temperature entries take their line style from a child named
                    // TemperatureNoiseIsoplethType instead of TemperatureIsoplethType. Every other
                    // CType uses its own prefix.
                    if (CType == "Temperature")
                        _Contours[idx].LineStyle = GetLineStyleIntFromStr(xElem.Element("TemperatureNoiseIsoplethType").Value);
                    else
                        _Contours[idx].LineStyle = GetLineStyleIntFromStr(xElem.Element(elValue + "Type").Value);

                    _Contours[idx].LineWidth = Convert.ToInt32(xElem.Element(elValue + "Width").Value);
                    idx++;
                }

                SortContours(null);
                // Fill is switched off after every read in this layout, because no fill setting is
                // read from it.
                FillContours = false;
            }
            catch (fsexFlaresimException exFs)
            {
                throw exFs;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading RGrid:Isopleth data", ex);
            }

        }

        /// <summary>
        /// XML read the plot options from an FS 2018 User Layout file
        /// </summary>
        /// <param name="El"></param>
        /// <param name="CType"></param>
        public void XmlReadLayout(XElement El, int CType)
        {
            // CType chooses the contour element name, quantity and bounds. 0 is radiation up to
            // 1.0E9, 1 is noise up to 150, and 2 is temperature from 0.01 to 2000. 3 and 4 keep
            // the bounds 0 to 1. Any other CType leaves the name empty and the quantity null.
            string oElemName = "";
            quantity oQty = null;
            // The starting 0 and 1 are the range used by the concentration and dispersion cases,
            // which do not set their own.
            double oMin = 0, oMax = 1;

            try
            {
                switch (CType)
                {
                    case 0:
                        oElemName = "RadiationContour";
                        oQty = fswFlaresim.UnitMgr.Radiation;
                        oMax = 1.0E9;
                        break;
                    case 1:
                        oElemName = "NoiseContour";
                        oQty = fswFlaresim.UnitMgr.Noise;
                        oMax = 150;
                        break;
                    case 2:
                        oElemName = "TemperatureContour";
                        oQty = fswFlaresim.UnitMgr.Temperature;
                        oMin = 0.01;
                        oMax = 2000;
                        break;
                    case 3:
                        oElemName = "ConcentrationContour";
                        oQty = fswFlaresim.UnitMgr.MoleFraction;
                        break;
                    case 4:
                        oElemName = "DispersionContour";
                        oQty = fswFlaresim.UnitMgr.MassConc;
                        break;
                    default:
                        break;
                }

                // same between layout files and rgrid in save file. The actual contour level data
                // is in a different structure
                XElement ourElem = El.Element("PlotArea");
                if (ourElem == null)
                {
                    throw new fsexFileException("Unable to find PlotArea element");
                }

                this.PlotArea.XMin = generics.ReadFileDbl(ourElem.Attribute("X1").Value);
                this.PlotArea.XMax = generics.ReadFileDbl(ourElem.Attribute("X2").Value);
                this.PlotArea.YMin = generics.ReadFileDbl(ourElem.Attribute("Y1").Value);
                this.PlotArea.YMax = generics.ReadFileDbl(ourElem.Attribute("Y2").Value);

                XElement oPAElem = ourElem.Element("Grid");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        GridDisplay = true;
                    else
                        GridDisplay = false;

                    GridLines = Convert.ToInt32(oPAElem.Attribute("Lines").Value);
                    GridBackColour = GetColour(oPAElem.Attribute("BackColour").Value);
                }

                oPAElem = ourElem.Element("Title");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        TitleDisplay = true;
                    else
                        TitleDisplay = false;

                    // This reader does not read TitleSpacing, ContourInterpolation or the
                    // LegendThickness element, so those keep their current values after a layout
                    // load.
                    TitleSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    TitleFont = GetFontName(oPAElem.Attribute("Font").Value);
                    TitleFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    TitleFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = ourElem.Element("Desc");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        DescDisplay = true;
                    else
                        DescDisplay = false;

                    DescSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    DescFont = GetFontName(oPAElem.Attribute("Font").Value);
                    DescFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    DescFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = ourElem.Element("XAxis");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        XAxisDisplay = true;
                    else
                        XAxisDisplay = false;

                    XAxisSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    XAxisFont = GetFontName(oPAElem.Attribute("Font").Value);
                    XAxisFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    XAxisFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = ourElem.Element("YAxis");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        YAxisDisplay = true;
                    else
                        YAxisDisplay = false;

                    YAxisSpace = Convert.ToInt32(oPAElem.Attribute("Space").Value);
                    YAxisFont = GetFontName(oPAElem.Attribute("Font").Value);
                    YAxisFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    YAxisFontStyle = oPAElem.Attribute("Style").Value;
                }

                oPAElem = ourElem.Element("Scale");
                if (oPAElem != null)
                {
                    ScaleFont = GetFontName(oPAElem.Attribute("Font").Value);
                    ScaleFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                }

                oPAElem = ourElem.Element("Flare");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        FlareDisplay = true;
                    else
                        FlareDisplay = false;

                    FlameThick = Convert.ToInt32(oPAElem.Attribute("FlameThick").Value);
                    FlameColour = GetColour(oPAElem.Attribute("FlameColour").Value);

                    StackThick = Convert.ToInt32(oPAElem.Attribute("StackThick").Value);
                    StackColour = GetColour(oPAElem.Attribute("StackColour").Value);

                    TipThick = Convert.ToInt32(oPAElem.Attribute("TipThick").Value);
                    TipColour = GetColour(oPAElem.Attribute("TipColour").Value);
                }

                oPAElem = ourElem.Element("Shield");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        ShieldDisplay = true;
                    else
                        ShieldDisplay = false;

                    ShieldThick = Convert.ToInt32(oPAElem.Attribute("ShieldThick").Value);
                    ShieldColour = GetColour(oPAElem.Attribute("ShieldColour").Value);
                }

                oPAElem = ourElem.Element("RPoints");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        RPointsDisplay = true;
                    else
                        RPointsDisplay = false;

                    RPointsThick = Convert.ToInt32(oPAElem.Attribute("RPointsThick").Value);
                    RPointsColour = GetColour(oPAElem.Attribute("RPointsColour").Value);
                }

                ourElem = El.Element("LegendArea");
                if (ourElem == null)
                {
                    throw new fsexFileException("Unable to find LegendArea element");
                }

                this.LegendArea.XMin = generics.ReadFileDbl(ourElem.Attribute("X1").Value);
                this.LegendArea.XMax = generics.ReadFileDbl(ourElem.Attribute("X2").Value);
                this.LegendArea.YMin = generics.ReadFileDbl(ourElem.Attribute("Y1").Value);
                this.LegendArea.YMax = generics.ReadFileDbl(ourElem.Attribute("Y2").Value);

                oPAElem = ourElem.Element("Layout");
                if (oPAElem != null)
                {
                    LegendCols = Convert.ToInt32(oPAElem.Attribute("NumCols").Value);
                    LegendFont = GetFontName(oPAElem.Attribute("Font").Value);
                    LegendFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                }

                oPAElem = ourElem.Element("Desc");
                if (oPAElem != null)
                {
                    if (oPAElem.Attribute("Display").Value == "Yes")
                        LegDescDisplay = true;
                    else
                        LegDescDisplay = false;

                    LegDescFont = GetFontName(oPAElem.Attribute("Font").Value);
                    LegDescFontSize = Convert.ToInt32(oPAElem.Attribute("Size").Value);
                    LegDescFontStyle = oPAElem.Attribute("Style").Value;
                }

                // As in XmlRead, a missing ContourSet fails the load after the plot and legend
                // options have already been applied.
                ourElem = El.Element("ContourSet");
                if (ourElem == null)
                {
                    throw new fsexFileException("Unable to find ContourSet element");
                }

                XAttribute xAt = ourElem.Attribute("UseLayoutFile");
                if (xAt != null)
                {
                    if (xAt.Value == "Yes")
                        UseLayoutFile = true;
                    else
                        UseLayoutFile = false;
                }

                xAt = ourElem.Attribute("FillContours");
                if (xAt != null)
                {
                    if (xAt.Value == "Yes")
                        FillContours = true;
                    else
                        FillContours = false;
                }
                else
                {
                    FillContours = false;   // default
                }

                xAt = ourElem.Attribute("FillTransparency");
                if (xAt != null)
                {
                    FillTransparency.Value = Convert.ToInt32(xAt.Value);
                }
                else
                {
                    FillTransparency.Value = 30;  // default
                }

                // Older layout files may hold no contours, in which case the current ones are kept
                IEnumerable<XElement> contourElements = from rc in ourElem.Elements(oElemName)
                                            select rc;
                // The entries are named after the CType switch, for example RadiationContour for
                // CType 0. Each carries the same IsoValue, Colour, LineWidth and Style attributes
                // as XmlRead's Contour elements.
                if (contourElements.Count() > 0)
                {

                    // The limit of ten is checked before any slot is written, so an oversized set
                    // leaves the contours unchanged.
                    if (contourElements.Count() > 10)
                        throw new fsexFileException("Unexpected number of contour settings reading layout file");


                    int idx = 0;
                    foreach (XElement xElem in contourElements)
                    {
                        // Bounds come from the CType switch above, not from the caller.
                        // SortContours is passed as the last argument, as in the other readers.
                        _Contours[idx].Value = new dimnumber(this, oQty, generics.ReadFileDbl(xElem.Attribute("IsoValue").Value), oMin, oMax, SortContours);
                        _Contours[idx].Value.Status = globals.StatusEnum.dnsSpecified;
                        _Contours[idx].Colour = GetColour(xElem.Attribute("Colour").Value);
                        _Contours[idx].LineWidth = Convert.ToInt32(xElem.Attribute("LineWidth").Value);
                        _Contours[idx].LineStyle = GetLineStyleIntFromStr(xElem.Attribute("Style").Value);
                        idx++;
                    }
                }

                // Sort these according to value because layout files can hold them in any order
                SortContours(null);
            }
            catch (fsexFlaresimException exFs)
            {
                throw exFs;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Plot preferences in layout file", ex);
            }

        }
        /// <summary>
        /// XML Save the plot options for an FS 2018 file
        /// </summary>
        /// <param name="El"></param>
        public void XmlSave(XElement El)
        {
            // Appends three elements to El. PlotArea has Grid, Title, Desc, XAxis, YAxis, Scale,
            // Flare, Shield, RPoints and LegendThickness children. LegendArea has Layout and Desc.
            // ContourSet has ten Contour children. Names and attributes match what XmlRead
            // expects, so a saved block reads back with the same options.
            try
            {
                // Extents are written with generics.SaveFileValue as X1, X2, Y1 and Y2, and
                // XmlRead parses them back with generics.ReadFileDbl.
                XElement rEl = new XElement("PlotArea", new XAttribute("X1", generics.SaveFileValue(this._plotArea.XMin)), new XAttribute("X2", generics.SaveFileValue(this._plotArea.XMax)),
                                                         new XAttribute("Y1", generics.SaveFileValue(this._plotArea.YMin)), new XAttribute("Y2", generics.SaveFileValue(this._plotArea.YMax)));

                XElement oPAElem = new XElement("Grid");
                // Flags are written as "Yes" or "No", the exact texts the readers test for.
                if (this.GridDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("Lines", this.GridLines.ToString()));
                // Colours are saved by Color.Name. For a named colour such as Transparent that is
                // the name itself, which GetColour resolves straight away on reading.
                oPAElem.Add(new XAttribute("BackColour", this.GridBackColour.Name));
                rEl.Add(oPAElem);

                oPAElem = new XElement("Title");
                if (this.TitleDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("Space", this.TitleSpace.ToString()));
                oPAElem.Add(new XAttribute("Spacing", this.TitleSpacing.ToString()));
                // Font names are written as stored. GetFontName returns non-numeric names
                // unchanged, so they read back as they were.
                oPAElem.Add(new XAttribute("Font", this.TitleFont));
                oPAElem.Add(new XAttribute("Size", this.TitleFontSize.ToString()));
                oPAElem.Add(new XAttribute("Style", this.TitleFontStyle));
                rEl.Add(oPAElem);

                oPAElem = new XElement("Desc");
                if (this.DescDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("Space", this.DescSpace.ToString()));
                oPAElem.Add(new XAttribute("Font", this.DescFont));
                oPAElem.Add(new XAttribute("Size", this.DescFontSize.ToString()));
                oPAElem.Add(new XAttribute("Style", this.DescFontStyle));
                rEl.Add(oPAElem);

                oPAElem = new XElement("XAxis");
                if (this.XAxisDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("Space", this.XAxisSpace.ToString()));
                oPAElem.Add(new XAttribute("Font", this.XAxisFont));
                oPAElem.Add(new XAttribute("Size", this.XAxisFontSize.ToString()));
                oPAElem.Add(new XAttribute("Style", this.XAxisFontStyle));
                rEl.Add(oPAElem);

                oPAElem = new XElement("YAxis");
                if (this.YAxisDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("Space", this.YAxisSpace.ToString()));
                oPAElem.Add(new XAttribute("Font", this.YAxisFont));
                oPAElem.Add(new XAttribute("Size", this.YAxisFontSize.ToString()));
                oPAElem.Add(new XAttribute("Style", this.YAxisFontStyle));
                rEl.Add(oPAElem);

                oPAElem = new XElement("Scale", new XAttribute("Font", this.ScaleFont), new XAttribute("Size", this.ScaleFontSize.ToString()));
                rEl.Add(oPAElem);

                oPAElem = new XElement("Flare");
                if (this.FlareDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("FlameThick", this.FlameThick.ToString()));
                oPAElem.Add(new XAttribute("FlameColour", this.FlameColour.Name));
                oPAElem.Add(new XAttribute("StackThick", this.StackThick.ToString()));
                oPAElem.Add(new XAttribute("StackColour", this.StackColour.Name));
                oPAElem.Add(new XAttribute("TipThick", this.TipThick.ToString()));
                oPAElem.Add(new XAttribute("TipColour", this.TipColour.Name));
                rEl.Add(oPAElem);

                oPAElem = new XElement("Shield");
                if (this.ShieldDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("ShieldThick", this.ShieldThick.ToString()));
                oPAElem.Add(new XAttribute("ShieldColour", this.ShieldColour.Name));
                rEl.Add(oPAElem);

                oPAElem = new XElement("RPoints");
                if (this.RPointsDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("RPointsThick", this.RPointsThick.ToString()));
                oPAElem.Add(new XAttribute("RPointsColour", this.RPointsColour.Name));
                rEl.Add(oPAElem);

                // LegendThickness is placed inside PlotArea, which is where XmlRead looks for it.
                oPAElem = new XElement("LegendThickness");
                if (this.LegendThickToggle == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("LegendThick", this.LegendThick.ToString()));
                rEl.Add(oPAElem);

                // Each top-level element is added to El only once all its children are built. An
                // exception in a later section still leaves the earlier sections in El.
                El.Add(rEl);

                rEl = new XElement("LegendArea", new XAttribute("X1", generics.SaveFileValue(this._legendArea.XMin)), new XAttribute("X2", generics.SaveFileValue(this._legendArea.XMax)),
                                                   new XAttribute("Y1", generics.SaveFileValue(this._legendArea.YMin)), new XAttribute("Y2", generics.SaveFileValue(this._legendArea.YMax)));


                oPAElem = new XElement("Layout", new XAttribute("NumCols", this.LegendCols.ToString()), new XAttribute("Font", this.LegendFont), new XAttribute("Size", this.LegendFontSize.ToString()));
                rEl.Add(oPAElem);

                oPAElem = new XElement("Desc");
                if (this.LegDescDisplay == true)
                    oPAElem.Add(new XAttribute("Display", "Yes"));
                else
                    oPAElem.Add(new XAttribute("Display", "No"));

                oPAElem.Add(new XAttribute("Font", this.LegDescFont));
                oPAElem.Add(new XAttribute("Size", this.LegDescFontSize.ToString()));
                oPAElem.Add(new XAttribute("Style", this.LegDescFontStyle));
                rEl.Add(oPAElem);

                El.Add(rEl);

                rEl = new XElement("ContourSet");
                if (this.UseLayoutFile == true)
                    rEl.Add(new XAttribute("UseLayoutFile", "Yes"));
                else
                    rEl.Add(new XAttribute("UseLayoutFile", "No"));

                rEl.Add(new XAttribute("ContourInterpolation", this.ContourInterpolation.ToString()));

                if (this.FillContours == true)
                    rEl.Add(new XAttribute("FillContours", "Yes"));
                else
                    rEl.Add(new XAttribute("FillContours", "No"));

                // Only the transparency number is written, not its status.
                rEl.Add(new XAttribute("FillTransparency", this.FillTransparency.Value.ToString()));

                // All ten slots are written whether their values are known or not, so a saved file
                // holds exactly ten Contour elements, within the readers' limit. Each slot must
                // hold a Value for this to run.
                for (int i = 0; i < 10; i++)
                {
                    // Line styles are written as words through GetLineStyleStringFromInt, which
                    // GetLineStyleIntFromStr maps back to the same numbers.
                    oPAElem = new XElement("Contour", new XAttribute("IsoValue", generics.SaveFileValue(this._Contours[i].Value.Value)), new XAttribute("Colour", this._Contours[i].Colour.Name),
                                                       new XAttribute("LineWidth", this._Contours[i].LineWidth.ToString()), new XAttribute("Style", GetLineStyleStringFromInt(this._Contours[i].LineStyle)));
                    rEl.Add(oPAElem);
                }

                El.Add(rEl);
            }
            catch (fsexFlaresimException exFs)
            {
                // Same exception handling as the readers: fsexFlaresimException passes through,
                // and any other exception is replaced by an fsexFileException for saving.
                throw exFs;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Plot preferences", ex);
            }

        }
        #endregion class methods

    }
}
