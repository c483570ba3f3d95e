/*
 * Keeps an ordered list of tip objects for a case and keeps one lazily created grid window in step
 * with them. Changes flow through Add, Remove and the Added/Deleted/Renamed callbacks into
 * UpdateView, which refreshes only the parts of the window named by the scope, and only while the
 * window is shown. It also loads and saves the tips as XML and writes a summary grid to a file. A
 * chart shows one selected time-based result for every tip that is active for calculation. Two
 * settings, plot visibility and plotted variable, call back into this class when they change.
 */
namespace Flaresim
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.Windows.Forms;

    using Flaresim.ErrorHandling;

    #endregion

    /// <summary>
    /// Collection of Tips
    /// </summary>
    public class fswTips
            : fswObjColln, IEnumerable
    {
        /// <summary>
        /// Tips in insertion order; this order sets the summary and window columns, the save order
        /// and the order GetNextObject walks.
        /// </summary>
        private List<fswTip> _tips;
        /// <summary>
        /// Window created on the first ViewData call and then reused; null until then, which makes
        /// UpdateView do nothing.
        /// </summary>
        private viewTips _tipsView;

        /// <summary>
        /// Plot visibility setting, starting false; NotifyDynPlot is passed as its change callback.
        /// </summary>
        private boolvalue _dynShowDynPlot;
        private stringvalue _dynSelectedVar;

        /// <summary>
        /// Both settings get this collection as owner and one of its Notify methods as callback, so
        /// changing either refreshes the results part of the window.
        /// </summary>
        public fswTips(fswObj Case)
                : base(Case, "Tips")
        {
            _tips = new List<fswTip>();
            this._dynShowDynPlot = new boolvalue(this, false, this.NotifyDynPlot, false);
            // Starts at "HP Mass Flow" with a pipe-separated list of choices. CreatePlot passes
            // the chosen text to each tip's GetResults and uses it as the Y axis title, so every
            // choice must be a name the tips accept.
            this._dynSelectedVar = new stringvalue(this, "HP Mass Flow", "HP Mass Flow|LP Mass Flow|Temperature|Mole Weight|Lower Heating Value|Velocity|Mach Number|Calc. F Factor|Volume Flow|Heat Release", this.NotifyPlotVar, false);
        }



        /// <summary>
        /// Iterator through all the objects in the collection. Used by save
        /// </summary>
        /// <returns>Iterator object</returns>
        public override System.Collections.IEnumerable ObjIterator()
        {
            // Yields the live list in order, so the collection must not change while a save walks
            // it.
            foreach (fswTip atip in _tips)
            {
                yield return atip;
            }
        }

        /// <summary>
        /// Searches by Name, not Key, and returns the tip after the match. With "Tip 1" and "Tip
        /// 2", "Tip 1" gives "Tip 2", and "Tip 2" gives null because index 2 reaches Count.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_tips.Count() == 0)
            {
                return null;
            }

            // A null or empty Previous starts the walk at the first tip.
            if (Previous == null || Previous == "")
            {
                return _tips[0];
            }

            // A name not in the list falls through to null, which also ends the walk.
            for (int index = 0; index < _tips.Count(); ++index)
            {
                if (_tips[index].Name == Previous)
                {
                    ++index;
                    if (index >= _tips.Count())
                    {
                        return null;
                    }
                    else
                    {
                        return _tips[index];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The number of Tips in the collection
        /// </summary>
        /// <returns>Number of Tips as count</returns>
        public override int Count()
        {
            return _tips.Count();
        }

        /// <summary>
        /// Remove a Tip from the collection. Does nothing if the Tip does not
        /// exist
        /// </summary>
        /// <param name="ObjKey">Key of the Tip to remove</param>
        /// <returns>Removed Tip, as object</returns>
        public fswTip Remove(string ObjKey)
        {
            // GetTip gives null for an unknown key, and List.Remove(null) then returns false, so
            // nothing is changed and null is returned.
            fswTip ttip = GetTip(ObjKey);
            if (_tips.Remove(ttip))
            {
                // The case is told only after the tip has left the list, then the whole window is
                // refreshed.
                GetCase().RemoveItem(ttip);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return ttip;
            }

            return null;
        }

        /// <summary>
        /// Give an iterator through the collection of Tips
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Hands out the list's own enumerator; adding or removing a tip during a foreach makes
            // the next MoveNext throw.
            return _tips.GetEnumerator();
        }

        /// <summary>
        /// Add a Tip to the collection. Does nothing if the Tip already exists
        /// </summary>
        /// <param name="NewTip">Tip to add</param>
        public void Add(fswTip NewTip)
        {
            // Keys must be unique, and a second tip with the same Key is silently ignored. Names
            // are not checked here, which is why GetNewName exists.
            if (_tips.FindAll(t => t.Key == NewTip.Key).Count() == 0)
            {
                _tips.Add(NewTip);
                // The tip is in the list before GetCase().AddItem runs, so anything that call
                // triggers already sees it. A references refresh (with column rebuild) comes
                // first, then a full refresh follows.
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                GetCase().AddItem(NewTip);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }

        /// <summary>
        /// Give the Tip that is associated with the supplied key, if the key is
        /// recognised
        /// </summary>
        /// <param name="Key">Key of the requested Tip</param>
        /// <returns>Tip reference as object. Null returned if key not recognised</returns>
        public fswTip GetTip(string Key)
        {
            // First match by Key; Add keeps keys unique, so at most one tip matches.
            List<fswTip> ttips = _tips.FindAll(t => t.Key == Key);
            if (ttips.Count() > 0)
            {
                return ttips[0];
            }

            return null;
        }

        /// <summary>
        /// Return the fsw Tip that has the supplied specified name
        /// </summary>
        /// <param name="TheName">Tip name to search for</param>
        /// <returns>Tip reference as object, null if the name not recognised</returns>
        public fswTip GetTipName(string TheName)
        {
            // Names are not forced to be unique here, so the first tip in list order with that
            // name wins.
            List<fswTip> ttips = _tips.FindAll(t => t.Name == TheName);
            if (ttips.Count() > 0)
            {
                return ttips[0];
            }

            return null;
        }

        /// <summary>
        /// Give a name that is not already used
        /// </summary>
        /// <returns>The new name</returns>
        public string GetNewName()
        {
            // Tries "Tip 1", "Tip 2" and so on, and returns the first name no tip uses. With "Tip
            // 1" and "Tip 3" present it returns "Tip 2". The loop ends because the list is finite.
            int pad = 1;
            string newname;
            while (1 == 1)
            {
                newname = "Tip " + pad.ToString();
                if (_tips.FindAll(t => t.Name == newname).Count == 0)
                {
                    break;
                }

                pad++;
            }

            return newname;
        }

        /// <summary>
        /// Counts tips with IsActiveForCalc set. This is the same test CreatePlot uses to pick
        /// which tips get a series.
        /// </summary>
        public int ActiveTipCount
        {
            get
            {
                int tcount = 0;
                foreach (fswTip atip in _tips)
                {
                    if (atip.IsActiveForCalc)
                    {
                        tcount++;
                    }
                }

                return tcount;
            }
        }

        /// <summary>
        /// Exposes the setting object itself, so a caller changes its value there and NotifyDynPlot
        /// fires.
        /// </summary>
        public boolvalue DynamicOutputPlot
        {
            get
            {
                return _dynShowDynPlot;
            }
        }

        /// <summary>
        /// The chosen plot variable; its Value drives CreatePlot.
        /// </summary>
        public stringvalue DynamicResultVar
        {
            get
            {
                return _dynSelectedVar;
            }
        }

        /// <summary>
        /// Display results about the object in some appropriate fashion. Also called to generate
        /// the views when in graphical mode
        /// </summary>
        /// <returns>Window to store as a 'child' in a tree view</returns>
        public override Control ViewData()
        {
            // The first call builds the window and also stores it in the base _fswView, which is
            // what is returned.
            if (_tipsView == null)
            {
                _tipsView = new viewTips(this);
                _fswView = _tipsView;
            }
            else if (!_tipsView.Visible || _tipsView.WindowState == FormWindowState.Minimized)
            {
                // A hidden or minimised window got no updates, because UpdateView skips it. So
                // every part is rebuilt before it is shown again, columns first so the later
                // updates have a column per tip.
                _tipsView.UpdateColumns(_tips.Count);
                _tipsView.UpdateReferences();
                _tipsView.UpdateData();
                _tipsView.UpdateResults();
                _tipsView.UpdateStatus();
            }

            // Show is called on every path, so repeated calls bring back the same window and never
            // make a second one.
            _tipsView.Show();
            return _fswView;
        }

        /// <summary>
        /// Something with a tip has changed so update the Views appropriately
        /// </summary>
        /// <param name="Scope">Range of view to update</param>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // With no window, or a hidden or minimised one, nothing is refreshed. ViewData catches
            // up when the window is shown again.
            if (_tipsView == null)
            {
                return;
            }

            if (!_tipsView.Visible || _tipsView.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            // Columns are rebuilt only for changes raised by this collection with references or
            // all scope. A change raised by another object never changes the column count.
            if (Source == this)
            {
                if (Scope == globals.fswUpdateViewEnum.uvReferences || Scope == globals.fswUpdateViewEnum.uvAll)
                {
                    _tipsView.UpdateColumns(_tips.Count);
                }
            }

            // Each later block runs for its own scope or for uvAll, so uvAll refreshes references,
            // data, results and status in that order.
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences)
            {
                _tipsView.UpdateReferences();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _tipsView.UpdateData();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
            {
                _tipsView.UpdateResults();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
            {
                _tipsView.UpdateStatus();
            }
        }

        /// <summary>
        /// Tell the collection of tips that the results are no longer available. Often relayed by other objects
        /// </summary>
        /// <param name="Local">True if this object is the one that needs to clear its results and pass the message on, false if it has
        /// already cleared itself</param>
        public override void ClearResults(bool Local)
        {
            // Does nothing while the case reports InRecall, so loading a file does not wipe the
            // results flag that XmlRead sets.
            if (GetCase().InRecall) return;
            // The results view is refreshed only on the change from valid to invalid, so repeated
            // calls cost nothing.
            if (_resultsok == true)
            {
                _resultsok = false;
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }

            // With Local true, this object is where the clear began. It refreshes its own status
            // and the owner's, then passes the clear up with false, which marks that this object
            // has already cleared itself.
            if (Local == true)
            {
                this.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                this.Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// A new object of some descriptor has been added so update the view appropriately
        /// </summary>
        /// <param name="TheObj">Object added</param>
        public override void AddedObject(fswObj TheObj)
        {
            // Type.GetType by full name matches only that exact class; a derived type would not
            // match. Stacks, fluids and assist fluids are the objects tips refer to, and each
            // causes a full refresh.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswFluid"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswAssistFluid"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }

        /// <summary>
        /// An object of some descriptor has been deleted so update the view appropriately
        /// </summary>
        /// <param name="TheObj">Object deleted</param>
        public override void DeletedObject(fswObj TheObj)
        {
            // Deleting a referenced object refreshes only the reference choices. Columns are
            // rebuilt too, because Source is this.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswFluid"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswAssistFluid"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
        }

        /// <summary>
        /// An object of some descriptor has been renamed so update the view appropriately
        /// </summary>
        /// <param name="TheObj">Object renamed</param>
        public override void RenamedObject(fswObj TheObj)
        {
            // A renamed tip refreshes data. A renamed stack or fluid refreshes only the reference
            // lists that show its name.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswTip"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswFluid"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswAssistFluid"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
        }

        /// <summary>
        /// Read the Tips data from file
        /// </summary>
        /// <param name="El">Parent xml element</param>
        public void XmlRead(XElement El)
        {
            try
            {
                // Results count as valid after loading only if at least one loaded tip reports
                // ResultsOK.
                _resultsok = false;
                // Reads only direct "Tip" children of El, in file order, so column order after
                // loading follows the file.
                var tips = El.Elements("Tip").Select(tt => tt);
                foreach (var tip in tips)
                {
                    // Each tip is built with this collection's Owner, not the collection itself,
                    // as its parent.
                    fswTip newtip = new fswTip(this.Owner);

                    if (newtip != null)
                    {
                        newtip.XmlRead(tip);
                        // Add runs after the tip has read its data, because Add checks the tip's
                        // Key. A tip whose key repeats an earlier one is not added.
                        Add(newtip);
                        if (newtip.ResultsOK())
                        {
                            _resultsok = true;
                        }
                    }
                }
            }
            catch (fsexFlaresimException e)
            {
                // Errors already of the program's own exception type go up as they are; any other
                // error is wrapped as a file error with the message below.
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading Tips", e);
            }
        }

        public void RecallFixUp()
        {
            try
            {
                // Passes the fix-up to each tip in list order. Any failure, including the
                // program's own exceptions, comes back wrapped as a file error.
                foreach (fswTip atip in _tips)
                {
                    atip.RecallFixUp();
                }
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error processing Tips", e);
            }
        }

        /// <summary>
        /// Save the Tips data to file
        /// </summary>
        /// <param name="CaseName">Name of the case</param>
        /// <param name="El">Parent xml element</param>
        public void XmlSave(string CaseName, XElement El)
        {
            try
            {
                // Each tip writes itself into the same parent element, so the file holds one
                // element per tip in list order.
                foreach (fswTip atip in _tips)
                {
                    atip.XmlSave(CaseName, El);
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error saving Tips", e);
            }
        }

        /// <summary>
        /// Simple function that the dynamic output plot value calls when
        /// it is updated.
        /// </summary>
        /// <param name="Sender">The sending object</param>
        public void NotifyDynPlot(boolvalue Sender)
        {
            // Called by the plot visibility setting on change; only the results part of the window
            // is refreshed.
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        /// <summary>
        /// Notify that the plotted result variable has changed
        /// </summary>
        /// <param name="Sender">The sending object</param>
        public void NotifyPlotVar(stringvalue Sender)
        {
            // Called by the plot variable setting on change, so the window can show the new
            // variable.
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        public void InitialiseSummary(C1.Win.C1FlexGrid.C1FlexGrid TheGrid)
        {
            // Initialise the C1FlexGrid
            TheGrid.Cols.Count = Count() + 2; // First column then 1 per item
            // Column 0 holds labels, column 1 units, and each tip takes a column from 2. With 3
            // tips, Count()+2 gives 5 columns. There are 24 rows: headers at 0, 6 and 12, status
            // at 23.
            TheGrid.Rows.Count = 24;
            // Only the first two columns are sized here; tip columns get their width in the loop
            // at the end.
            TheGrid.Cols[0].Width = 130;
            TheGrid.Cols[1].Width = 100;

            TheGrid[0, 0] = "Name & Type Data";
            // Header rows take the header style, and the header range is set across columns 0 and
            // 1 as well.
            TheGrid.Rows[0].Style = grids.HeaderStyle;
            var cr = TheGrid.GetCellRange(0, 0, 0, 1);
            cr.Style = grids.HeaderStyle;
            TheGrid[1, 0] = "Type";
            TheGrid[2, 0] = "Seal Type";
            TheGrid[3, 0] = "On Stack";
            TheGrid[4, 0] = "F Factor Method";
            TheGrid[5, 0] = "Specified F Factor";

            // Label cells under each header are set back to normal style so they do not inherit
            // the header style.
            cr = TheGrid.GetCellRange(1, 0, 5, 0);
            cr.Style = TheGrid.Styles.Normal;
            TheGrid[6, 0] = "Input Data";
            TheGrid.Rows[6].Style = grids.HeaderStyle;
            cr = TheGrid.GetCellRange(6, 0, 6, 1);
            cr.Style = grids.HeaderStyle;
            TheGrid[7, 0] = "Tip Diameter";
            TheGrid[8, 0] = "Burner Opening";
            TheGrid[9, 0] = "Riser Diameter";
            TheGrid[10, 0] = "Primary Fluid";
            TheGrid[11, 0] = "Primary Mass Flow";
            cr = TheGrid.GetCellRange(7, 0, 11, 0);
            cr.Style = TheGrid.Styles.Normal;
            TheGrid[12, 0] = "Results";
            TheGrid.Rows[12].Style = grids.HeaderStyle;
            cr = TheGrid.GetCellRange(12, 0, 12, 1);
            cr.Style = grids.HeaderStyle;
            TheGrid[13, 0] = "Exit Velocity";
            TheGrid[14, 0] = "Exit Mach";
            TheGrid[15, 0] = "Volume Flow";
            TheGrid[16, 0] = "Calc F Factor";
            TheGrid[17, 0] = "Heat Release";
            TheGrid[18, 0] = "Flame Length";
            TheGrid[19, 0] = "API Flame Length";
            TheGrid[20, 0] = "Noise";
            TheGrid[21, 0] = "Stack Back Pres. Static";
            TheGrid[22, 0] = "Stack Back Pres. Total";
            TheGrid[23, 0] = "Status";
            cr = TheGrid.GetCellRange(13, 0, 23, 0);
            cr.Style = TheGrid.Styles.Normal;

            // Gives every tip column, from index 2 to Count()+1, the same width as the units
            // column.
            for (int i = 2; i < Count() + 2; i++)
            {
                TheGrid.Cols[i].Width = 100;
            }
        }

        public void CSSaveSummary(string SaveRoot, csAction TheAction)
        {
            // Builds the output path by plain concatenation. Root "out/", FileName "tips" and
            // Option "csv" give "out/tips.csv", and Option is also passed to SaveGrid as the
            // format.
            string SaveName = SaveRoot + TheAction.FileName + "." + TheAction.Option;

            // Create the grid
            C1.Win.C1FlexGrid.C1FlexGrid dspgrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            // The grid is built off screen with the same layout as the window summary; the loop
            // below fills one column per tip.
            InitialiseSummary(dspgrid);

            // Rows that hold text or choices have no unit and get an empty string.
            dspgrid[1, 1] = "";
            dspgrid[2, 1] = "";
            dspgrid[3, 1] = "";
            dspgrid[4, 1] = "";
            // Column 1 holds the current display unit symbol for each numeric row. Each
            // UpdateValue call below reads that cell back as its unit, so values and symbols
            // always agree.
            dspgrid[5, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
            dspgrid[7, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            dspgrid[8, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
            dspgrid[9, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            dspgrid[10, 1] = "";
            dspgrid[11, 1] = fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
            dspgrid[13, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            dspgrid[14, 1] = fswFlaresim.UnitMgr.UnitLess.InterfaceUnit.Symbol;
            dspgrid[15, 1] = fswFlaresim.UnitMgr.VolumeFlow.InterfaceUnit.Symbol;
            dspgrid[16, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
            dspgrid[17, 1] = fswFlaresim.UnitMgr.Power.InterfaceUnit.Symbol;
            dspgrid[18, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            dspgrid[19, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            dspgrid[20, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            dspgrid[21, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
            dspgrid[22, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
            // Starts at 1 and goes up before use, so the first tip lands in column 2, matching
            // InitialiseSummary.
            int ccount = 1;
            foreach (fswTip atip in _tips)
            {
                ccount = ccount + 1;
                dspgrid[0, ccount] = atip.Name;
                grids.UpdateString(dspgrid, 1, ccount, atip.TipTypeString);
                grids.UpdateString(dspgrid, 2, ccount, atip.SealTypeString);
                grids.UpdateString(dspgrid, 3, ccount, atip.OnStackString);
                grids.UpdateString(dspgrid, 4, ccount, atip.FFactorMethodString);
                // A specified F factor is written only when the tip's method text is exactly "User
                // Specified"; any other method leaves the cell empty.
                if (atip.FFactorMethodString.Value == "User Specified")
                {
                    grids.UpdateValue(dspgrid, 5, ccount, atip.FFactorUser, dspgrid[5, 1].ToString(), "sigfig");
                }
                else
                {
                    dspgrid[5, ccount] = "";
                }
                grids.UpdateValue(dspgrid, 7, ccount, atip.Diameter, dspgrid[7, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 8, ccount, atip.BurnerOpening, dspgrid[8, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 9, ccount, atip.RiserDiameter, dspgrid[9, 1].ToString(), "sigfig");
                grids.UpdateString(dspgrid, 10, ccount, atip.PrimaryFluidString);
                grids.UpdateValue(dspgrid, 11, ccount, atip.PrimaryMassFlow, dspgrid[11, 1].ToString(), "sigfig");

                if (atip.FFactorMethodString.Value == "User Specified")
                {
                    grids.UpdateValue(dspgrid, 5, ccount, atip.FFactorUser, dspgrid[5, 1].ToString(), "sigfig");
                }

                grids.UpdateValue(dspgrid, 13, ccount, atip.ExitVelocity, dspgrid[13, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 14, ccount, atip.MachNumber, dspgrid[14, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 15, ccount, atip.VolumeFlow, dspgrid[15, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 16, ccount, atip.FFactor, dspgrid[16, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 17, ccount, atip.HeatRelease, dspgrid[17, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 18, ccount, atip.FlameLength, dspgrid[18, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 19, ccount, atip.APIFlameLength, dspgrid[19, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 20, ccount, atip.Noise, dspgrid[20, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 21, ccount, atip.StackBackPressure, dspgrid[21, 1].ToString(), "sigfig");
                grids.UpdateValue(dspgrid, 22, ccount, atip.StackTotalBackPressure, dspgrid[22, 1].ToString(), "sigfig");

                // One-cell range for the status row, used to set both text and style.
                var cr = dspgrid.GetCellRange(23, ccount, 23, ccount);
                // An inactive tip shows as ignored whether it is ready or not; only active tips
                // are checked with IsReady.
                if (!atip.IsActive)
                {
                    cr.Data = globals.IgnoredText;
                    cr.Style = grids.StatusStyle("Ignored");
                }
                else if (atip.IsReady())
                {
                    cr.Style = grids.StatusStyle("Complete");
                    cr.Data = globals.CompleteText;
                }
                else
                {
                    cr.Style = grids.StatusStyle("InComplete");
                    cr.Data = globals.InCompleteText;
                }
            }

            // The grid is saved under the built name, with Option giving the file format.
            grids.SaveGrid(SaveName, TheAction.@Option, dspgrid);
        }

        public bool CreatePlot(C1.Win.C1Chart.C1Chart TheChart)
        {
            // The chart is reset before the check, so with no active tips it is left empty and
            // false is returned.
            TheChart.Reset();
            if (ActiveTipCount == 0)
            {
                return false;
            }

            TheChart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = System.Drawing.Color.White;
            int TipCnt = 0;
            // These keep the arrays of the last plotted tip after the loop, and their units set
            // both axis titles.
            dnumResultArray timevals = null;
            dnumResultArray resvals = null;
            C1.Win.C1Chart.ChartDataSeriesCollection seriesList = TheChart.ChartGroups[0].ChartData.SeriesList;
            seriesList.Clear();

            foreach (fswTip atip in _tips)
            {
                if (atip.IsActiveForCalc)
                {
                    // X comes from each tip's time array and Y from the array for the selected
                    // variable, both read before the series is added.
                    timevals = atip.DynResTime;
                    resvals = atip.GetResults(_dynSelectedVar.Value);
                    C1.Win.C1Chart.ChartDataSeries sd = seriesList.AddNewSeries();
                    sd.Label = atip.Name;
                    // The colour index counts only plotted tips, so series colours stay in
                    // sequence when inactive tips are skipped.
                    sd.LineStyle.Color = generics.GetAColor(TipCnt);
                    sd.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                    // The point count comes from the tip's DynNumTimeSteps, and the loop below
                    // fills exactly that many points.
                    sd.PointData.Length = atip.DynNumTimeSteps;
                    sd.LineStyle.Thickness = 2;
                    int Cnt = 0;
                    // Both arrays are switched to their interface units before indexing, matching
                    // the unit symbols later added to the axis titles.
                    timevals.SetInterfaceUnit();
                    resvals.SetInterfaceUnit();
                    for (int step = 0; step < atip.DynNumTimeSteps; step++)
                    {
                        sd.X[Cnt] = timevals[step];
                        // Unknown results are plotted as 0.0 so the line has no gaps.
                        sd.Y[Cnt] = generics.IsUnknown(resvals[step]) ? 0.0 : resvals[step];
                        Cnt++;
                    }

                    TipCnt++;
                }
            }

            // Returns false when no series was added, so callers only show a chart that has data.
            if (TipCnt == 0)
            {
                return false;
            }

            C1.Win.C1Chart.Axis yaxis = TheChart.ChartArea.AxisY;
            yaxis.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericGeneral;
            yaxis.Text = _dynSelectedVar.Value;
            // The Y title is the selected variable's text plus the unit symbol of the last result
            // array, for example "Velocity m/s" if that is the display unit.
            if (resvals != null)
            {
                yaxis.Text = yaxis.Text + " " + resvals.Quantity.InterfaceUnit.Symbol;
            }

            C1.Win.C1Chart.Axis xaxis = TheChart.ChartArea.AxisX;
            xaxis.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericGeneral;
            xaxis.Text = "Time";
            // The X title gets the time unit symbol of the last plotted tip's time array in the
            // same way.
            if (timevals != null)
            {
                xaxis.Text = xaxis.Text + " " + timevals.Quantity.InterfaceUnit.Symbol;
            }

            TheChart.Legend.Visible = true;
            TheChart.Header.Text = "Tip Dynamic Results";
            TheChart.Header.Visible = true;
            TheChart.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
            TheChart.Header.Location = new System.Drawing.Point(-1, -1);
            return true;
        }
    }
}
