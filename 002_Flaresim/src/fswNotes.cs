/*
 * Keeps a case's notes in an ordered list and registers each added or removed note with the owning
 * case. Unlike the drum collection it holds no view, so Add and Remove trigger no refresh. Notes
 * are identified by Key, while label lookup and step-through navigation use Name. XmlRead builds a
 * note from each <Note> child element and adds it through Add.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Flaresim.ErrorHandling;
using Flaresim;

namespace Flaresim
{
    public class fswNotes : fswObjColln, IEnumerable
    {
        private List<fswNote> _Notes;

        public fswNotes(fswObj Case)
            : base(Case, "Notes")
        {
            _Notes = new List<fswNote>();
        }

        public override IEnumerable ObjIterator()
        {
            foreach (fswNote kc in _Notes)
                yield return kc;
        }

        /// <summary>
        /// An unknown key yields null from GetNote, the list removal fails, and null is returned
        /// without touching the case.
        /// </summary>
        public fswNote Remove(string ObjKey)
        {
            fswNote TheObj = GetNote(ObjKey);
            if (_Notes.Remove(TheObj))
            {
                Flaresim.fswCase fc = GetCase();
                fc.RemoveItem(TheObj);
                return TheObj;
            }
            else
            {
                return null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _Notes.GetEnumerator();
        }

        /// <summary>
        /// Steps by Name. With notes A and B, Previous "A" returns B, "B" or an unknown name
        /// returns null, and null or "" returns A.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_Notes.Count() == 0)
                return null;
            else if ((Previous == null) || (Previous == ""))
                return _Notes[0];
            for (int i = 0; i < _Notes.Count(); i++)
            {
                if (_Notes[i].Name == Previous)
                {
                    i++;
                    if (i >= _Notes.Count())
                        return null;
                    else
                        return _Notes[i];
                }
            }
            return null;
        }

        public override int Count()
        {
            return _Notes.Count();
        }

        /// <summary>
        /// Duplicates are detected by Key only; two notes with the same Name are both kept.
        /// </summary>
        public void Add(fswNote NewNote)
        {
            if (_Notes.FindAll(delegate(fswNote n)
            {
                return n.Key == NewNote.Key;
            }).Count() == 0)
            {
                _Notes.Add(NewNote);
                Flaresim.fswCase fc = GetCase();
                fc.AddItem(NewNote, false);
            }
        }

        public fswNote GetNote(string Key)
        {
            List<fswNote> TheNotes = _Notes.FindAll(delegate(fswNote n)
            {
                return n.Key == Key;
            });
            if (TheNotes.Count() > 0) return TheNotes[0];
            return null;
        }

        public fswNote GetNoteName(string Name)
        {
            List<fswNote> TheNotes = _Notes.FindAll(delegate(fswNote n)
            {
                return n.Name == Name;
            });
            if (TheNotes.Count() > 0) return TheNotes[0];
            return null;
        }

        /// <summary>
        /// Returns the lowest "Note n" not yet used as a name, so with "Note 2" present and "Note
        /// 1" absent it returns "Note 1".
        /// </summary>
        public string GetNewName()
        {
            string testname;
            int foundnum = 1;
            while (true)
            {
                testname = "Note " + foundnum;
                if (_Notes.FindAll(delegate(fswNote n)
                    {
                        return n.Name == testname;
                    }).Count == 0) break;
                foundnum++;
            }
            return testname;
        }

        public void XmlRead(XElement El)
        {
            try
            {
                foreach (XElement el in
                         from xn in El.Elements("Note") select xn)
                {
                    // The constructor already assigns a fresh key and generated name; XmlRead then
                    // overwrites the name from the file, but the new key is kept.
                    fswNote kc = new fswNote(Owner);
                    if (kc != null)
                    {
                        kc.XmlRead(el);
                        Add(kc);
                    }
                }
                // Results are marked valid once every note has been read.
                _resultsok = true;
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex) { throw new fsexFileException("Unknown error reading Notes", ex); }
        }

        public void XmlSave(XElement El)
        {
            try
            {
                // Each note appends its own <Note> element to El, in list order.
                foreach (fswNote Note in _Notes)
                {
                    Note.XmlSave(El);
                }
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex) { throw new fsexFileException("Unknown error saving Notes", ex); }
        }
    }
}
