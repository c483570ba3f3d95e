using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;
using System.Linq;

namespace Flaresim
{
    /// <summary>
    /// Receptor Grid Collection
    /// </summary>
    public class fswRGrids : fswObjColln, System.Collections.IEnumerable
    {
        //Runtime Data
        private List<fswRGrid> _rGrids;

        /// <summary>
        /// fswRGrids Constructor
        /// </summary>
        /// <param name="Case">Owner Case</param>
        public fswRGrids(fswObj Case)
            : base(Case, "Grids")
        {
            _rGrids = new List<fswRGrid>();
        }

        #region fswObjColln Members

        /// <summary>
        /// iterator to next RGrid
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerable ObjIterator()
        {
            foreach (fswRGrid gr in _rGrids)
            {
                yield return gr;
            }
        }

        /// <summary>
        /// Get next object in class.  Use pass null to get first, what is returned from
        /// this enumeration constitutes the enumeration.
        /// </summary>
        /// <param name="Previous">previous object pointer (call with null to get first)
        /// </param>
        /// <returns>next object (null will be returned to signal end)</returns>
        public override fswObj GetNextObject(string Previous)
        {
            // Grids are walked by Name, not Key. With duplicate names the walk always resumes
            // after the first match, so a later duplicate is never returned. An unknown Previous
            // also ends the walk with null.
            if (_rGrids.Count() == 0)
            {
                return null;
            }
            else if (Previous == null || Previous == "")
            {
                return _rGrids[0];
            }
            for (int idx = 0; idx < _rGrids.Count(); idx++)
            {
                if (_rGrids[idx].Name == Previous)
                {
                    idx++;
                    if (idx >= _rGrids.Count())
                    {
                        return null;
                    }
                    else
                    {
                        return _rGrids[idx];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Number of receptor grids in class
        /// </summary>
        /// <returns></returns>
        public override int Count()
        {
            return _rGrids.Count();
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Remove receptor grid by key
        /// </summary>
        /// <param name="ObjKey">Key of object to remove</param>
        /// <returns>Grid removed</returns>
        public fswRGrid Remove(string ObjKey)
        {
            fswRGrid gr = GetRGrid(ObjKey);
            // When the key is not found, gr is null. List.Remove(null) then returns false, so the
            // case is left untouched and null is returned.
            if (_rGrids.Remove(gr))
            {
                // The grid must leave both this list and the case's item register, or the case
                // keeps a stale reference.
                GetCase().RemoveItem(gr);
                return gr;
            }
            return null;
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerator
        /// </summary>
        /// <returns>Enumerator</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _rGrids.GetEnumerator();
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Add new receptor grid
        /// </summary>
        /// <param name="NewGrid">Grid to add</param>
        public void Add(fswRGrid NewGrid)
        {
            // Keys must be unique. A grid whose Key matches an existing one is ignored without
            // error, and it is not registered with the case.
            if (_rGrids.FindAll(delegate(fswRGrid g)
            {
                return g.Key == NewGrid.Key;
            }).Count() == 0)
            {
                _rGrids.Add(NewGrid);
                // Registering with the case happens only after the list add, so the list and the
                // case register stay in step.
                GetCase().AddItem(NewGrid);
            }
        }
        /// <summary>
        /// Get Grid by Key
        /// </summary>
        /// <param name="Key">Key to fetch</param>
        /// <returns>fswRGrid returned (null when not found)</returns>
        public fswRGrid GetRGrid(string Key)
        {
            List<fswRGrid> R = _rGrids.FindAll(delegate(fswRGrid g)
                { return g.Key == Key; });
            // Only the first match is returned, because Add stops duplicate keys from entering the
            // list.
            if (R.Count() > 0) return R[0];
            return null;
        }
        /// <summary>
        /// Get receptor grid by name
        /// </summary>
        /// <param name="Name">Name of grid to find</param>
        /// <returns>Receptor grid or null</returns>
        public fswRGrid GetRGridName(string Name)
        {
            List<fswRGrid> R = _rGrids.FindAll(delegate(fswRGrid g)
            { return g.Name == Name; });
            // Names are not forced to be unique, so this returns the first grid with the name in
            // list order.
            if (R.Count() > 0) return R[0];
            return null;
        }
        /// <summary>
        /// Find New Name
        /// </summary>
        /// <returns>new name</returns>
        public string GetNewName()
        {
            string NewName;
            int Cnt = 1;
            // Counting starts at 1 and returns the lowest free number. For example, with "Grid 1"
            // and "Grid 3" present, the result is "Grid 2".
            do
            {
                NewName = "Grid " + Cnt.ToString();
                Cnt++;
            } while (_rGrids.FindAll(delegate(fswRGrid g)
                { return g.Name == NewName; }).Count > 0);
            return NewName;
        }
        #endregion

        /// <summary>
        /// Collection Clear Results
        /// </summary>
        /// <param name="Local">true to update views</param>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall)
            {
                // Loading clears results as inputs arrive, so clearing during recall would wipe
                // the saved results state that XmlRead has just restored.
                return;                                        // Must wait for recall to complete
            }
            if (_resultsok) _resultsok = false;
            if (Local)
            {
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                // Passing false stops the owner from pushing a second view update back down; only
                // the call that starts the clear refreshes views.
                Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// Xml Read Receptor Grids
        /// </summary>
        /// <param name="El">xml element</param>
        public void XmlRead(XElement El)
        {
            try
            {
                _resultsok = false;
                foreach (XElement X in from XElement rg in El.Elements("ReceptorGrid")
                                       select rg)
                {
                    fswRGrid RG = new fswRGrid(Owner);
                    if (RG != null)
                    {
                        RG.XmlRead(X);
                        // Add skips a grid whose Key is already present, so duplicate keys in the
                        // file are dropped silently and only the first is kept.
                        Add(RG);
                        // The collection counts as having results if any single grid does. For
                        // example, if three grids are read and only the second has results,
                        // _resultsok ends true.
                        if (RG.ResultsOK())
                        {
                            _resultsok = true;
                        }
                    }
                }
            }
            catch (ErrorHandling.fsexFlaresimException ex)
            {
                // Flaresim exceptions pass through unchanged, while any other exception is wrapped
                // as a file error with this message.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ErrorHandling.fsexFileException("Unknown error reading Receptor Grids", ex);
            }
        }

        /// <summary>
        /// Xml Recall Fix up
        /// </summary>
        public void RecallFixUp()
        {
            try
            {
                // This runs after every grid has been read, so each grid can resolve references to
                // objects loaded later in the file.
                foreach (fswRGrid RG in _rGrids)
                {
                    RG.RecallFixUp();
                }
            }
            catch (Exception ex)
            {
                throw new ErrorHandling.fsexFileException("Unknown error processing Receptor Grids", ex);
            }
        }

        /// <summary>
        /// Xml Save Receptor Grids
        /// </summary>
        /// <param name="CaseName">Name of case being saved</param>
        /// <param name="El">xml element</param>
        public void XmlSave(string CaseName, XElement El)
        {
            try
            {
                foreach(fswRGrid RG in _rGrids)
                {
                    // Each grid writes its own element into El, in list order, so the saved order
                    // matches the walk order used by GetNextObject.
                    RG.XmlSave(CaseName, El);
                }  
            }
            catch (ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ErrorHandling.fsexFileException("Unknown error saving Receptor Grids", ex);
            }
        }
    }
}
