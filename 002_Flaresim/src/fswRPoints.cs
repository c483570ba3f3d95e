/*
 * Keeps a case's receptor points in an ordered list, registers each added or removed point with
 * the case, and keeps a viewRPoints window, a summary grid file and a dynamic results chart in
 * step with that list. Points are found by Key or by Name, and the first match wins. UpdateView
 * refreshes the view only when it exists, is visible and not minimised, and the case is not
 * calculating, so ViewData does a full refresh when a hidden view is shown again. XmlRead rebuilds
 * the list from ReceptorPoint elements through Add, and RecallFixUp then runs a second pass over
 * the loaded points. Two bound values, a plot flag and a selected result variable, trigger a
 * results refresh when changed and drive CreatePlot.
 */
using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using System.Drawing;
using System.Windows.Forms;

using fsEx = Flaresim.ErrorHandling;
using fsGlb = Flaresim.globals;

namespace Flaresim
{   
    /// <summary>
    /// Exposes the same list both through ObjIterator for the base collection and through
    /// IEnumerable for plain foreach use.
    /// </summary>
    public class fswRPoints : fswObjColln, IEnumerable
    {
        /// <summary>
        /// Insertion order matters: it sets the order of iteration, GetNextObject, summary grid
        /// columns and the plot colour given to each series.
        /// </summary>
        private List<fswRPoint> _rPoints;
        /// <summary>
        /// Null until ViewData first runs; while it is null, UpdateView returns at once and nothing
        /// is refreshed.
        /// </summary>
        private viewRPoints _rpointsView;
       
        private boolvalue _dynShowDynPlot;
        private stringvalue _dynSelectedVar;        
      
        #region Constructors

        public fswRPoints(fswObj Case)
            : base(Case, "Points")
        {
            _rPoints = new List<fswRPoint>();
                      
            // Starts false; each change calls NotifyDynPlot, which refreshes the results part of
            // the view.
            _dynShowDynPlot = new boolvalue(this, false, new boolvalue.notifyUpdate(this.NotifyDynPlot), false);
            // Defaults to "Radiation" with the pipe-separated choices shown; the chosen text is
            // passed to each point's GetResults in CreatePlot, and each change calls
            // NotifyPlotVar.
            _dynSelectedVar = new stringvalue(this, "Radiation", "Radiation|Temperature|Noise|NoiseA|Average Noise|Concentration|Thermal Dose", new stringvalue.notifyUpdate(this.NotifyPlotVar), false);
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Yields lazily from the live list, so adding or removing points while a caller is still
        /// iterating makes the List enumerator throw.
        /// </summary>
        public override IEnumerable ObjIterator()
        {
            foreach (fswRPoint rPoint in _rPoints)
            {
                yield return rPoint;
            }
        }

        /// <summary>
        /// An unknown key makes GetRPoint return null, the List.Remove call then finds nothing, and
        /// the method returns null without touching the case or the view.
        /// </summary>
        public fswRPoint Remove(string ObjKey)
        {
            fswRPoint lRP = this.GetRPoint(ObjKey);
            if (_rPoints.Remove(lRP))
            {
                this.GetCase().RemoveItem(lRP);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return lRP;
            }
            return null;
            
        }
        public IEnumerator GetEnumerator()
        {
            return _rPoints.GetEnumerator();
        }
        
        /// <summary>
        /// Walks the list by Name. Null or empty returns the first point, and an unknown name or
        /// the last name returns null. With "Point 1" and "Point 2", passing "Point 1" gives Point
        /// 2 and passing "Point 2" gives null. With duplicate names, the first match decides.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (this._rPoints.Count() == 0)
            {
                return null;
            }
            else if (Previous == null || Previous == "")
            {
                return _rPoints[0];
            }
            else
            {
                for (int i = 0; i < this._rPoints.Count(); i++)
                {
                    if (this._rPoints[i].Name == Previous)
                    {
                        // Moves the index to the entry after the match; the method returns on this
                        // pass, so the loop never goes on with the changed index.
                        i++;
                        if (i >= this._rPoints.Count())
                        {
                            return null;
                        }
                        else
                        {
                            return _rPoints[i];
                        }
                    }
                }
                return null;
            }
        }
          
