using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Flaresim
{
    /// <summary>
    /// Assist fluids of a case, kept both in this list and in the case's item register. Add and
    /// Remove keep the two in step.
    /// </summary>
    public class fswAssistFluids : fswObjColln, IEnumerable
    {
        List<fswAssistFluid> _assistFluids;

        public fswAssistFluids(fswObj Case)
            : base(Case, "AssistFluids")
        {
            _assistFluids = new List<fswAssistFluid>();
        }
        public override IEnumerable ObjIterator()
        {
            foreach (fswAssistFluid FL in _assistFluids)
            {
                yield return FL;
            }
        }
        /// <summary>
        /// An unknown key gives null from the lookup, the list removal then fails, and null is
        /// returned with the case left unchanged.
        /// </summary>
        public fswAssistFluid Remove(string ObjKey)
        {
            fswAssistFluid af = GetAssistFluid(ObjKey);

            if (_assistFluids.Remove(af))
            {
                // Removing the item from _assistFluids doesn't remove it from the Case so do it now
                GetCase().RemoveItem(af);

                return af;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Enumerates the live list, so adding or removing while enumerating throws.
        /// </summary>
        public IEnumerator GetEnumerator() { return _assistFluids.GetEnumerator(); }

        // Find, add and remove AssistFluids

        // Find the object following the string defined...
        // If empty or NULL pass back the first object found
        // FindNext("")            = First     FindNext(NULL)    = First
        // FindNext(Invalid)       = NULL      FindNext(Object Nbr) = Nbr+1
        // FindNext(Last Object)   = NULL
        public override fswObj GetNextObject(string Previous)
        {
            // Need to return a null if either there are no streams
            // defined or size = 0
            if (_assistFluids.Count() == 0) return null;

            // If the string is empty or NULL return the first stream
            if (Previous == null || Previous == "") return _assistFluids[0];

            // Matching is by Name, not Key. With duplicate names the first match wins.
            for (int a = 0; a < _assistFluids.Count(); a++)
            {
                if (_assistFluids[a].Name == Previous)
                {
                    // found matching name so return next in list
                    a++;
                    if (a >= _assistFluids.Count())
                    {
                        // last in list
                        return null;
                    }
                    else
                    {
                        return _assistFluids[a];
                    }
                }
            }

            // invalid stream name passed - return NULL
            return null;
        }
        public override int Count()
        {
            return _assistFluids.Count();
        }

        public void Add(fswAssistFluid NewAssistFluid)
        {
            // A fluid whose key already exists is silently ignored. It is not added to the case,
            // and the tips are not updated.
            if ((_assistFluids.FindAll(af => af.Key == NewAssistFluid.Key)).Count() == 0)
            {
                // Doesn't match any existing Assist Fluids so can be added
                _assistFluids.Add(NewAssistFluid);
                GetCase().AddItem(NewAssistFluid, false);

                // Update the tip in case the new Assist Fluid is to be displayed
                foreach (fswTip tip in GetCase().Tips)
                {
                    // Every tip is refreshed so a newly added fluid can show up in its reference
                    // lists.
                    tip.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                }
            }
        }

        public fswAssistFluid GetAssistFluid(string Key)
        {
            List<fswAssistFluid> CaseAFs = _assistFluids.FindAll(af => af.Key == Key);

            if (CaseAFs.Count() > 0)
            {
                return CaseAFs[0];
            }
            else
            {
                return null;
            }
        }
        public fswAssistFluid GetAssistFluidName(string TheName)
        {
            List<fswAssistFluid> AFs = _assistFluids.FindAll (af => af.Name == TheName);

            if (AFs.Count() > 0)
            {
                return AFs[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the lowest unused name in the form "AssistFluid n". For example, with 1 and 3
        /// taken it returns "AssistFluid 2".
        /// </summary>
        public string GetNewName()
        {
            int idx = 1;
            string S;
            do
            {
                S = "AssistFluid " + idx.ToString();
                idx++;
            } while (_assistFluids.FindAll(af => af.Name == S).Count() != 0);

            return S;
        }

        public void XmlRead(XElement El)
        {
            try
            {
                foreach (XElement AFEl in from af in El.Elements("AssistFluid") select af)
                {
                    // Each element is read before it is added. A duplicate key in the file is then
                    // dropped by Add without an error.
                    fswAssistFluid af = new fswAssistFluid(this.Owner);
                    if (af != null)
                    {
                        af.XmlRead(AFEl);
                        Add(af);
                    }
                }
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                // Errors from this library are passed through unchanged, and anything else is
                // wrapped as a file error.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error reading Assist Fluids", ex);
            }
        }
        public void XmlSave(XElement El)
        {
            try
            {
                foreach (fswAssistFluid AF in _assistFluids)
                {
                    AF.XmlSave(El);
                }
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error saving Assist Fluids", ex);
            }
        }
    }
}
