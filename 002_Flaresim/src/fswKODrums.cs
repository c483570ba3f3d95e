/*
 * Holds a case's knock-out drums in an ordered list and mirrors each add or remove into the owning
 * case and into an optional grid view. Drums are identified by Key, while navigation and lookup by
 * label use Name, and GetNewName produces the first free "KODrum n" label. The view is created
 * lazily by ViewData. UpdateView refreshes it only when it exists, is visible and not minimised,
 * and the case is not calculating, so ViewData refreshes a hidden view itself before showing it.
 * XmlRead builds drums from child elements and adds them through Add.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System;
using Flaresim.ErrorHandling;
using Flaresim;


namespace Flaresim
{
	public class fswKODrums: fswObjColln, IEnumerable
	{
		private List<fswKODrum> _koDrums;
		private viewKODrums _koDrumsView;

		public fswKODrums(fswObj Case): base(Case, "KODrums")
		{
			_koDrums = new List<fswKODrum>();
		}

		public override System.Collections.IEnumerable ObjIterator()
		{
			foreach (fswKODrum kod in _koDrums)
				yield return kod;
		}
		
		/// <summary>
		/// Walks the list by Name. With drums A, B and C, Previous "B" returns C, while "C" or an
		/// unknown name returns null, and null or "" returns A.
		/// </summary>
		public override fswObj GetNextObject(string Previous)
		{
			if (_koDrums.Count() == 0)
				return null;
			else if ((Previous == null) || (Previous == ""))
				return _koDrums[0];
			for (int i = 0; i < _koDrums.Count(); i++)
			{
				if (_koDrums[i].Name == Previous)
				{
					i++;
					if (i >= _koDrums.Count())
						return null;
					else
						return _koDrums[i];
				}
			}
			return null;
		}

		public override int Count()
		{
			return _koDrums.Count();
		}

		/// <summary>
		/// An unknown key makes GetKODrum return null, which the list does not hold, so nothing is
		/// changed and null is returned.
		/// </summary>
		public fswKODrum Remove(string ObjKey)
		{
			fswKODrum TheObj = GetKODrum(ObjKey);
			if (_koDrums.Remove(TheObj))
			{
				GetCase().RemoveItem(TheObj);
				UpdateView(this, globals.fswUpdateViewEnum.uvAll);
				return TheObj;
			}
			else
			{
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _koDrums.GetEnumerator();
		}	

		public void Add(fswKODrum NewkoDrum)
		{
			// A drum whose Key is already present is ignored silently. Otherwise the list, then
			// the case, then the view are updated in that order.
			if (_koDrums.FindAll(delegate(fswKODrum d)
				{
					return d.Key == NewkoDrum.Key;
				}).Count() == 0)
			{
				_koDrums.Add(NewkoDrum);
				UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
				GetCase().AddItem(NewkoDrum, false);
				UpdateView(this, globals.fswUpdateViewEnum.uvAll);
			}
		}	

		/// <summary>
		/// Returns the first drum with an exactly matching Key, or null.
		/// </summary>
		public fswKODrum GetKODrum(string Key)
		{
			List<fswKODrum> TheSegs = _koDrums.FindAll(delegate(fswKODrum s)
				{
					return s.Key == Key;
				});
			if (TheSegs.Count() > 0) return TheSegs[0];
			return null;
		}

		public fswKODrum GetKODrumName(string Name)
		{
			List<fswKODrum> TheSegs = _koDrums.FindAll(delegate(fswKODrum d)
				{
					return d.Name == Name;
				});
			if (TheSegs.Count() > 0) return TheSegs[0];
			return null;
		}

		/// <summary>
		/// Counts up from 1 and returns the first unused label. With "KODrum 1" and "KODrum 3"
		/// present it returns "KODrum 2".
		/// </summary>
		public string GetNewName()
		{
			string testname;
			int foundnum = 1;
			while (true)
			{
				testname = "KODrum " + foundnum;
				if (_koDrums.FindAll(delegate(fswKODrum d)
				    {
					    return d.Name == testname;
				    }).Count == 0) break;
				foundnum++;
			}
			return testname;
		}

		public override System.Windows.Forms.Control ViewData()
		{
			if (_koDrumsView == null)
			{
				_koDrumsView = new viewKODrums(this);
				_fswView = _koDrumsView;
			}
			else if (!_koDrumsView.Visible || _koDrumsView.WindowState == FormWindowState.Minimized)
			{
				_koDrumsView.UpdateColumns(_koDrums.Count);
				_koDrumsView.UpdateReferences();
				_koDrumsView.UpdateData();
				_koDrumsView.UpdateResults();
				_koDrumsView.UpdateStatus();
			}
			_koDrumsView.Show();
			return _fswView;
		}

		public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
		{
			if (_koDrumsView == null) return;
			if (GetCase().IsCalculating) return;
			if ((!_koDrumsView.Visible) || (_koDrumsView.WindowState == FormWindowState.Minimized)) return;
			// Columns follow the drum count, so they are rebuilt only when this collection itself
			// reports a reference or full change.
			if (Source == this)
			{
				if ((Scope == globals.fswUpdateViewEnum.uvReferences)
				    || (Scope == globals.fswUpdateViewEnum.uvAll))
				{
					_koDrumsView.UpdateColumns(_koDrums.Count);
				}
			}
			if ((Scope == globals.fswUpdateViewEnum.uvAll)
			    || (Scope == globals.fswUpdateViewEnum.uvReferences))
				_koDrumsView.UpdateReferences();
			// A results change also refreshes the data part, so uvResults triggers both UpdateData
			// and UpdateResults.
			if ((Scope == globals.fswUpdateViewEnum.uvAll)
			    || (Scope == globals.fswUpdateViewEnum.uvData)
			    || (Scope == globals.fswUpdateViewEnum.uvResults))
				_koDrumsView.UpdateData();
			if ((Scope == globals.fswUpdateViewEnum.uvAll)
			    || (Scope == globals.fswUpdateViewEnum.uvResults))
				_koDrumsView.UpdateResults();
			if ((Scope == globals.fswUpdateViewEnum.uvAll)
			    || (Scope == globals.fswUpdateViewEnum.uvStatus))
				_koDrumsView.UpdateStatus();
		}

		public override void ClearResults(bool Local)
		{
			// Nothing is cleared while the case is recalling a file.
			if (GetCase().InRecall) return;
			if (_resultsok)
			{
				UpdateView(this, globals.fswUpdateViewEnum.uvResults);
				_resultsok = false;
			}
			// A local clear also marks the owner's status and asks the owner to clear, passing
			// false.
			if (Local)
			{
				UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				Owner.ClearResults(false);
			}
		}

		public override void RenamedObject(fswObj TheObj)
		{
			// Matches only an object whose runtime type is exactly Flaresim.fswKODrum; a renamed
			// drum changes only the data part of the view.
			if (TheObj.GetType() == Type.GetType("Flaresim.fswKODrum"))
				UpdateView(this, globals.fswUpdateViewEnum.uvData);
		}

		public void XmlRead(XElement El)
		{
			try
			{
				foreach (XElement el in
				         from xd in El.Elements("KODrum") select xd)
				{
					fswKODrum kod = new fswKODrum(Owner);
					if (kod != null)
					{
						kod.XmlRead(el);
						Add(kod);
					}
				}
				// Results are marked valid once every element has been read.
				_resultsok = true;
			}
			catch (fsexFlaresimException ex) { throw ex; }
			catch (Exception ex) { throw new fsexFileException("Unknown error reading koDrums", ex); }
		}

		public void RecallFixUp()
		{
			try
			{
				// Wraps any exception, including an fsexFlaresimException, in an
				// fsexFileException.
				foreach (fswKODrum obj in GetCase().KODrums)
				{
					obj.RecallFixUp();
				}
			}
			catch (Exception ex) { throw new fsexFileException("Unknown error processing koDrums", ex); }
		}
		
		public void XmlSave(XElement El)
		{
			try
			{
				foreach (fswKODrum kod in _koDrums)
				{
					kod.XmlSave(El);
				}
			}
			catch (fsexFlaresimException ex) { throw ex; }
			catch (Exception ex) { throw new fsexFileException("Unknown error saving KODrums", ex); }
		}
	}
}
