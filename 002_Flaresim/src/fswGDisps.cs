/*
 * Holds the dispersion objects of a case in an ordered list, and mirrors each add and remove into
 * the owning case through AddItem and RemoveItem. Keys stay unique within the list, because Add
 * silently skips any dispersion whose key is already present. Key and name lookups return the
 * first match, or null when nothing matches. XmlRead builds, reads and adds one dispersion per
 * GDispersion element and then marks results valid. RecallFixUp and XmlSave pass straight through
 * to every entry in list order.
 */
using System;
using System.Xml.Linq;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using g = Flaresim.globals;

namespace Flaresim
{
    ///<summary>Collection of Dispersion objects</summary>
    public class fswGDisps : fswObjColln, IEnumerable
    {
        /// <summary>
        /// The order of insertion sets the order used by the enumerators and by GetNextObject.
        /// </summary>
        private List<fswGDisp> _gDisps;

        public fswGDisps(fswObj Case) : base(Case, "GDisps")
        {
            _gDisps = new List<fswGDisp>();
        }

        public override IEnumerable ObjIterator()
        {
            foreach (fswGDisp xg in _gDisps)
                yield return xg;
            yield break;
        }

        /// <summary>
        /// If no entry has this key, GetGDisp returns null, List.Remove finds nothing and returns
        /// false, so null comes back and the case is left unchanged.
        /// </summary>
        public fswGDisp Remove(string ObjKey)
        {
            fswGDisp xg = GetGDisp(ObjKey);
            if (_gDisps.Remove(xg))
            {
                GetCase().RemoveItem(xg);   
                return xg;
            }
            else
                return null;
        }


        public IEnumerator GetEnumerator()
        {
            return (_gDisps.GetEnumerator());
        }

        /// <summary>
        /// Walks the list by Name and returns the entry after Previous. For names A, B and C, "B"
        /// gives C, while "C" or an unknown name gives null.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_gDisps.Count() == 0)
                return null;
            // A null or empty Previous starts the walk at the first entry.
            if (Previous == null || Previous == "")
                return _gDisps[0];
            for (int i = 0; i < _gDisps.Count(); i++)
            {
                if (_gDisps[i].Name == Previous)
                {
                    i++;
                    if (i >= _gDisps.Count())
                        return null;
                    return _gDisps[i];
                }
            }
            return null;
        }

        public override int Count()
        {
            return _gDisps.Count();
        }

        public void Add(fswGDisp NewGDisp)
        {
            // The duplicate test compares Key, not Name, so two entries may still share a display
            // name.
            List<fswGDisp> t = _gDisps.FindAll(s => s.Key == NewGDisp.Key);
            //don't add the same dispersion twice
            if (t.Count()==0)
            {
                _gDisps.Add(NewGDisp);
                GetCase().AddItem(NewGDisp);
            }
            return;
        }

        public fswGDisp GetGDisp(string Key)
        {
            List<fswGDisp> t = _gDisps.FindAll(s => s.Key == Key);
            if (t.Count() > 0)
                return (t[0]);
            return null;
        }

        public fswGDisp GetGDispName(string Name)
        {
            List<fswGDisp> t = _gDisps.FindAll(s => s.Name == Name);
            if (t.Count() > 0)
                return (t[0]);
            return null;
        }

        /// <summary>
        /// Tries "Dispersion 1", "Dispersion 2" and so on, and returns the first name not in use.
        /// With "Dispersion 1" and "Dispersion 3" present it returns "Dispersion 2". The loop stops
        /// because the list is finite.
        /// </summary>
        public string GetNewName()
        {
            string newname;
            int i = 1;
            while (true)
            {
                newname = "Dispersion " + i.ToString();
                List<fswGDisp> t = _gDisps.FindAll(s => s.Name == newname);
                if (t.Count == 0)
                    break;
                i++;
            }
            return newname;
        }

        public override void ClearResults(bool Local)
        {
            // While the case is in recall, results are left as they are and no views are updated.
            if (GetCase().InRecall)
                return;
            if (_resultsok)
                _resultsok = false;
            // When Local is set, the status views of this collection and its owner are refreshed,
            // then the owner's results are cleared with Local false.
            if (Local)
            {
                this.UpdateView(this, g.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, g.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        public void XmlRead(XElement El)
        {
            try
            {
                var XmlGDisps = from xmlp in El.Elements("GDispersion")
                             select xmlp;

                foreach (XElement xg in XmlGDisps)
                {
                    // Each new dispersion is created with Owner as its parent, then filled from
                    // its element before Add runs the duplicate-key check.
                    fswGDisp NewGDisp = new fswGDisp(Owner);
                    if (NewGDisp != null)
                    {
                        NewGDisp.XmlRead(xg);
                        this.Add(NewGDisp);
                    }
                }
                // Results are marked valid only after every element has been read and added.
                _resultsok = true;
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException e)
            {
                throw (e);
            }
            catch (Exception e)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error reading gDisps", e);
            }
        }

        public void RecallFixUp()
        {
            try
            {
                foreach (fswGDisp xg in _gDisps)
                {
                    xg.RecallFixUp();
                }
            }
            catch (Exception e)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error processing gDisps", e);
            }
        }

        public void XmlSave(string FolderName, XElement El)
        {
            try
            {
                foreach (fswGDisp xg in _gDisps)
                {
                    // Every dispersion writes into the same parent element, in list order.
                    xg.XmlSave(FolderName, El);
                }
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException e)
            {
                throw (e);
            }
            catch (Exception e)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error saving Dispersion objects", e);
            }
        }
    }
}