        public override int Count()
        {
            return _rPoints.Count();
        }
      
        /// <summary>
        /// A point whose Key is already present is silently ignored. Otherwise the view first gets
        /// a references update, which also resizes its columns to the new count, and gets a full
        /// refresh only after the case has registered the point.
        /// </summary>
        public void Add(fswRPoint NewPoint)
        {
            if (_rPoints.FindAll(p => p.Key == NewPoint.Key).Count() == 0)
            {
                _rPoints.Add(NewPoint);
                this.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);

                this.GetCase().AddItem(NewPoint);
                this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }
        /// <summary>
        /// Returns the first point with this Key, or null when none matches.
        /// </summary>
        public fswRPoint GetRPoint(string Key)
        {
            List<fswRPoint> lResult = _rPoints.FindAll(p => p.Key == Key);
            if (lResult.Count() > 0)
            {
                return lResult[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same as GetRPoint, but matches on Name; names are not forced unique here, so only the
        /// first match is returned.
        /// </summary>
        public fswRPoint GetRPointName(string Name)
        {
            List<fswRPoint> lResult = _rPoints.FindAll(p => p.Name == Name);
            if (lResult.Count() > 0)
            {
                return lResult[0];
            }
            else
            {
                return null;
            }
        }
        public string GetNewName()
        {
            return this.GetNewName(null);
        }
        /// <summary>
        /// Returns the lowest "Point n", counting from 1, that no other point uses. Passing the
        /// point being renamed lets it keep or reuse its own name. With Point 1 and Point 3
        /// present, the result is "Point 2".
        /// </summary>
        public string GetNewName(fswRPoint exclude)
        {
            string lName;
            int lCount = 1;
            do
            {
                lName = "Point " + lCount.ToString();
                if (_rPoints.FindAll(p => (p.Name == lName && p != exclude)).Count == 0)
                {
                    break;
                }
                ++lCount;
            } while (true);
            return lName;

        }
        /// <summary>
        /// Picks the first colour in the preferred list that the fewest points use. lCount is the
        /// usage count being searched for, starting at 0. With Red and LawnGreen used once and no
        /// others used, the first pass finds Blue. If all 18 are used once and Red twice, the pass
        /// for 0 fails and the pass for 1 returns LawnGreen. Colours outside the list are not
        /// counted.
        /// </summary>
        public string GetNewColourName()
        {
            List<string> lPrefColours = new List<string>() { "Red", "LawnGreen", "Blue", "Magenta", "Goldenrod", "DeepSkyBlue", "Maroon", "DarkOliveGreen", "DarkOrange", "Aquamarine", "DarkOrchid", "Green", "LightCoral", "Gray", "DarkGoldenrod", "Black", "Yellow", "LightPink" };

            int lCount = 0;
            string lColour = "Red";
            do
            {
                foreach (string lName in lPrefColours)
                {
                    if (_rPoints.FindAll(p => p.ColourName == lName).Count == lCount)
                    {
                        lColour = lName;
                        // Sentinel: the loop's pre-increment turns -2 into -1, which ends the
                        // do-while. A failed pass instead raises lCount to the next usage count,
                        // and that count always reaches the lowest usage of some colour.
                        lCount = -2;
                        break;
                    }
                }
            } while (++lCount >= 0) ;

            return lColour;

        }

        /// <summary>
        /// Counts only IsActive points; CreatePlot returns false early when this is zero.
        /// </summary>
        public int ActiveRPointCount
        {
            get
            {
                int lCount = 0;
                foreach (fswRPoint lRPoint in _rPoints)
                {
                    if (lRPoint.IsActive)
                    {
                        lCount++;
                    }
                }
                return lCount;
            }
        }

        /// <summary>
        /// Exposed so the view can bind to and change the plot flag; a change calls NotifyDynPlot.
        /// </summary>
        public boolvalue DynamicOutputPlot { get { return _dynShowDynPlot; } }
        /// <summary>
        /// Exposed so the view can bind to the selected result variable; a change calls
        /// NotifyPlotVar.
        /// </summary>
        public stringvalue DynamicResultVar { get { return _dynSelectedVar; } }
       
        #endregion

        #region View

        /// <summary>
        /// A visible view is already kept current by UpdateView, so a full refresh is needed only
        /// when a hidden or minimised view is shown again. While hidden or minimised, UpdateView
        /// skips all updates.
        /// </summary>
        public override Control ViewData()
        {            
            // On first use the view is created and also stored in the base _fswView field, which
            // is what the method returns.
            if (_rpointsView == null)
            {
                _rpointsView = new viewRPoints(this);                
                _fswView = _rpointsView;
            }
            else
            {
                if (!_rpointsView.Visible || _rpointsView.WindowState == FormWindowState.Minimized)
                {
                    // Columns are resized to the current point count before references, data,
                    // results and status are filled in, the same order a full UpdateView uses.
                    _rpointsView.UpdateColumns(this._rPoints.Count);
                    _rpointsView.UpdateReferences();
                    _rpointsView.UpdateData();
                    _rpointsView.UpdateResults();
                    _rpointsView.UpdateStatus();
                }
            }

            _rpointsView.Show();

            return _fswView;
           
        }

        /// <summary>
        /// Each scope maps to one view update, and uvAll runs all of them. Only a call whose Source
        /// is this collection also resizes columns, and only for uvReferences or uvAll; calls from
        /// other sources refresh content on the existing columns.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_rpointsView == null) { return; }
            // No refresh happens here while the case is calculating.
            if (this.GetCase().IsCalculating) { return; }
            if (!_rpointsView.Visible || _rpointsView.WindowState == FormWindowState.Minimized) { return; }

            if (Source == this)
            {
                if (Scope == globals.fswUpdateViewEnum.uvReferences || Scope == globals.fswUpdateViewEnum.uvAll)
                {
                    _rpointsView.UpdateColumns(this._rPoints.Count);
                }

            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences)
            {
                _rpointsView.UpdateReferences();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _rpointsView.UpdateData();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
            {
                _rpointsView.UpdateResults();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
            {
                _rpointsView.UpdateStatus();
            }

        }
    
        /// <summary>
        /// Does nothing during recall. The results view is refreshed only when results were marked
        /// OK before, so repeated clears do no extra view work. A local clear also refreshes status
        /// here and on the Owner, then clears the Owner with Local set to false.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (this.GetCase().InRecall) {return;}
            
            bool lOldStatus = this._resultsok;
                      
            if (lOldStatus)
            {
                _resultsok = false;
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }
        #endregion

        #region Events
        public override void RenamedObject(fswObj TheObj)
        {
            // Compares the exact runtime type found by name, so only objects whose type is exactly
            // fswRPoint trigger the data refresh.
            if (TheObj.GetType() == System.Type.GetType("Flaresim.fswRPoint"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }
        #endregion

        #region IO

        /// <summary>
        /// _resultsok is cleared first and set again if any loaded point reports ResultsOK. Each
        /// point goes through Add, so a point whose Key repeats an earlier one is dropped, and
        /// every kept point is registered with the case. Flaresim exceptions pass through; any
        /// other error is wrapped as a file exception.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {              
                this._resultsok = false;
                foreach (XElement XRPoint in (from rp in El.Elements("ReceptorPoint") select rp))
                {
                    fswRPoint newPoint = new fswRPoint(Owner, false);
                    if (newPoint != null)
                    {
                        newPoint.XmlRead(XRPoint);
                        this.Add(newPoint);
                        if (newPoint.ResultsOK()) { this._resultsok = true; }
                    }
                }

            }
            catch (fsEx.fsexFlaresimException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsEx.fsexFileException("Unknown error reading Receptor Points", e);
            }
        }

        /// <summary>
        /// Runs each loaded point's own fix-up in list order. Unlike XmlRead and XmlSave, any
        /// exception here, Flaresim ones included, is wrapped as a file exception.
        /// </summary>
        public void RecallFixUp()
        {
            try
            {
                foreach (fswRPoint rp in this._rPoints)
                {
                    rp.RecallFixUp();
                }         
      
            }
            catch (Exception e) { throw new fsEx.fsexFileException("Unknown error processing Receptor Points", e); }
        }
       
        /// <summary>
        /// Each point writes itself into the same parent element, in list order, with the case name
        /// passed through.
        /// </summary>
        public void XmlSave(string CaseName, XElement El)
        {
            try
            {                   
                foreach (fswRPoint rp in _rPoints)
                {
                    rp.XmlSave(CaseName, El);
                }                                              
            }
            catch (fsEx.fsexFlaresimException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsEx.fsexFileException("Unknown error saving Receptor Points", e);
            }
        }

        public void NotifyDynPlot(boolvalue Sender)
        {
            this.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        public void NotifyPlotVar(stringvalue Sender)
        {
            this.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }



        /// <summary>
        /// Lays out a 28-row summary: column 0 holds labels, column 1 holds units, and columns 2 up
        /// to Count()+1 hold one point each. Header rows are 0, 5, 12, 18 and 26. CSSaveSummary
        /// writes into these fixed row numbers, so moving a row here means changing both methods.
        /// </summary>
        public void InitialiseSummary(C1FlexGrid TheGrid)
        {

            // initialse the grid
            TheGrid.Cols.Count = Count() + 2;

            // rows
            TheGrid.Rows.Count = 28;

            TheGrid.Cols[0].Width = 130;
            TheGrid.Cols[1].Width = 100;
            TheGrid[0, 0] = "Name & Location";
            TheGrid.Rows[0].Style = grids.HeaderStyle;
            CellRange lRange = TheGrid.GetCellRange(0, 0, 0, 1);
            lRange.Style = grids.HeaderStyle;
            TheGrid[1, 0] = "Northing"; TheGrid[2, 0] = "Easting"; TheGrid[3, 0] = "Elevation";
            TheGrid[4, 0] = "Relative To";
            lRange = TheGrid.GetCellRange(1, 0, 4, 0);
            lRange.Style = TheGrid.Styles.Normal;


            TheGrid[5, 0] = "Properties";
            TheGrid.Rows[5].Style = grids.HeaderStyle;
            lRange = TheGrid.GetCellRange(5, 0, 5, 1);
            lRange.Style = grids.HeaderStyle;

            TheGrid[6, 0] = "Emissivity"; TheGrid[7, 0] = "Absorbtivity";
            TheGrid[8, 0] = "Mass/Area"; TheGrid[9, 0] = "Mass Cp"; 
            TheGrid[10, 0] = "Area Ratio"; TheGrid[11, 0] = "Initial Temp.";
            lRange = TheGrid.GetCellRange(6, 0, 11, 0);
            lRange.Style = TheGrid.Styles.Normal;


            TheGrid[12, 0] = "Constraints";
            TheGrid.Rows[12].Style = grids.HeaderStyle;
            lRange = TheGrid.GetCellRange(12, 0, 12, 1);
            lRange.Style = grids.HeaderStyle;


            TheGrid[13, 0] = "Max Radiation";
            TheGrid[14, 0] = "Max Avg Noise";
            TheGrid[15, 0] = "Max Noise";
            TheGrid[16, 0] = "Max Noise A";
            TheGrid[17, 0] = "Max Temperature";
            lRange = TheGrid.GetCellRange(13, 0, 17, 0);
            lRange.Style = TheGrid.Styles.Normal;

            TheGrid[18, 0] = "Results";
            TheGrid.Rows[18].Style = grids.HeaderStyle;
            lRange = TheGrid.GetCellRange(18, 0, 18, 1);
            lRange.Style = grids.HeaderStyle;


            TheGrid[19, 0] = "Radiation";
            TheGrid[20, 0] = "Avg Noise";
            TheGrid[21, 0] = "Noise";
            TheGrid[22, 0] = "Noise A";
            TheGrid[23, 0] = "Temperature";
            TheGrid[24, 0] = "Concentration";
            TheGrid[25, 0] = "Status";
            lRange = TheGrid.GetCellRange(19, 0, 25, 0);
            lRange.Style = TheGrid.Styles.Normal;
            // Despite its name, r indexes columns: it sets the width of each point column,
            // starting at 2.
            for (int r = 2; r < Count() + 2; r++)
            {
                TheGrid.Cols[r].Width = 100;
            }

            TheGrid[26, 0] = "Display";
            TheGrid.Rows[26].Style = grids.HeaderStyle;
            lRange = TheGrid.GetCellRange(26, 0, 26, 1);
            lRange.Style = grids.HeaderStyle;
            TheGrid[27, 0] = "Colour";            
            lRange = TheGrid.GetCellRange(27, 0, 27, 0);
            lRange.Style = TheGrid.Styles.Normal;
        }



        /// <summary>
        /// The file name is built by plain joining, with no separator added. A root of "out_", a
        /// file name of "Points" and an option of "csv" give "out_Points.csv". The grid is built in
        /// memory and never shown.
        /// </summary>
        public void CSSaveSummary(string SaveRoot, csAction TheAction)
        {
            string lFileName = SaveRoot + TheAction.FileName + "." + TheAction.Option;

            C1FlexGrid lTheGrid = new C1FlexGrid();
            InitialiseSummary(lTheGrid);

            // Column 1 gets each row's interface unit symbol. The value calls below read it back
            // as a string, so every row must have its unit set here before the loop.
            lTheGrid[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            lTheGrid[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            lTheGrid[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            lTheGrid[6, 1] = fswFlaresim.UnitMgr.UnitLess.InterfaceUnit.Symbol;
            lTheGrid[7, 1] = fswFlaresim.UnitMgr.UnitLess.InterfaceUnit.Symbol;
            lTheGrid[8, 1] = fswFlaresim.UnitMgr.MassPerArea.InterfaceUnit.Symbol;
            lTheGrid[9, 1] = fswFlaresim.UnitMgr.MassCP.InterfaceUnit.Symbol;
            lTheGrid[10, 1] = fswFlaresim.UnitMgr.UnitLess.InterfaceUnit.Symbol;
            lTheGrid[11, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
            lTheGrid[13, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
            lTheGrid[14, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            lTheGrid[15, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            lTheGrid[16, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            lTheGrid[17, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;


            lTheGrid[19, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
            lTheGrid[20, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            lTheGrid[21, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            lTheGrid[22, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            lTheGrid[23, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
            lTheGrid[24, 1] = fswFlaresim.UnitMgr.MoleFraction.InterfaceUnit.Symbol;

            // Starts at 1 and is incremented before use, so the first point lands in column 2,
            // matching InitialiseSummary.
            int i = 1;
            foreach (fswRPoint rpt in _rPoints)
            {
                i++;
                lTheGrid[0, i] = rpt.Name;
                // Each value is written with its row's unit symbol from column 1 and the "sigfig"
                // format tag.
                grids.UpdateValue(lTheGrid, 1, i, rpt.Location.X, lTheGrid[1, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 2, i, rpt.Location.Y, lTheGrid[2, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 3, i, rpt.Location.Z, lTheGrid[3, 1].ToString(), "sigfig");
                // Relative To shows only the reference point's name, not a number with a unit.
                lTheGrid[4, i] = rpt.Location.ReferencePoint.Name;
                grids.UpdateValue(lTheGrid, 6, i, rpt.Emissivity, lTheGrid[6, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 7, i, rpt.Absorbtivity, lTheGrid[7, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 8, i, rpt.MassPerUnitArea, lTheGrid[8, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 9, i, rpt.CP, lTheGrid[9, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 10, i, rpt.AreaRatio, lTheGrid[10, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 11, i, rpt.InitialTemperature, lTheGrid[11, 1].ToString(), "sigfig");

                grids.UpdateValue(lTheGrid, 13, i, rpt.MaxRadiation, lTheGrid[13, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 14, i, rpt.MaxAverageNoise, lTheGrid[14, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 15, i, rpt.MaxNoise, lTheGrid[15, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 16, i, rpt.MaxNoiseA, lTheGrid[16, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 17, i, rpt.MaxTemperature, lTheGrid[17, 1].ToString(), "sigfig");


                grids.UpdateValue(lTheGrid, 19, i, rpt.Radiation, lTheGrid[19, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 20, i, rpt.AverageNoise, lTheGrid[20, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 21, i, rpt.Noise, lTheGrid[21, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 22, i, rpt.NoiseA, lTheGrid[22, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 23, i, rpt.Temperature, lTheGrid[23, 1].ToString(), "sigfig");
                grids.UpdateValue(lTheGrid, 24, i, rpt.Concentration, lTheGrid[24, 1].ToString(), "sigfig");

                // Status row: an inactive point shows as ignored even if it is ready, and only
                // active points are checked with IsReady.
                CellRange lRange = lTheGrid.GetCellRange(25, i, 25, i);
                if (!rpt.IsActive)
                {
                    lRange.Data = fsGlb.IgnoredText;
                    lRange.Style = grids.StatusStyle("Ignored");
                }
                else if (rpt.IsReady())
                {
                    lRange.Style = grids.StatusStyle("Complete");
                    lRange.Data = fsGlb.CompleteText;
                }
                else
                {
                    lRange.Style = grids.StatusStyle("InComplete");
                    lRange.Data = fsGlb.InCompleteText;
                }
            }

            // The option doubles as the file extension and as the format argument passed to
            // SaveGrid.
            grids.SaveGrid(lFileName, TheAction.Option, lTheGrid);
        }




        #endregion

        #region Plot

        /// <summary>
        /// Always resets the chart, then returns false when no point is active. Otherwise it adds
        /// one XY series per active point, with time on X and the selected variable on Y, and
        /// returns true. Inactive points take no colour index, so colours follow plotted order
        /// rather than list order.
        /// </summary>
        public bool CreatePlot(C1.Win.C1Chart.C1Chart TheChart)
        {
            TheChart.Reset();

            if (this.ActiveRPointCount == 0) { return false; }


            TheChart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = Color.White;

            int lPlotCount = 0;
            int lIndex;
            dnumResultArray lDynTime = null; dnumResultArray lPlotVar = null;
            ChartDataSeriesCollection lSeriesCollection = TheChart.ChartGroups[0].ChartData.SeriesList;
            lSeriesCollection.Clear();
            foreach (fswRPoint lRPoint in this._rPoints)
            {
                if (lRPoint.IsActive)
                {
                    lDynTime = lRPoint.DynTime;
                    // The selected variable text, such as "Radiation", picks which result array
                    // this point supplies.
                    lPlotVar = lRPoint.GetResults(_dynSelectedVar.Value);
                    ChartDataSeries lSeries = lSeriesCollection.AddNewSeries();
                    lSeries.Label = lRPoint.Name;
                    lSeries.LineStyle.Color = generics.GetAColor(lPlotCount);
                    lSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                    // Each series is sized from its own point's step count, so points may plot
                    // different numbers of steps.
                    lSeries.PointData.Length = lRPoint.DynNumTimeSteps;
                    lSeries.LineStyle.Thickness = 2;
                    lIndex = 0;
                    // Both arrays are switched to interface units before their values are copied,
                    // so the plotted numbers match the unit symbols added to the axis titles
                    // below.
                    lDynTime.SetInterfaceUnit(); lPlotVar.SetInterfaceUnit();
                    for (int t = 0; t < lRPoint.DynNumTimeSteps; t++)
                    {
                        lSeries.X[lIndex] = lDynTime[t];
                        lSeries.Y[lIndex] = lPlotVar[t];
                        lIndex++;
                    }
                    lPlotCount++;
                }
            }
            if (lPlotCount == 0) { return false; }

            Axis l_yAxis = TheChart.ChartArea.AxisY;
            l_yAxis.AnnoFormat = FormatEnum.General;
            l_yAxis.Text = _dynSelectedVar.Value;
            // Axis units come from the last plotted point's arrays; all series share one pair of
            // axis titles.
            if (lPlotVar != null) { l_yAxis.Text = l_yAxis.Text + " " + lPlotVar.Quantity.InterfaceUnit.Symbol; }
            Axis l_xAxis = TheChart.ChartArea.AxisX;
            l_xAxis.AnnoFormat = FormatEnum.General;
            l_xAxis.Text = "Time";
            if (lDynTime != null) { l_xAxis.Text = l_xAxis.Text + " " + lDynTime.Quantity.InterfaceUnit.Symbol; }

            lIndex = 0;

            TheChart.Legend.Visible = true;



            // The header and legend are set only after the series are in place, and the legend
            // takes its entries from each series label, which is the point name.
            TheChart.Header.Text = "Receptor Point Dynamic Results";
            TheChart.Header.Visible = true;
            TheChart.Header.Compass = CompassEnum.North;
            TheChart.Header.Location = new Point(-1, -1);

            return true;
        }


        #endregion

    }

}
