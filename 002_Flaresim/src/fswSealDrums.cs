/*
 * Keeps a case's seal drums in an insertion-ordered list and keeps the case's item registry and
 * one reused seal-drum form in step with it. Add and Remove change the list, register or
 * unregister the drum with the case, then ask the form to refresh. UpdateView drops refreshes
 * while the case is calculating or while the form is hidden or minimised, so ViewData reloads
 * every pane before showing it again. XmlRead builds and adds each drum and marks results as
 * valid, RecallFixUp then runs each drum's own fix-up, and XmlSave writes every drum into the
 * given element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

using Flaresim.ErrorHandling;



namespace Flaresim
{
    public class fswSealDrums : fswObjColln, IEnumerable
    {

        #region Private Fields
        /// <summary>
        /// Insertion order sets the order GetNextObject walks.
        /// </summary>
        private List<fswSealDrum> _sealDrums;
        private viewSealDrums _sealDrumsView;
        #endregion

        #region Constructor
        public fswSealDrums(fswObj Case) : base(Case, "SealDrums")
        {
            this._sealDrums = new List<fswSealDrum>();
        }
        #endregion

        #region Object Handling Routines
        public override System.Collections.IEnumerable ObjIterator()
        {
            foreach (fswSealDrum sealDrum in this._sealDrums)
                yield return sealDrum;
        }

        public override fswObj GetNextObject(string Previous)
        {

            if (_sealDrums.Count() == 0) return null;
            // A null or empty name starts the walk at the first drum.
            if (Previous == null || Previous == "") return _sealDrums[0];

            // With drums named "SealDrum 1" and "SealDrum 2", Previous "SealDrum 1" returns the
            // second drum, while "SealDrum 2" or a name not in the list returns null.
            for (int i = 0; i < _sealDrums.Count(); i++)
            {
                if (_sealDrums[i].Name == Previous)
                {
                    i++;
                    if (i >= _sealDrums.Count()) return null;
                    return (fswObj)_sealDrums[i];
                }

            }

            return null;

        }

        public override int Count()
        {
            return _sealDrums.Count();
        }

        public fswSealDrum Remove(string ObjKey)
        {
            // An unknown key gives null here, the list removal then fails, and nothing is
            // unregistered or refreshed.
            fswSealDrum SealDrum = GetSealDrum(ObjKey);
            if (_sealDrums.Remove(SealDrum))
            {
                GetCase().RemoveItem(SealDrum);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return SealDrum;  //sucessfully deleted from calculator
            }
            return null; //not in list!

        }

        #region Handling IEnumerable
        public IEnumerator GetEnumerator()
        {
            return this._sealDrums.GetEnumerator();
        }
        #endregion


        #endregion

        #region Public Methods

        public void Add(fswSealDrum NewSealDrum)
        {
            // A drum whose key is already in the list is ignored, with no registration and no view
            // refresh.
            if (this._sealDrums.FindAll(d => d.Key == NewSealDrum.Key).Count() == 0)
            {
                this._sealDrums.Add(NewSealDrum);
                // References are refreshed before the drum is registered with the case, and
                // everything is refreshed again afterwards.
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);

                GetCase().AddItem(NewSealDrum, false);
                this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }

        }

        public fswSealDrum GetSealDrum(string Key)
        {
            List<fswSealDrum> SealDrum = _sealDrums.FindAll(s => s.Key == Key);
            //Key is always unique so only 0 or 1 should be returned
            if (SealDrum.Count() > 0)
            {
                return SealDrum[0];
            }
            else
            {
                return null;
            }
        }

        public fswSealDrum GetSealDrumName(string Name)
        {
            // Add checks only keys, so names can repeat; the first match in list order wins.
            List<fswSealDrum> SealDrum = _sealDrums.FindAll(d => d.Name == Name);
            if (SealDrum.Count() > 0)
            {
                return SealDrum[0];
            }
            else
            {
                return null;
            }
        }




        /// <summary>
        /// Returns the lowest unused "SealDrum n" from 1 up; with "SealDrum 1" and "SealDrum 3"
        /// present it returns "SealDrum 2". The loop ends because the list is finite.
        /// </summary>
        public String GetNewName()
        {
            string newName;
            int count=1;

            while (true)
            {
                newName="SealDrum " + count.ToString();
                if (_sealDrums.FindAll(k => k.Name == newName).Count == 0) break;
                count++;
            }

            return newName;

        }



        #endregion

        #region Overides

        public override Control ViewData()
        {

            // The view is built once and then reused. A hidden or minimised view is refreshed in full before it
            // is shown again, because UpdateView skips hidden and minimised views.
            if (this._sealDrumsView == null)
            {
                this._sealDrumsView = new viewSealDrums(this);
                this._fswView = this._sealDrumsView;
            }
            else
            {
                if (!this._sealDrumsView.Visible || this._sealDrumsView.WindowState == FormWindowState.Minimized)
                {
                    this._sealDrumsView.UpdateColumns(_sealDrums.Count);
                    this._sealDrumsView.UpdateReferences();
                    this._sealDrumsView.UpdateData();
                    this._sealDrumsView.UpdateResults();
                    this._sealDrumsView.UpdateStatus();
                }
            }
            // Show is called on every request, whether the form is new or reused.
            this._sealDrumsView.Show();

            return this._fswView;
        }

        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {

            if (this._sealDrumsView == null) return;

            if (GetCase().IsCalculating)
            {
                return; //don't update views during calc process
            }

            if (!this._sealDrumsView.Visible || this._sealDrumsView.WindowState == FormWindowState.Minimized) return;

            // Columns are rebuilt only when the change comes from this collection, as after Add or
            // Remove, since only then can the drum count change.
            if (Source == this)
            {
                if (Scope == globals.fswUpdateViewEnum.uvReferences || Scope == globals.fswUpdateViewEnum.uvAll)
                {
                    this._sealDrumsView.UpdateColumns(this._sealDrums.Count);
                }
            }


            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences) this._sealDrumsView.UpdateReferences();
            // A results update also reloads the data pane.
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData || Scope == globals.fswUpdateViewEnum.uvResults) this._sealDrumsView.UpdateData();
            if ((Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults))
            {
                this._sealDrumsView.UpdateResults();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus) this._sealDrumsView.UpdateStatus();
        }

        /// <summary>
        /// Results are ignored while the case is being recalled.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall) return;
            // The results pane is refreshed only on the change from valid to invalid, so repeated
            // clears cost nothing.
            if (this._resultsok == true)
            {
                this.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                this._resultsok = false;
            }
            // A local clear also refreshes status here and on the owner, then clears the owner's
            // results with Local set to false.
            if (Local == true)
            {
                this.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                this.Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                this.Owner.ClearResults(false);
            }
        }


        public override void RenamedObject(fswObj TheObj)
        {
            // Compares the exact runtime type, so a subclass of fswSealDrum would not trigger the
            // refresh.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswSealDrum")) //check to see if it is a seal drum
            {

                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }

        }

        #endregion

        #region XML Routines
        public void XmlRead(XElement El)
        {
            try 
		    {	        
			    foreach (XElement xd in El.Elements("SealDrum").Select(xd => xd))
                {
                    // Each drum is created for the collection's owner, filled from its element and
                    // then added, so a later element with a duplicate key is dropped by Add.
                    fswSealDrum SealDrum = new fswSealDrum(this.Owner);
                    if (SealDrum != null)
                    {
                        SealDrum.XmlRead(xd);  
                        Add(SealDrum);
                    }
                }

                // Marking results valid after a load lets the next ClearResults refresh the
                // results pane.
                _resultsok = true;
            }
                catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading sealDrums", e);
            }

        }

        public void RecallFixUp()
        {
            try
            {

                // This walks the case's SealDrums collection, so it should run only once every
                // drum has been read.
                foreach (fswSealDrum SealDrum in GetCase().SealDrums)
                {
                    SealDrum.RecallFixUp();
                }
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error processing koDrums", e);
            }
        }

        public void XmlSave(XElement El)
            {
            try
            {

                foreach (fswSealDrum SealDrum in this._sealDrums)
                {
                    // Each drum appends its own data to El, in list order.
                    SealDrum.XmlSave(El);
                }

            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error saving KODrums", e);
            }
        }
        #endregion
    }
}
