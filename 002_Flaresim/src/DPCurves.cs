/*
 * Keeps the DPCurve objects read from an XML file whose path comes from the DPCurves preference,
 * with names kept unique and the names joined by '|' in DPCurveText. ReadDPCurvesFile loads the
 * file and hands its DPCurve_Definitions root to XmlRead, which builds each curve and adds it
 * through Add. SaveCurve fills a curve from an fswTip and writes it into the same file, either as
 * a new DPCurve node or over the children of the node with that name. Each list change made by
 * this class refreshes DPCurveText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Flaresim.ErrorHandling;


namespace Flaresim
{
    public class DPCurves
    {
        #region member variables

        /// <summary>
        /// Add and SaveCurve keep curve names unique. The list is also exposed through DPCurveList,
        /// and changes made through that property do not refresh DPCurveText.
        /// </summary>
        private readonly List<DPCurve> _DPCurveList;
        private string _DPCurveText;
        #endregion


        #region Constructor

        public DPCurves()
        {
            _DPCurveList = new List<DPCurve>();
        }
        #endregion

        #region Properties

        public List<DPCurve> DPCurveList
        {
            get { return _DPCurveList; }
        }
        
        public string DPCurveText
        {
            get { return _DPCurveText; }      
        }

        /// <summary>
        /// A preference that contains a backslash is taken as a full path. Anything else is treated
        /// as a file name and joined to AppFolderPath and globals.FSWAppFolder.
        /// </summary>
        public string DPCurvesFile
        {
            get
            {
                if (fswFlaresim.Preferences.DPCurves.Contains("\\"))
                {
                    return fswFlaresim.Preferences.DPCurves;
                }
                else
                {
                    return fswFlaresim.AppFolderPath + globals.FSWAppFolder + fswFlaresim.Preferences.DPCurves;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the curve only when exactly one curve has that name. No match, or several curves
        /// sharing the name, gives null.
        /// </summary>
        public DPCurve GetDPCurve(string CurveName)
        {
            List<DPCurve> matches = _DPCurveList.FindAll(c => c.CurveName == CurveName);

            switch (matches.Count)
            {
                case 1:       return matches[0];
                default:      return null;
            }
        }

        /// <summary>
        /// Returns one value per point, in list order: "TipDP" gives tip drops, "SealDP" gives seal
        /// drops, and any other valType gives the flows. The name must match exactly one curve for
        /// DPC to be non-null.
        /// </summary>
        public double[] GetCurveValArray(string curveName, string valType)
        {
            DPCurve DPC = GetDPCurve(curveName);
            List<double> ValList = new List<double>();

            foreach (DPCurve.DpData TheData in DPC.DPData)
            {
                if (valType == "TipDP")
                {
                    ValList.Add(TheData.TipDP);
                }
                else if (valType == "SealDP")
                {
                    ValList.Add(TheData.SealDP);
                }
                else
                {
                    ValList.Add(TheData.MassFlow);
                }
            }
            
            return ValList.ToArray(); 
        }

        public void ReadDPCurvesFile()
        {
            //Reads the DP curve data file, filling the list of curves.

            try
            {
                XDocument MyDPCurvesFile = XDocument.Load(DPCurvesFile);

                if (MyDPCurvesFile != null)
                {
                    XElement MyDPCs = MyDPCurvesFile.Element("DPCurve_Definitions");
                    if (MyDPCs != null)
                    {
                        XmlRead(MyDPCs);
                    }
                    else
                    {
                        throw new fsexFlaresimException(string.Format("Unable to find any DPCurve data in {0}", fswFlaresim.Preferences.DPCurves));
                    }
                }
                else
                {
                    throw new fsexFlaresimException("Fatal Error, unable to find DPCurves file");
                }
            }
            catch (fsexFlaresimException EX)
            {
                 // Only fsexFlaresimException is caught and rewrapped here; exceptions of other
                 // types from loading or parsing reach the caller unchanged.
                 throw new fsexFlaresimException("Fatal Error, unable to read DPCurves file", EX);              
            }
                    
        }

        public void XmlRead(XElement El)
        {
            try
            {
                // Does not clear the list first, so a second call keeps the earlier curves. A
                // curve whose name is already present is built and then dropped by Add, so the
                // first one read wins. A missing Name or Type attribute ends the loop and is
                // rethrown as fsexFileException, with the curves read before it still in the list.
                foreach (XElement xn in El.Elements("DPCurve").Select(xc => xc))
                {

                    DPCurve TheTipCurve = new DPCurve(xn.Attribute("Name").Value, xn.Attribute("Type").Value);
                    TheTipCurve.XmlRead(xn);
                    Add(TheTipCurve);
                }

            }
            catch (Exception EX)
            {
                throw new fsexFileException("Unknown error reading DPCurves:Tip curve", EX);
            }

        }

        /// <summary>
        /// A curve whose name is already present is ignored without error; adding a second "A"
        /// leaves both the list and DPCurveText unchanged.
        /// </summary>
        public void Add(DPCurve NewCurve)
        {
            if (_DPCurveList.FindAll(c => c.CurveName == NewCurve.CurveName).Count == 0)
            {
                _DPCurveList.Add(NewCurve);
                UpdateDPCurveText();
            }
        }

        /// <summary>
        /// Joins the names in list order with '|', so curves A, B and C give "A|B|C"; an empty list
        /// gives "".
        /// </summary>
        private void UpdateDPCurveText()
        {
            if (_DPCurveList.Count == 0)
            {
                _DPCurveText = "";
                return;
            }

            _DPCurveText = _DPCurveList[0].CurveName;

            for (int i = 1; i < _DPCurveList.Count; i++)
            {
                _DPCurveText = _DPCurveText + "|" + _DPCurveList[i].CurveName;
            }
        }






        /// <summary>
        /// Works on both the in-memory list and the file, and saves the file only after every
        /// earlier step has succeeded.
        /// </summary>
        public DPCurve SaveCurve(fswTip TheTip, DPCurve TheCurve, string TheName)
        {
            // The count before any addition, which the catch block uses to detect a curve added
            // during this call.
            int OriginalCount = _DPCurveList.Count;
            try
            {
                //1. Load the file
                XDocument DPCurveData = XDocument.Load(DPCurvesFile);
                if (DPCurveData == null)
                {
                    throw new fsexFileException(string.Format("Unable to open {0}", DPCurvesFile));
                }

                XElement DPCurveRoot = DPCurveData.Element("DPCurve_Definitions");

                if (DPCurveRoot == null)
                {
                    throw new fsexFlaresimException(string.Format("{0} does not appear to contain DP Data", DPCurvesFile));
                }

                // Whether this is a new curve is decided by the in-memory list, not by the file.
                DPCurve TheDPCurve = GetDPCurve(TheName);

                if (TheDPCurve == null)
                {
                    //Curve isn't currently in the file, so will need to add it.
                    TheDPCurve = new DPCurve(TheName, "User");
                    TheDPCurve.UpdateFromTip(TheTip);
                    // Added directly rather than through Add, because the null lookup has already
                    // shown the name is absent.
                    _DPCurveList.Add(TheDPCurve);
                    UpdateDPCurveText();


                    //Create and add the data
                    XElement NewDPCurveNode = new XElement("DPCurve", new XAttribute("Name", TheName), new XAttribute("Type", TheDPCurve.CurveType));
                    // XmlSave fills in the children, while the Name and Type attributes are
                    // already set on the node itself.
                    TheDPCurve.XmlSave(NewDPCurveNode);
                    DPCurveRoot.Add(NewDPCurveNode);
                  

                }
                else
                {
                    //Curve exists, need to update it.
                    TheDPCurve.UpdateFromTip(TheTip);

                    // Takes the first DPCurve node whose Name matches. XmlSave then replaces its
                    // children and leaves its attributes, so the Type attribute in the file is not
                    // rewritten.
                    var DPCurveList = DPCurveRoot.Elements("DPCurve").Select(xc => xc);
                    XElement TheDPCurveXElement = null;
                    foreach (XElement XMLCurve in DPCurveList)
                    {
                        // A node without a Name attribute throws here, and control goes to the
                        // catch block.
                        if (XMLCurve.Attribute("Name").Value == TheName)
                        {
                            TheDPCurveXElement = XMLCurve;
                            break;
                        }
                    }

                    if (TheDPCurveXElement == null)
                    {
                        throw new fsexFlaresimException(string.Format("Unable to update existing curve {0}", TheName));
                    }

                    TheDPCurve.XmlSave(TheDPCurveXElement);
                }

                DPCurveData.Save(DPCurvesFile);

                return TheDPCurve;

            }
            catch (Exception EX)
            {
                // In this method a new curve is always appended last, so removing the last entry
                // undoes this call's addition and keeps the list in line with the unsaved file.
                if (_DPCurveList.Count > OriginalCount)
                {
                    _DPCurveList.RemoveAt(_DPCurveList.Count - 1);
                    UpdateDPCurveText();
                }
                new fsexFileException(string.Format("Unable to save DP curve {0} to {1}", TheName, DPCurvesFile), EX);
                // On failure the caller gets back the curve it passed in.
                return TheCurve;
            }

        }



        #endregion
    }
}
