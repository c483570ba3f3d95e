/*
 * Keeps a case's list of stack objects and keeps three parties in step: the list, the owning
 * case's item registry and the optional stacks window. Adding or removing a stack changes the
 * list, tells the case through AddItem or RemoveItem, then refreshes the window. Lookups go either
 * by Key or by display Name. Load runs in a fixed order: XmlRead rebuilds the stacks from child
 * elements, RecallFixUp then lets each stack finish, and XmlSave writes them back in list order.
 * Window refreshes are skipped while there is no window, while the case is calculating, or while
 * the window is hidden or minimized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using Flaresim.ErrorHandling;

namespace Flaresim
{
    public class fswStacks : fswObjColln, IEnumerable
    {
        /// <summary>
        /// Passes "Stacks" to the base collection; the list starts empty.
        /// </summary>
        public fswStacks(fswObj Case) : base(Case, "Stacks")
        {
            _stacks = new List<fswStack>();
        }

        /// <summary>
        /// Lazily yields the stacks in the order they were added, the same order the other members
        /// use.
        /// </summary>
        public override IEnumerable ObjIterator()
        {
            foreach (fswStack s in _stacks)
                yield return (s);
        }

        /// <summary>
        /// The lookup is by Key. An unknown key gives a null, the list removal then fails, and null
        /// is returned without touching the case. The stack leaves the list before the case is
        /// told, and only then is the whole view refreshed.
        /// </summary>
        public fswStack Remove(string ObjKey)
        {
            //find the stack
            fswStack s = GetStack(ObjKey);

            //remove it
            if (_stacks.Remove(s))
            {
                GetCase().RemoveItem(s);  //removes keyname to bearing out of list

                //update all views - may be excessive
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);

                return s;
            }
            else
                return null;
        }

        /// <summary>
        /// Lets callers enumerate the collection with foreach.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _stacks.GetEnumerator();
        }

        /// <summary>
        /// Walks the list by Name. A null or empty Previous gives the first stack. The last stack
        /// or an unmatched name gives null. With "Stack 1" and "Stack 2", passing "Stack 1" returns
        /// "Stack 2" and passing "Stack 2" returns null.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_stacks.Count() == 0)
                return null;

            if (Previous == null || Previous == "")
                return _stacks[0];

            for (int i = 0; i < _stacks.Count(); i++)
            {
                if (_stacks[i].Name == Previous)
                {
                    i++;
                    if (i >= _stacks.Count())
                        return null;
                    else
                        return _stacks[i];
                }
            }
            return null;
        }

        public override int Count()
        {
            return _stacks.Count();
        }

        /// <summary>
        /// A stack whose Key is already present is ignored silently. Columns are refreshed before
        /// the case registration so the view's column count matches the new list size.
        /// </summary>
        public void Add(fswStack NewStack)
        {
            if (_stacks.FindAll(delegate(fswStack s) { return s.Key == NewStack.Key; }).Count() == 0)
            {
                _stacks.Add(NewStack);
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);

                //key-bearing addition
                GetCase().AddItem(NewStack);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }

        /// <summary>
        /// Returns the first stack with a matching Key, or null when there is none.
        /// </summary>
        public fswStack GetStack(string Key)
        {
            List<fswStack> StackList = _stacks.FindAll(delegate(fswStack s) { return s.Key == Key; });

            if (StackList.Count() > 0) return StackList[0];
            else return null;
        }

        /// <summary>
        /// Returns the first stack with a matching display Name, or null.
        /// </summary>
        public fswStack GetStackName(string Name)
        {
            //gets just the name not full path
            List<fswStack> StackList = _stacks.FindAll(delegate(fswStack s) { return s.Name == Name; });

            if (StackList.Count() > 0) return StackList[0];
            else return null;
        }

        /// <summary>
        /// Returns the lowest unused "Stack N", counting from 1. With "Stack 1" and "Stack 3"
        /// present the result is "Stack 2". The loop ends because the list is finite.
        /// </summary>
        public string GetNewName()
        {
            string NewName;
            int I = 1;

            while (true)
            {
                NewName = "Stack " + I.ToString();

                if (_stacks.FindAll(delegate(fswStack s) { return s.Name == NewName; }).Count == 0)
                    break;

                I++;
            }
            return NewName;
        }

        /// <summary>
        /// The first call creates the window and also stores it as the base view. Later calls
        /// rebuild every section only when the window is hidden or minimized, because UpdateView
        /// skipped refreshes during that time.
        /// </summary>
        public override Control ViewData()
        {
            if (_stacksView == null)
            {
                _stacksView = new viewStacks(this);
                _fswView = _stacksView;
            }
            else
            {
                if (!_stacksView.Visible || _stacksView.WindowState == FormWindowState.Minimized)
                {
                    _stacksView.UpdateColumns(_stacks.Count);
                    _stacksView.UpdateReferences();
                    _stacksView.UpdateData();
                    _stacksView.UpdateResults();
                    _stacksView.UpdateStatus();
                }
            }

            _stacksView.Show();
            return _fswView;
        }

        /// <summary>
        /// Columns are rebuilt only when this collection itself is the source and the scope is
        /// references or all. Each other scope maps to one section refresh, and uvAll refreshes
        /// every section.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_stacksView == null) return;

            //no view updates while calculating
            if (GetCase().IsCalculating) return;

            if (!_stacksView.Visible || _stacksView.WindowState == FormWindowState.Minimized)
                return;

            if (Source == this)
            {
                if (Scope == globals.fswUpdateViewEnum.uvReferences || Scope == globals.fswUpdateViewEnum.uvAll)
                {
                    _stacksView.UpdateColumns(_stacks.Count);
                }
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences)
            {
                _stacksView.UpdateReferences();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _stacksView.UpdateData();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
            {
                _stacksView.UpdateResults();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
            {
                _stacksView.UpdateStatus();
            }
        }

        /// <summary>
        /// Does nothing during recall. Results are refreshed only on the change from valid to
        /// invalid, so repeated calls cost nothing. A local clear also pushes a status refresh to
        /// the owner and clears the owner's results with false.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall) return;
            if (_resultsok)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }

            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// Compares exact types, so only renames of fswStack objects refresh the data section.
        /// </summary>
        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswStack))
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Each "Stack" child becomes a new stack that reads itself and then goes through Add, so
        /// duplicate keys are dropped and case registration happens. Flaresim exceptions pass
        /// through as they are, and anything else is wrapped as a file error. Marking results valid
        /// at the end lets a later ClearResults refresh them.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                //process each Stack element present; assume it is valid
                foreach (XElement Xs in El.Elements("Stack").Select(xs => xs))
                {
                    fswStack NewObj = new fswStack(Owner, false);
                    if (NewObj != null)
                    {
                        NewObj.XmlRead(Xs);
                        Add(NewObj);
                    }
                }
                _resultsok = true;
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading Stacks", e);
            }
        }

        /// <summary>
        /// Every exception is wrapped here, Flaresim ones included.
        /// </summary>
        public void RecallFixUp()
        {
            try
            {
                foreach (fswStack FS in _stacks)
                {
                    FS.RecallFixUp();
                }
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error processing Stacks", e);
            }
        }

        /// <summary>
        /// Each stack appends its own element to El, in list order.
        /// </summary>
        public void XmlSave(XElement El)
        {
            try
            {
                foreach (fswStack FS in _stacks)
                {
                    FS.XmlSave(El);
                }
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error saving Stacks", e);
            }
        }

        /// <summary>
        /// List order sets the enumeration order, the GetNextObject order and the column count.
        /// </summary>
        private List<fswStack> _stacks;
        /// <summary>
        /// Null until the first ViewData call; UpdateView does nothing while it is null.
        /// </summary>
        private viewStacks _stacksView;
    }

}
