/*
 * Holds the drawing options for a drum layout image: the plot area bounds, line thickness and
 * colour for the vessel and dimension lines, font name, size and style for title, dimension and
 * label text, and a display flag, thickness and colour for each of three liquid level lines. The
 * constructor creates the plot area and fills every setting with defaults, so a new object is
 * usable before any file is read. XmlRead overwrites those values from a PlotArea element found
 * under a given parent. XmlSave appends a PlotArea element with the same child and attribute
 * names, with display flags written as Yes or No. CopyOptDetails copies every setting except the
 * plot area from another instance.
 */
using System;
using System.Xml.Linq;
using System.Drawing;

using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    // This object contains the options to use when
    // creating a drum layout image

    public class drumLayoutOpt
    {        
        /// <summary>
        /// Vessel line settings, kept in the Vessel child element; the defaults are thickness 2 and
        /// Black.
        /// </summary>
        public float VesselThick
        { 
            get;
            set;
        }
        public System.Drawing.Color VesselColour
        { 
            get; 
            set; 
        }
        /// <summary>
        /// The font style is held as text (default "Normal") and is read from the Style attribute
        /// as it stands, without any check.
        /// </summary>
        public string TitleTextFont
        { 
            get; 
            set; 
        }
        /// <summary>
        /// Font sizes are whole numbers; XmlRead parses them with Convert.ToInt32, so text such as
        /// "8.5" fails and is reported as a file error.
        /// </summary>
        public int TitleTextFontSize
        { 
            get; 
            set; 
        }
        public string TitleTextFontStyle
        { 
            get; 
            set; 
        }
        public bool TitleDisplay
        { 
            get; 
            set; 
        }
        public Color DimensionColour
        { 
            get; 
            set; 
        }
        public float DimensionThick
        { 
            get; 
            set; 
        }
        public string DimensionFont
        { 
            get; 
            set; 
        }
        public int DimensionFontSize
        { 
            get; 
            set; 
        }
        public string DimensionFontStyle
        { 
            get; 
            set; 
        }
        public bool LabelDisplay
        { 
            get; 
            set; 
        }
        public string LabelFont
        { 
            get; 
            set; 
        }
        public int LabelFontSize
        { 
            get; 
            set; 
        }
        public string LabelFontStyle
        { 
            get; 
            set; 
        }
        /// <summary>
        /// The MinLL, NormLL and MaxLL groups each have a display flag, a thickness and a colour;
        /// the defaults are all shown, thickness 1, in Green, Blue and Red respectively.
        /// </summary>
        public bool MinLLDisplay
        { 
            get; 
            set; 
        }
        public float MinLLThick
        { 
            get; 
            set; 
        }
        public Color MinLLColour
        { 
            get; 
            set; 
        }
        public bool NormLLDisplay
        { 
            get; 
            set; 
        }
        public float NormLLThick
        { 
            get; 
            set; 
        }
        public Color NormLLColour
        { 
            get; 
            set; 
        }
        public bool MaxLLDisplay
        { 
            get; 
            set; 
        }
        public float MaxLLThick
        { 
            get; 
            set; 
        }
        public Color MaxLLColour
        { 
            get; 
            set; 
        }

        /// <summary>
        /// The plot area object is created before SetDefaults runs, because SetDefaults writes its
        /// four bounds.
        /// </summary>
        public drumLayoutOpt()
        {
            this._plotArea = new fswIsoPlotOptions.areaItem();
            SetDefaults();
            return;
        }
        // ==============
        // Plot Area
        // ==============
        private fswIsoPlotOptions.areaItem _plotArea;
        /// <summary>
        /// Read-only: the area is only replaced in the constructor, while SetDefaults and XmlRead
        /// change its bounds in place.
        /// </summary>
        public fswIsoPlotOptions.areaItem PlotArea
        {
            get { return _plotArea; }
        }
        /// <summary>
        /// Resets every setting, the plot area included, and can be called again at any time to
        /// restore defaults; the plot area becomes 1 to 99 on both axes.
        /// </summary>
        public void SetDefaults()
        {
            this._plotArea.XMin = 1;
            this._plotArea.XMax = 99;
            this._plotArea.YMin = 1;
            this._plotArea.YMax = 99;

            this.VesselThick = 2;
            this.VesselColour = Color.FromName("Black");

            this.TitleTextFont = "Arial";
            this.TitleTextFontSize = 8;
            this.TitleTextFontStyle = "Normal";
            this.TitleDisplay = true;

            this.DimensionThick = (float)0.5;
            this.DimensionColour = Color.FromName("DimGray");
            this.DimensionFont = "Arial";
            this.DimensionFontSize = 8;
            this.DimensionFontStyle = "Normal";

            this.LabelDisplay = true;
            this.LabelFont = "Arial";
            this.LabelFontSize = 8;
            this.LabelFontStyle = "Normal";

            this.MinLLDisplay = true;
            this.MinLLThick = 1;
            this.MinLLColour = Color.FromName("Green");
            this.NormLLDisplay = true;
            this.NormLLThick = 1;
            this.NormLLColour = Color.FromName("Blue");
            this.MaxLLDisplay = true;
            this.MaxLLThick = 1;
            this.MaxLLColour = Color.FromName("Red");
        }
        /// <summary>
        /// Copies all the display settings but leaves this object's plot area as it is; a null
        /// Source throws NullReferenceException on the first assignment, before anything is copied.
        /// </summary>
        public void CopyOptDetails(drumLayoutOpt Source)
        {
            this.VesselThick = Source.VesselThick;
            this.VesselColour = Source.VesselColour;

            this.TitleTextFont = Source.TitleTextFont;
            this.TitleTextFontSize = Source.TitleTextFontSize;
            this.TitleTextFontStyle = Source.TitleTextFontStyle;
            this.TitleDisplay = Source.TitleDisplay;

            this.DimensionThick = Source.DimensionThick;
            this.DimensionColour = Source.DimensionColour;
            this.DimensionFont = Source.DimensionFont;
            this.DimensionFontSize = Source.DimensionFontSize;
            this.DimensionFontStyle = Source.DimensionFontStyle;

            this.LabelDisplay = Source.LabelDisplay;
            this.LabelFont = Source.LabelFont;
            this.LabelFontSize = Source.LabelFontSize;
            this.LabelFontStyle = Source.LabelFontStyle;

            this.MinLLDisplay = Source.MinLLDisplay;
            this.MinLLThick = Source.MinLLThick;
            this.MinLLColour = Source.MinLLColour;
            this.NormLLDisplay = Source.NormLLDisplay;
            this.NormLLThick = Source.NormLLThick;
            this.NormLLColour = Source.NormLLColour;
            this.MaxLLDisplay = Source.MaxLLDisplay;
            this.MaxLLThick = Source.MaxLLThick;
            this.MaxLLColour = Source.MaxLLColour;
        }
        /// <summary>
        /// El is the parent of the PlotArea element, not PlotArea itself.
        /// </summary>
        public void XmlRead(XElement El)
        {
            // Reads a Xml element containing the plot options,
            // and places the contents inside this object

            try
            {
                XElement subel = null;
                XElement subel2 = null;

                // PlotArea is the only child element that must be present; without it nothing in
                // this object is changed.
                subel = El.Element("PlotArea");
                if (subel == null)
                {
                    throw new fsexFileException("Unable to find PlotArea element");
                }

                // X1, X2, Y1 and Y2 map to XMin, XMax, YMin and YMax; a missing attribute makes
                // .Value throw NullReferenceException, which the final catch wraps as a file
                // error.
                this._plotArea.XMin = Flaresim.generics.ReadFileDbl(subel.Attribute("X1").Value);
                this._plotArea.XMax = Flaresim.generics.ReadFileDbl(subel.Attribute("X2").Value);
                this._plotArea.YMin = Flaresim.generics.ReadFileDbl(subel.Attribute("Y1").Value);
                this._plotArea.YMax = Flaresim.generics.ReadFileDbl(subel.Attribute("Y2").Value);

                // Each group element below is optional, and an absent one leaves its settings at
                // their current values, defaults or earlier reads. Inside a present element every
                // attribute is required. Values are assigned as they are read, so a failure part
                // way through leaves the earlier groups already updated.
                subel2 = subel.Element("Vessel");
                if (subel2 != null)
                {
                    // The value from ReadFileDbl is narrowed to float to match the thickness
                    // properties.
                    this.VesselThick = (float)Flaresim.generics.ReadFileDbl(subel2.Attribute("Thick").Value);
                    this.VesselColour = Flaresim.fswIsoPlotOptions.GetColour(subel2.Attribute("Colour").Value);
                }
                subel2 = subel.Element("TitleText");
                if (subel2 != null)
                {
                    this.TitleTextFont = Flaresim.fswIsoPlotOptions.GetFontName(subel2.Attribute("Font").Value);
                    this.TitleTextFontSize = Convert.ToInt32(subel2.Attribute("Size").Value);
                    this.TitleTextFontStyle = subel2.Attribute("Style").Value;
                    // Only the exact text "Yes" turns the flag on; "yes", "True" or any other
                    // value gives false.
                    if (subel2.Attribute("Display").Value == "Yes") { this.TitleDisplay = true; }
                    else { this.TitleDisplay = false; }
                }
                subel2 = subel.Element("Dimension");
                if (subel2 != null)
                {
                    this.DimensionThick = (float)Flaresim.generics.ReadFileDbl(subel2.Attribute("Thick").Value);
                    this.DimensionColour = Flaresim.fswIsoPlotOptions.GetColour(subel2.Attribute("Colour").Value);
                    this.DimensionFont = Flaresim.fswIsoPlotOptions.GetFontName(subel2.Attribute("Font").Value);
                    this.DimensionFontSize = Convert.ToInt32(subel2.Attribute("Size").Value);
                    this.DimensionFontStyle = subel2.Attribute("Style").Value;
                }
                subel2 = subel.Element("LabelText");
                if (subel2 != null)
                {
                    if (subel2.Attribute("Display").Value == "Yes") { this.LabelDisplay = true; }
                    else { this.LabelDisplay = false; }
                    this.LabelFont = Flaresim.fswIsoPlotOptions.GetFontName(subel2.Attribute("Font").Value);
                    this.LabelFontSize = Convert.ToInt32(subel2.Attribute("Size").Value);
                    this.LabelFontStyle = subel2.Attribute("Style").Value;
                }

                subel2 = subel.Element("MinLL");
                if (subel2 != null)
                {
                    if (subel2.Attribute("Display").Value == "Yes") { this.MinLLDisplay = true; }
                    else { this.MinLLDisplay = false; }

                    this.MinLLThick = (float)Flaresim.generics.ReadFileDbl(subel2.Attribute("Thick").Value);
                    this.MinLLColour = Flaresim.fswIsoPlotOptions.GetColour(subel2.Attribute("Colour").Value);
                }
                subel2 = subel.Element("NormLL");
                if (subel2 != null)
                {
                    if (subel2.Attribute("Display").Value == "Yes") { this.NormLLDisplay = true; }
                    else { this.NormLLDisplay = false; }

                    this.NormLLThick = (float)Flaresim.generics.ReadFileDbl(subel2.Attribute("Thick").Value);
                    this.NormLLColour = Flaresim.fswIsoPlotOptions.GetColour(subel2.Attribute("Colour").Value);
                }
                subel2 = subel.Element("MaxLL");
                if (subel2 != null)
                {
                    if (subel2.Attribute("Display").Value == "Yes") { this.MaxLLDisplay = true; }
                    else { this.MaxLLDisplay = false; }

                    this.MaxLLThick = (float)Flaresim.generics.ReadFileDbl(subel2.Attribute("Thick").Value);
                    this.MaxLLColour = Flaresim.fswIsoPlotOptions.GetColour(subel2.Attribute("Colour").Value);
                }

            }
            catch (fsexFlaresimException ex)
            {
                // Exceptions of the fsexFlaresimException type pass on as the same object rather
                // than being wrapped again.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing attribute or a bad number, becomes an
                // fsexFileException with the original as its inner exception.
                throw new fsexFileException("Unknown error reading drum layout preferences", ex);
            }
        }
        /// <summary>
        /// Appends a new PlotArea element to El without removing any that already exists. Calling
        /// it twice on the same parent gives two PlotArea children, and XmlRead then reads only the
        /// first one.
        /// </summary>
        public void XmlSave(XElement El)
        {
            // Saves the contents of this object to an Xml element

            try
            {
                XElement subel = null;
                XElement subel2 = null;

                // Plot area bounds are attributes on PlotArea itself, and each group becomes a
                // child element of it, matching the layout XmlRead expects.
                subel = new XElement("PlotArea",
                    new XAttribute("X1", Flaresim.generics.SaveFileValue(this._plotArea.XMin)),
                    new XAttribute("X2", Flaresim.generics.SaveFileValue(this._plotArea.XMax)),
                    new XAttribute("Y1", Flaresim.generics.SaveFileValue(this._plotArea.YMin)),
                    new XAttribute("Y2", Flaresim.generics.SaveFileValue(this._plotArea.YMax))
                    );

                subel2 = new XElement("Vessel");
                subel2.Add(new XAttribute("Thick", Flaresim.generics.SaveFileValue(this.VesselThick)));
                // Color.Name gives the colour's name for named colours such as "DimGray"; for
                // colours built from ARGB values it gives a hexadecimal string instead.
                subel2.Add(new XAttribute("Colour", this.VesselColour.Name));
                subel.Add(subel2);

                subel2 = new XElement("TitleText");
                // A null font or style string makes the XAttribute constructor throw
                // ArgumentNullException, which the final catch reports as a save error.
                subel2.Add(new XAttribute("Font", this.TitleTextFont));
                subel2.Add(new XAttribute("Size", this.TitleTextFontSize.ToString()));
                subel2.Add(new XAttribute("Style", this.TitleTextFontStyle));
                if (this.TitleDisplay == true)
                { subel2.Add(new XAttribute("Display", "Yes")); }
                else
                { subel2.Add(new XAttribute("Display", "No")); }
                subel.Add(subel2);

                subel2 = new XElement("Dimension");
                subel2.Add(new XAttribute("Thick", Flaresim.generics.SaveFileValue(this.DimensionThick)));
                subel2.Add(new XAttribute("Colour", this.DimensionColour.Name));
                subel2.Add(new XAttribute("Font", this.DimensionFont));
                subel2.Add(new XAttribute("Size", this.DimensionFontSize.ToString()));
                subel2.Add(new XAttribute("Style", this.DimensionFontStyle));
                subel.Add(subel2);

                subel2 = new XElement("LabelText");
                // Attribute order differs from TitleText here, but XmlRead looks attributes up by
                // name, so the order has no effect.
                if (this.LabelDisplay == true)
                { subel2.Add(new XAttribute("Display", "Yes")); }
                else
                { subel2.Add(new XAttribute("Display", "No")); }
                subel2.Add(new XAttribute("Font", this.LabelFont));
                subel2.Add(new XAttribute("Size", this.LabelFontSize.ToString()));
                subel2.Add(new XAttribute("Style", this.LabelFontStyle));
                subel.Add(subel2);

                subel2 = new XElement("MinLL");
                if (this.MinLLDisplay == true)
                { subel2.Add(new XAttribute("Display", "Yes")); }
                else
                { subel2.Add(new XAttribute("Display", "No")); }
                subel2.Add(new XAttribute("Thick", Flaresim.generics.SaveFileValue(this.MinLLThick)));
                subel2.Add(new XAttribute("Colour", this.MinLLColour.Name));
                subel.Add(subel2);

                subel2 = new XElement("NormLL");
                if (this.NormLLDisplay == true)
                { subel2.Add(new XAttribute("Display", "Yes")); }
                else
                { subel2.Add(new XAttribute("Display", "No")); }
                subel2.Add(new XAttribute("Thick", Flaresim.generics.SaveFileValue(this.NormLLThick)));
                subel2.Add(new XAttribute("Colour", this.NormLLColour.Name));
                subel.Add(subel2);

                subel2 = new XElement("MaxLL");
                if (this.MaxLLDisplay == true)
                { subel2.Add(new XAttribute("Display", "Yes")); }
                else
                { subel2.Add(new XAttribute("Display", "No")); }
                subel2.Add(new XAttribute("Thick", Flaresim.generics.SaveFileValue(this.MaxLLThick)));
                subel2.Add(new XAttribute("Colour", this.MaxLLColour.Name));
                subel.Add(subel2);

                // The PlotArea element is fully built before it is attached, so if any step above
                // throws, El is left unchanged.
                El.Add(subel);
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Failures that are not fsexFlaresimException are wrapped with the original kept
                // as the inner exception, as in XmlRead.
                throw new fsexFileException("Unknown error saving drum layout preferences", ex);
            }
        }
    }
}
