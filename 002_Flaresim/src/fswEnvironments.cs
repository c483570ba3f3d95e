/*
 * Keeps a case's list of environment objects, registers each addition and removal with the owning
 * case, and drives one lazily created window that lists them. Every change goes through
 * UpdateView, which refreshes the columns, data, results or status by scope. It drops updates
 * while there is no window, the case is calculating, or the window is hidden or minimised.
 * ViewData and the resize handler catch the window up when it is shown or restored. XmlRead builds
 * and adds one environment per element, RecallFixUp forwards to each environment, and XmlSave
 * writes each one back in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public class fswEnvironments : fswObjColln, System.Collections.IEnumerable
    {
        /// <summary>
        /// Held in insertion order, which GetNextObject, the enumerators and XmlSave all follow;
        /// Add keeps keys unique within it.
        /// </summary>
        private List<fswEnvironment> _environments;
        private Flaresim.viewEnvironments _envsView;
        /// <summary>
        /// Set while the view is minimised, so the next non-minimised resize performs exactly one
        /// catch-up refresh.
        /// </summary>
        private bool _envsViewMinimised;

        public fswEnvironments(fswObj Case) : base(Case, "Environments")
        {
            _environments = new List<fswEnvironment>();
        }

        public override System.Collections.IEnumerable ObjIterator()
        {
            foreach (fswEnvironment Env in _environments)
                yield return Env;
        }

        /// <summary>
        /// Walks by Name rather than Key: null or empty starts at the first entry, and the first
        /// name match returns its successor. With names A and B, "A" gives B, while "B" or an
        /// unknown name gives null.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_environments.Count() == 0) return null;
            if (Previous == null || Previous == "") return _environments[0];
            for (int i = 0; i < _environments.Count(); i++)
            {
                if (_environments[i].Name == Previous) {
                   i++;
                   if (i >= _environments.Count()) {
                      return null;
                   } else {
                      return _environments[i];
                   }
                }
            }
            return null;
        }

        public override int Count()
        {
            return _environments.Count();
        }

        /// <summary>
        /// An unknown key makes GetEnvironment return null; since Add never stores null,
        /// List.Remove then fails and null is returned without touching the case or the view.
        /// </summary>
        public fswEnvironment Remove(string ObjKey)
        {
            fswEnvironment Enviro = GetEnvironment(ObjKey);
            if (_environments.Remove(Enviro))
            {
                // The case is told, and the view fully refreshed, only after the list removal
                // succeeded.
                GetCase().RemoveItem(Enviro);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return Enviro;
            }
            else
            {
                return null;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _environments.GetEnumerator();
        }

        public void Add(fswEnvironment NewEnvironment)
        {
            // A duplicate key is ignored silently, with no view update and no case registration.
            if (_environments.FindAll(e => e.Key == NewEnvironment.Key).Count() == 0)
            {
                _environments.Add(NewEnvironment);
                // Columns are refreshed for the new count first, then the case registers the item,
                // then a full refresh follows.
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                GetCase().AddItem(NewEnvironment);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }

        public fswEnvironment GetEnvironment(string Key)
        {
            // The first entry with a matching key wins; null when none matches.
            List<fswEnvironment> SearchEnvironment = _environments.FindAll(e => e.Key == Key);
            if (SearchEnvironment.Count() > 0)
            {
               return SearchEnvironment[0];
            }
            else
            {
                return null;
            }
        }

        public fswEnvironment GetEnvironmentName(string Name)
        {
            // Names are not checked for uniqueness here, so the first match in list order is
            // returned.
            List <fswEnvironment> SearchEnvironment = _environments.FindAll(e => e.Name == Name);
            if (SearchEnvironment.Count() > 0)
            {
                return SearchEnvironment[0];
            }
            else
            {
                return null;
            }
        }

        public string GetNewName()
        {
            string NewName;
            int NewNum;
            NewNum = 1;
            // Picks the lowest unused number. With "Environment 1" and "Environment 3" present, 1
            // is taken and 2 is free, giving "Environment 2". The list is finite, so a free number
            // is always reached.
            while (true)
            {
                NewName = "Environment " + Convert.ToString(NewNum);
                if (_environments.FindAll(e => e.Name == NewName).Count == 0)
                {
                    break;
                }
                NewNum++;
            }
            return NewName;
        }

        /// <summary>
        /// Creates the view on first use; an existing view that was hidden or minimised is brought
        /// up to date before being shown again, because updates are skipped while it is not visible.
        /// </summary>
        public override Control ViewData()
        {
            if (_envsView == null)
            {
                // Only built once, so the resize handler is subscribed only once.
                _envsView = new Flaresim.viewEnvironments(this);
                _envsView.Resize += EnvsView_Resize;
                // The base view field is what ViewData returns.
                _fswView = _envsView;
            }
            else
            {
                if (!_envsView.Visible || _envsView.WindowState == FormWindowState.Minimized)
                {
                    _envsView.UpdateColumns(_environments.Count);
                    _envsView.UpdateData();
                    _envsView.UpdateResults();
                    _envsView.UpdateStatus();
                }
            }
            _envsView.Show();
            return _fswView;
        }

        private void EnvsView_Resize(object sender, EventArgs e)
        {
            if (_envsView.WindowState == FormWindowState.Minimized)
            {
                _envsViewMinimised = true;
            }
            else if (_envsViewMinimised)
            {
                _envsViewMinimised = false;
                // Updates were dropped while minimised, so restoring forces a full refresh.
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }

        /// <summary>
        /// Updates are dropped with no view, during calculation, or while the view is hidden or
        /// minimised; a hidden or minimised view is caught up when it is shown or restored.
        /// </summary>
        public override void UpdateView(fswObj Source, Flaresim.globals.fswUpdateViewEnum Scope)
        {
            if (_envsView == null) return;
            if (GetCase().IsCalculating) return;
            if (!_envsView.Visible || _envsView.WindowState == FormWindowState.Minimized) return;
            // Columns depend on the environment count, so they are rebuilt only when the
            // collection itself is the source, as in Add and Remove.
            if (Source == this)
            {
                if (Scope == Flaresim.globals.fswUpdateViewEnum.uvReferences ||
                   Scope == Flaresim.globals.fswUpdateViewEnum.uvAll)
                {
                    _envsView.UpdateColumns(_environments.Count);
                }
            }
            if (Scope == Flaresim.globals.fswUpdateViewEnum.uvAll ||
               Scope == Flaresim.globals.fswUpdateViewEnum.uvData)
            {
                _envsView.UpdateData();
            }
            if (Scope == Flaresim.globals.fswUpdateViewEnum.uvAll ||
               Scope == Flaresim.globals.fswUpdateViewEnum.uvResults)
            {
                _envsView.UpdateResults();
            }
            if (Scope == Flaresim.globals.fswUpdateViewEnum.uvAll ||
               Scope == Flaresim.globals.fswUpdateViewEnum.uvStatus)
            {
                _envsView.UpdateStatus();
            }
        }
        public override void ClearResults(bool Local)
        {
            // Nothing is cleared while the case is recalling.
            if (GetCase().InRecall) return;
            if (_resultsok)
            {
                // The results view is refreshed only when results were marked valid, and before
                // the flag is cleared.
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                // Passing false makes the owner clear its own results without this collection's
                // local status updates.
                Owner.ClearResults(false);
            }
        }

        public override void RenamedObject(fswObj TheObj)
        {
            // This is an exact runtime type comparison, so a subclass of fswEnvironment would not
            // trigger the data refresh.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswEnvironment"))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        public void XmlRead(XElement El)
        {
            try
            {
                // Other child element names are ignored. Each environment goes through Add, so a
                // repeated key is dropped.
                foreach (XElement xe in from xe in El.Elements("Environment") select xe)
                {
                    fswEnvironment Env = new fswEnvironment(Owner);
                    if (Env != null)
                    {
                        Env.XmlRead(xe);
                        Add(Env);
                    }
                }
                // Results are marked valid only when every element was read without an exception.
                _resultsok = true;
            }
            catch (fsexFlaresimException ex)
            {
                // Flaresim exceptions pass through unchanged; anything else is wrapped as a file
                // exception naming this collection.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unexpected error reading Environments", ex);
            }
        }

        public void RecallFixUp()
        {
            try
            {
                foreach (Flaresim.fswEnvironment Environment in _environments)
                {
                    Environment.RecallFixUp();
                }
            }
            catch (Exception ex)
            {
                // Unlike XmlRead and XmlSave, every exception is wrapped here, including Flaresim
                // ones.
                throw new fsexFileException("Unexpected error processing Environments", ex);
            }
        }

        public void XmlSave(XElement El)
        {
            try
            {
                foreach (Flaresim.fswEnvironment Environment in _environments)
                {
                    // Each environment writes itself into the same parent element.
                    Environment.XmlSave(El);
                }
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unexpected error saving Environments", ex);
            }
        }
    }
}
