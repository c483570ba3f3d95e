using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    #region Flaresim Overlay
    /// <summary>
    /// A class that describes an overlay that can be added to the output
    /// </summary>
    public class fswOverlay : fswObj
    {
        #region Member variables

        // Static variable to count new overlays
        static int _createCount = 0;

        // The orientation of the result grid based on overlay
        globals.fswGridOrientation _orientation;

        // The first axis
        fswGridAxis _axis1;

        // The second axis
        fswGridAxis _axis2;

        // The grid this overlay is referenced to
        fswRGrid _refGrid;

        // The dispersion this overlay is referenced to
        fswGDisp _refDisp;

        // The file name of the saved overlay:
        stringvalue _savedFile;

        // Indicates if stacks are to be shown on the overlay
        boolvalue _showStacks;

        // Indicates if a resize is required because the overlay was changed
        boolvalue _isResized;
        #endregion

        #region Create and Destroy
        /// <summary>
        /// Define the overlay for Flaresim
        /// </summary>
        /// <param name="TheCase">The case that owns this overlay</param>
        public fswOverlay(fswObj TheCase)
            : base(TheCase)
        {
            // Increment overlay count
            _createCount++;
            // The key comes from a process-wide counter, so it can differ from the name: the third
            // overlay made in a session is keyed "Overlay 3" even if it is named "Overlay 1".
            this._key = "Overlay " + _createCount;
            // The name is picked before this overlay joins the collection, so the search does not
            // see the overlay itself; XmlRead later replaces it with the saved name.
            this._name = ((fswCase) TheCase).Overlays.GetNewName() ;

            unitmanagermain Units = fswFlaresim.UnitMgr;

            // Default orientation
            _orientation = globals.fswGridOrientation.goXY;

            // These default titles match goXY, the orientation set above.
            this._axis1 = new fswGridAxis(this, false);
            this._axis1.Title = "Northing";

            this._axis2 = new fswGridAxis(this, false);
            this._axis2.Title = "Easting";

            this._showStacks = new boolvalue(this, false);
            this._isResized = new boolvalue(this, false);
            this._refGrid = null;
            this._refDisp = null;

            // An empty saved file means no image, and RecallFixUp and ConvertFromMetaDraw both
            // test for that.
            this._savedFile = new stringvalue(this, "");

            ((fswCase)TheCase).IsDirty = true;
        }


        #endregion

        #region Basic Methods
        /// <summary>
        /// Reports if the overlay is ready to calculate
        /// </summary>
        public override bool IsReady()
        {
            return true;
        }
        #endregion

        #region Overlay Properties

        /// <summary>
        /// Indicates the orientation of the overlay grid
        /// </summary>
        public string OrientationString
        {
            get
            {
                // Any value outside the four cases reads back as the XY text.
                switch (this._orientation)
                {
                    case globals.fswGridOrientation.goXY:
                        return "Northing-Easting";
                    case globals.fswGridOrientation.goXZ:
                        return "Elevation-Northing";
                    case globals.fswGridOrientation.goYZ:
                        return "Elevation-Easting";
                    case globals.fswGridOrientation.goDZ:
                        return "Elevation-Downwind";
                }
                return "Northing-Easting";
            }
            set
            {
                // Matching ignores case and also takes the numbers "0" to "3" as the four
                // orientations. Any other text leaves the orientation and axis titles as they
                // were.
                switch (value.ToLower())
                {
                    case ("northing-easting"):
                    case ("0"):
                        this._orientation = globals.fswGridOrientation.goXY;
                        // Axis titles are reset on every orientation change, so titles read from a
                        // file must be set after the orientation.
                        this._axis1.Title = "Northing";
                        this._axis2.Title = "Easting";
                        break;
                    case ("elevation-northing"):
                    case ("1"):
                        this._orientation = globals.fswGridOrientation.goXZ;
                        this._axis1.Title = "Elevation";
                        this._axis2.Title = "Northing";
                        break;
                    case ("elevation-easting"):
                    case ("2"):
                        this._orientation = globals.fswGridOrientation.goYZ;
                        this._axis1.Title = "Elevation";
                        this._axis2.Title = "Easting";
                        break;
                    case ("elevation-downwind"):
                    case ("3"):
                        this._orientation = globals.fswGridOrientation.goDZ;
                        this._axis1.Title = "Elevation";
                        this._axis2.Title = "Downwind";
                        break;
                }
            }
        }

        /// <summary>
        /// Indicates the first grid axis
        /// </summary>
        public fswGridAxis Axis1
        {
            get
            {
                return this._axis1;
            }
        }
        /// <summary>
        /// Indicates the second grid axis
        /// </summary>
        public fswGridAxis Axis2
        {
            get
            {
                return this._axis2;
            }
        }

        /// <summary>
        /// The grid this overlay is referenced to
        /// </summary>
        public fswRGrid ReferenceGrid
        {
            get { return this._refGrid; }
        }

        /// <summary>
        /// The dispersion this overlay is referenced to
        /// </summary>
        public fswGDisp ReferenceDisp
        {
            get { return this._refDisp; }
        }

        /// <summary>
        /// The file name of the file that contains the overlay
        /// </summary>
        public stringvalue SavedFile
        {
            get { return this._savedFile; }
        }

        /// <summary>
        /// A flag that indicates if stacks are to be shown
        /// </summary>
        public boolvalue ShowStacks
        {
            get
            {
                return _showStacks;
            }
            set
            {
                // Setting a new flag object refreshes the view; changing the value inside the
                // existing object does not pass through here.
                _showStacks = value;
                this.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Is set if the overlay has a new image
        /// </summary>
        public boolvalue IsResized
        {
            get
            {
                return this._isResized;
            }
        }
        #endregion
        #region Xml Methods
        /// <summary>
        /// Read a overlay from the XML 
        /// </summary>
        /// <param name="El">The Element</param>
        public void XmlRead(XElement El)
        {

            try
            {
                // Reading replaces the name generated in the constructor.
                this._name = (string)El.Attribute("Name");
                // Orientation is read first because setting it overwrites both axis titles; the
                // titles read below then take precedence.
                this.OrientationString = generics.ReadString(El, "Orientation", "Northing-Easting");

                // First axis details

            
                XElement a = El.Element("Axis1");
                // A missing axis element keeps the defaults set by the orientation.
                if (a != null)
                {
                    this._axis1.Title = generics.ReadString(a, "Title", "Northing");


                    this._axis1.MinValue.XmlRead(a, "MinDim", true);
                    this._axis1.MaxValue.XmlRead(a, "MaxDim", true);
                }

                a = El.Element("Axis2");
                if (a != null)
                {
                    this._axis2.Title = generics.ReadString(a, "Title", "Easting");


                    this._axis2.MinValue.XmlRead(a, "MinDim", true);
                    this._axis2.MaxValue.XmlRead(a, "MaxDim", true);
                }

                this._showStacks.XmlRead(El, "ShowStacks", true, false);


                // The stored path may be from another machine or folder; RecallFixUp resolves it
                // after the case is loaded.
                this._savedFile.XmlRead(El, "SavedFile", true);




            }
            catch (fsexFlaresimException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading overlay", e);
            }



        }
        /// <summary>
        /// Fix up invoked after the case is read in
        /// </summary>
        public void RecallFixUp()
        {

            // With no saved file there is no image and nothing to resolve.
            if (_savedFile.Value != "")
            {
                // Replaces the stored path with the location found relative to the case.
                _savedFile.Value = generics.SearchForFile(this.GetCase(), _savedFile.Value);
            }
 
        }

        /// <summary>
        /// Converts from FSG legacy file format to new format
        /// </summary>
        /// <returns>The name of the converted file, or empty on failure</returns>
        public string ConvertFromMetaDraw()
        {
            // Check and read in image
            if (!new FileInfo(Application.StartupPath + "\\FSWOverlay.exe").Exists)
            {
                // The conversion needs the external helper tool, which is looked for in the
                // application folder.
                new fsexFlaresimException("FSWOverlay.exe program required to convert Flaresim overlay files is not installed.");
                return ("");
            }

            // Check .Net Framework 3.5 installed
            if (generics.CheckNet3_5() != true)
            {
                new fsexFlaresimException("Unable to convert Flaresim Overlay File.\n Requires .Net Framework 3.5");
                return ("");
            }

            // The saved path is resolved again here because conversion may run without RecallFixUp
            // having been called first.
            this._savedFile.Value = this._savedFile.Value == "" ? "" : generics.SearchForFile(this.GetCase(), this._savedFile.Value);
            if (this._savedFile.Value != "")
            {
                // The path is lowercased, so the .fsoe and .png names made from it are lowercase
                // too. For example "Plant\A.FSG" becomes "plant\a.fsoe".
                string fn = this._savedFile.Value.ToLower();
                if (fn.EndsWith(".fsg"))
                {
                    // Replace acts on every occurrence, not only the end: "x.fsg.d\a.fsg" would
                    // become "x.fsoe.d\a.fsoe".
                    fn = fn.Replace(".fsg", ".fsoe");
                }
                else if (fn.EndsWith(".fso"))
                {
                    fn = fn.Replace(".fso", ".fsoe");
                }
                else
                {
                    new fsexFlaresimException("Unable to convert Flaresim Overlay File.\n Unexpected file name");
                    return ("");
                }

                // Two steps: first write the .fsoe XML holding the old file's bytes, then run the
                // helper on it to produce the .png.
                if (this.ExportFSOEFile(fn) == true)
                {
                    return this.ConvertFSOEFile(fn);
                }
                else
                {
                    new fsexFlaresimException("Unable to convert Flaresim Overlay File.\n Failed to export FSOE file");
                    return ("");
                }

            }
            return "";
        }

        /// <summary>
        /// Export the overlay as a FSOE file
        /// </summary>
        private bool ExportFSOEFile(string FName)
        {

            // Any failure, including a missing source file, gives false rather than an exception.
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                XmlWriter x = XmlWriter.Create(FName, settings);
                x.WriteStartDocument();

                // The layout written here (name, orientation, two axes each with a title and min
                // and max, then ImageData) is what the helper tool reads.
                x.WriteStartElement("FSWOverlay");
                x.WriteAttributeString("Name", this._name);

                x.WriteElementString("Orientation", this.OrientationString);

                x.WriteStartElement("Axis1");
                x.WriteElementString("Title", this._axis1.Title);

                this._axis1.MinValue.XmlSave(x, "MinDim");
                this._axis1.MaxValue.XmlSave(x, "MaxDim");

                x.WriteEndElement();

                x.WriteStartElement("Axis2");
                x.WriteElementString("Title", this._axis2.Title);

                this._axis2.MinValue.XmlSave(x, "MinDim");
                this._axis2.MaxValue.XmlSave(x, "MaxDim");

                x.WriteEndElement();

                // The original legacy file is embedded as it stands, as base64 inside ImageData.
                System.IO.FileStream fs = new System.IO.FileStream(this._savedFile.Value, System.IO.FileMode.Open);
                x.WriteStartElement("ImageData");

                Byte[] buf = new Byte[500];
                int i;

                // Reads stop at the first short read. A 1200-byte file is read as 500, 500 and 200
                // bytes; a 1000-byte file needs a final read of 0 bytes, which writes nothing.
                do
                {
                    i = fs.Read(buf, 0, 500);
                    x.WriteBase64(buf, 0, i);
                } while (i >= 500);

                fs.Close();

                x.WriteEndElement();
                // The two end calls close ImageData and then the FSWOverlay root.
                x.WriteEndElement();
                x.WriteEndDocument();
                x.Flush();
                x.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Converts a FSoe file to PNG format
        /// </summary>
        /// <param name="FName">The Filename</param>
        /// <returns>The name of the PNG file, or empty on failure</returns>
        private string ConvertFSOEFile(string FName)
        {
            try
            {
                string Folder = Application.StartupPath;

                Process CmdProcess = new Process();
                CmdProcess.StartInfo.WorkingDirectory = Folder;
                // The tool is started with the quoted .fsoe path as its only argument.
                CmdProcess.StartInfo.UseShellExecute = true;
                CmdProcess.StartInfo.FileName = new FileInfo(Path.Combine(Folder, "FSWOverlay.exe")).FullName;
                CmdProcess.StartInfo.Arguments = "\"" + FName + "\"";
                CmdProcess.Start();
                // This blocks the calling thread until the tool exits.
                CmdProcess.WaitForExit();

                // The result is only the name derived from the input, "a.fsoe" becoming "a.png";
                // an error while starting the tool gives an empty string.
                return FName.Replace(".fsoe", ".png");
            }
            catch
            {
                return "";
            }
        }

        #endregion


    }
    #endregion

    #region Flaresim Overlays
    /// <summary>
    /// This defines a collection of fswOverlay objects
    /// </summary>
    public class fswOverlays : fswObjColln, System.Collections.IEnumerable
    {
        // Local variable to define structure
        System.Collections.Generic.List<fswOverlay> _overlays;

        #region Basic Methods

        /// <summary>
        /// Create a collection of overlays
        /// </summary>
        /// <param name="Case">The case that owns this collection</param>
        public fswOverlays(fswObj Case): base(Case, "Overlays")
        {
            _overlays = new List<fswOverlay>();
        }

        /// <summary>
        /// Return the item iterator for use in "foreach" loops
        /// </summary>
        public override System.Collections.IEnumerable ObjIterator()
        {
            foreach (fswOverlay o in this._overlays)
            {
                yield return o;
            }
        }

        /// <summary>
        /// Remove the overlay that matches a particual key from the collection
        /// </summary>
        /// <param name="ObjKey">The key to remove</param>
        /// <returns>The overlay that was removed</returns>
        public fswOverlay Remove(string ObjKey)
        {
            // An unknown key gives null, List.Remove returns false, and the method returns null.
            fswOverlay o = this.GetOverlay(ObjKey);

            // Remove it
            if (this._overlays.Remove(o))
            {
                // Remove it from the names 
                ((fswCase) this.GetCase()).RemoveItem(o);

                return o;
            }

            return null;
        }
        /// <summary>
        /// Return the enumerator for use in "foreach" loops
        /// </summary>
        /// <returns>The overlay enumerator</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._overlays.GetEnumerator();
        }


        /// <summary>
        /// Gets the object in the collection after the given one
        /// </summary>
        /// <param name="Previous">The one before</param>
        /// <returns>the next overlay</returns>
        public override fswObj GetNextObject(string Previous)
        {
            // Stepping matches by Name; passing the last name or an unknown name returns null.
            if (this.Count() == 0)
            {
                return null;
            }

            if (Previous == null || Previous == "")
            {
                return this._overlays[0];
            }

            for (int i = 0; i < this.Count(); i++)
            {
                if (this._overlays[i].Name == Previous)
                {
                    i++;
                    if (i >= this.Count())
                    {
                        return null;
                    }
                    else
                    {
                        return this._overlays[i];
                    }
                }
            }

            return null;
        }
        #endregion

        #region Overlay Properties
        /// <summary>
        /// The count of items in the collection
        /// </summary>
        public override int Count()
        {
            return this._overlays.Count<fswOverlay>();
        }

        /// <summary>
        /// Add a new overlay to the collection
        /// </summary>
        /// <param name="NewOverlay">The new overlay to add</param>
        public void Add(fswOverlay NewOverlay)
        {
            // Check for same key
            int OldCount = this._overlays.FindAll(o => o.Key == NewOverlay.Key).Count<fswOverlay>();
            // A duplicate key is ignored and is not entered in the case name lookup either.
            if (OldCount == 0)
            {
                this._overlays.Add(NewOverlay);

                // Add to the name lookup
                ((fswCase) this.GetCase()).AddItem(NewOverlay, false);
            }
        }

        /// <summary>
        /// Get a overlay from the collection based on its key
        /// </summary>
        /// <param name="Key">The key to match</param>
        /// <returns>The Overlay</returns>
        public fswOverlay GetOverlay(string Key)
        {
            System.Collections.Generic.List<fswOverlay> o = this._overlays.FindAll(
                delegate(fswOverlay lo)
                {
                    return lo.Key == Key;
                }
                );

            if (o.Count() > 0)
            {
                return o[0];
            }

            return null;
        }

        /// <summary>
        /// Get a overlay from the collection based on its name
        /// </summary>
        /// <param name="Name">The name to match</param>
        /// <returns>The overlay</returns>
        public fswOverlay GetOverlayName(string Name)
        {
            System.Collections.Generic.List<fswOverlay> o = this._overlays.FindAll(
                delegate(fswOverlay lo)
                {
                    return lo.Name == Name;
                }
                );

            if (o.Count() > 0)
            {
                return o[0];
            }

            return null;
        }

        /// <summary>
        /// Gets a name for a new overlay that is unique in the collection
        /// </summary>
        /// <returns>The new name</returns>
        public string GetNewName()
        {
            // Returns the lowest free number: with only "Overlay 2" present this gives "Overlay
            // 1", and with 1 and 2 present it gives "Overlay 3".
            int i = 1;
            string retVal;

            // The loop always ends, because a finite list cannot hold every number.
            for (retVal = "Overlay " + i; ; retVal = "Overlay " + i)
            {
                if (this._overlays.FindAll(delegate(fswOverlay o) { return o.Name == retVal; }).Count == 0)
                {
                    break;
                }
                i++;
            }

            return retVal;
        }
        #endregion
        #region Xml Methods
        /// <summary>
        /// Read a collection of overlays from the XML 
        /// </summary>
        /// <param name="El">The Element</param>

        public void XmlRead(XElement El)
        {

            try
            {
                // Here we need to loop through all of the "overlay" child elements
                foreach (XElement sp in El.Elements("Overlay").Select(sp => sp))
                {

                    // Create the new overlay
                    fswOverlay TheOverlay = new fswOverlay(this.Owner);

                    if (TheOverlay != null)
                    {
                        // Now read in the overlay
                        TheOverlay.XmlRead(sp);

                        // Add this to the collection
                        this.Add(TheOverlay);

                    }
                }
                // Set only when every element has been read without an exception.
                this._resultsok = true;

            }
            catch (fsexFlaresimException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading overlays", e);
            }


        }
        /// <summary>
        /// Fix up invoked after all overlays are read in
        /// </summary>
        public void RecallFixUp()
        {
            try
            {
                // First do recall fix up
                foreach (fswOverlay o in this.GetCase().Overlays)
                {
                    // Saved file paths are resolved only after the whole case is loaded, because
                    // the search is made relative to the case.
                    o.RecallFixUp();
                }

              
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error processing overlays", e);
            }
        }
        /// <summary>
        /// Save collection of overlays to the XML; nothing is written
        /// </summary>
        /// <param name="FolderName">Folder to store results in</param>
        /// <param name="El">The Element</param>
        public void XmlSave(string FolderName, XElement El)
        {

        }
        #endregion
    }
    #endregion

}
