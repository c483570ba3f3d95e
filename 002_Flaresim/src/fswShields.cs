/*
 * Keeps an ordered list of shields for a case and mirrors each successful add and remove into the
 * case's item registry through GetCase(). Lookups by key or name return the first match, and
 * GetNextObject steps through the list by name. XmlRead builds shields from Shield child elements
 * and adds them, RecallFixUp runs each shield's fix-up, and XmlSave writes every shield into the
 * given element.
 */
using Flaresim;
using Flaresim.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Flaresim
{
    public class fswShields : fswObjColln, IEnumerable
    {
        List<fswShield> _shields;
        public fswShields(fswObj Case) : base(Case, "Shields") { _shields = new List<fswShield>(); }
        public override IEnumerable ObjIterator()
        {
            foreach (fswShield s in _shields) yield return s;
        }
        /// <summary>
        /// If no shield has this key, GetShield gives null, List.Remove(null) returns false, and
        /// the method returns null without touching the case.
        /// </summary>
        public fswShield Remove(string ObjKey)
        {
            fswShield shield = GetShield(ObjKey);
            if (_shields.Remove(shield))
            {
                GetCase().RemoveItem(shield);
                return shield;
            }
            else return null;
        }
        public IEnumerator GetEnumerator() { return _shields.GetEnumerator(); }
        /// <summary>
        /// A null or empty Previous gives the first shield. Otherwise it returns the shield after
        /// the first one named Previous, or null when that is the last one or no name matches. With
        /// names A and B, "A" gives B and "B" gives null.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_shields.Count() == 0) return null;
            if (Previous == null || Previous == "") return _shields[0];
            for (int i = 0; i < _shields.Count(); i++)
            {
                if (_shields[i].Name == Previous)
                {
                    i++;
                    if (i >= _shields.Count()) return null;
                    return _shields[i];
                }
            }
            return null;
        }

        public override int Count() { return _shields.Count(); }

        /// <summary>
        /// A shield whose key is already present is skipped silently, so AddItem on the case runs
        /// only for shields actually added.
        /// </summary>
        public void Add(fswShield NewShield) { 
            if (_shields.FindAll(s => s.Key == NewShield.Key).Count() == 0)
            {
                _shields.Add(NewShield);
                GetCase().AddItem(NewShield);
            }
        }
        public fswShield GetShield(string Key)
        {
            var retval = _shields.FindAll(s => s.Key == Key);
            if (retval.Count() > 0) return retval[0];
            return null;
        }
        public fswShield GetShieldName(string Name)
        {
            var retval = _shields.FindAll(s => s.Name == Name);
            if (retval.Count() > 0) return retval[0];
            return null;
        }

        /// <summary>
        /// Counts up from 1 and returns the first unused name: with "Shield 1" and "Shield 3"
        /// present it returns "Shield 2".
        /// </summary>
        public string GetNewName()
        {
            string retval;
            int nr = 1;
            do
            {
                retval = "Shield " + nr.ToString();
                nr++;
            } while (_shields.FindAll(s => s.Name == retval).Count != 0);
            return retval;
        }

        public void XmlRead(XElement El)
        {
            try
            {
                foreach (var xs in El.Elements("Shield").Select(xs => xs))
                {
                    fswShield shield = new fswShield(Owner);
                    if (shield != null)
                    {
                        shield.XmlRead(xs);
                        Add(shield);
                    }
                }
                // Set only after every Shield element has been read and added.
                _resultsok = true;
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex)
            {
                // Flaresim exceptions pass through unchanged, and any other failure is wrapped in
                // a file exception.
                throw new fsexFileException("Unknown error reading shields", ex);
            }
        }

        public void RecallFixUp()
        {
            try
            {
                // Walks the case's Shields collection rather than the local list.
                foreach (fswShield s in GetCase().Shields) s.RecallFixUp();
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error processing shields", ex);
            }
        }

        public void XmlSave(XElement El)
        {
            try
            {
                foreach (fswShield s in _shields) s.XmlSave(El);
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving shields", ex);
            }
        }
    }
}
