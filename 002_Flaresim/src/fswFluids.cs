/*
 * Holds a case's fluids in insertion order, identified by Key and shown by Name, and tells the
 * owning case whenever a fluid is actually added or removed. A single view is created on first
 * display and then refreshed through UpdateView, which the added, deleted and renamed
 * notifications call with a scope that depends on the object's exact type. XmlRead turns each
 * "Fluid" element into a fluid and XmlSave writes them back, keeping only Export-flagged fluids
 * when saving a fluid file. ImportFluidFile reads a fluid file into a temporary case, has the user
 * resolve clashing component, fluid and assist fluid names, then copies the items that were not
 * skipped into this case. InitialiseSummary and CSSaveSummary lay out and write a fixed 13-row
 * grid with one column per fluid.
 */
using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;
using Flaresim.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Flaresim
{
    public class fswFluids : fswObjColln, System.Collections.IEnumerable
    {
        /// <summary>
        /// List order matters: it sets the order of enumeration, of GetNextObject and of the
        /// summary grid columns.
        /// </summary>
        private List<fswFluid> _fluids;
        /// <summary>
        /// Stays null until the first ViewData call; UpdateView does nothing while it is null.
        /// </summary>
        private viewFluids _fluidsView;

        /// <summary>
        /// The list starts empty; fluids come in through Add, XmlRead or ImportFluidFile.
        /// </summary>
        public fswFluids(fswObj Case) : base(Case, "Fluids")
        {
            _fluids = new List<fswFluid>();
        }

        /// <summary>
        /// Yields from the live list, so adding or removing fluids while a caller is still
        /// iterating makes the List enumerator throw.
        /// </summary>
        public override IEnumerable ObjIterator()
        {
            foreach (fswFluid fl in _fluids)
            {
                yield return fl;
            }
        }

        /// <summary>
        /// Matches on Name, not Key, and returns the fluid after the first match. Example with
        /// fluids "A","B": null or "" gives A, "A" gives B, and "B" or an unknown name gives null.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_fluids.Count() == 0) return null;
            if (Previous == null || Previous == "")
            {
                return _fluids[0];
            }
            for (int i = 0; i < _fluids.Count(); ++i)
            {
                if (_fluids[i].Name == Previous)
                {
                    // The method returns straight after this step, so moving i forward never
                    // affects the loop itself.
                    i++;
                    if (i >= _fluids.Count()) return null;
                    return _fluids[i];
                }
            }
            return null;
        }

        public override int Count()
        {
            return _fluids.Count();
        }

        /// <summary>
        /// Looks up by Key. When nothing matches, the null result is not in the list, so Remove
        /// returns false, the case is not told and null is returned.
        /// </summary>
        public fswFluid Remove(string ObjKey)
        {
            fswFluid fl = this.GetFluid(ObjKey);
            if (_fluids.Remove(fl))
            {
                this.GetCase().RemoveItem(fl);
                return fl;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return _fluids.GetEnumerator();
        }

        /// <summary>
        /// A fluid whose Key is already present is silently ignored, and the case is told only when
        /// the fluid really goes in. Names are not checked here, so two fluids with different keys
        /// can share a name.
        /// </summary>
        public void Add(fswFluid NewFluid)
        {
            if (_fluids.FindAll(f => f.Key == NewFluid.Key).Count() == 0)
            {
                _fluids.Add(NewFluid);
                this.GetCase().AddItem(NewFluid);
            }
        }

        /// <summary>
        /// Returns the first fluid with this Key, or null when none has it.
        /// </summary>
        public fswFluid GetFluid(string Key)
        {
            List<fswFluid> fluids = _fluids.FindAll(f => f.Key == Key);
            if (fluids.Count() > 0) return fluids[0];
            else return null;
        }

        /// <summary>
        /// Same as GetFluid but matches on Name; with duplicate names the earliest added fluid
        /// wins.
        /// </summary>
        public fswFluid GetFluidName(string TheName)
        {
            List<fswFluid> fluids = _fluids.FindAll(f => f.Name == TheName);
            if (fluids.Count() > 0) return fluids[0];
            else return null;
        }

        /// <summary>
        /// Tries "Fluid 1", "Fluid 2" and so on and returns the first one not used as a name.
        /// Example: with "Fluid 1" and "Fluid 3" present it returns "Fluid 2". The list is finite,
        /// so the loop always ends.
        /// </summary>
        public string GetNewName()
        {
            int NameCounter = 1;
            string NewName;
            while (true)
            {
                NewName = "Fluid " + NameCounter.ToString();
                if (_fluids.FindAll(f => f.Name == NewName).Count == 0) break;
                NameCounter++;
            }
            return NewName;
        }

        /// <summary>
        /// The collection writes nothing itself; the whole save goes through the owning case's
        /// SaveCase.
        /// </summary>
        public void SaveFluidsToFile(string filePathName)
        {
            GetCase().SaveCase(filePathName, false);
        }

        /// <summary>
        /// The view is built once and then reused. A view that already exists is refreshed only
        /// when it is hidden or minimised, because a visible one is kept current by UpdateView.
        /// </summary>
        public override Control ViewData()
        {
            if (_fluidsView == null)
            {
                _fluidsView = new viewFluids(this);
                // The base-class view field is set to the same form, so code working through the
                // base type sees this view.
                _fswView = _fluidsView;
            }
            else if (!_fluidsView.Visible || _fluidsView.WindowState == FormWindowState.Minimized)
            {
                // Columns are rebuilt from the current fluid count before the data is refilled, so
                // every fluid has a column to write into.
                _fluidsView.UpdateColumns(_fluids.Count);
                _fluidsView.UpdateData();
            }
            // Show is called on every path, whether the view is new, refreshed or already visible.
            _fluidsView.Show();
            return _fswView;
        }

        /// <summary>
        /// Ignored while there is no view or it is hidden or minimised; ViewData catches up later.
        /// Columns are rebuilt only when the change comes from this collection with scope
        /// uvReferences or uvAll. Data is refilled for uvAll, uvData or uvResults from any source.
        /// Example: uvReferences from this collection rebuilds columns but leaves data alone.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_fluidsView == null) return;
            if (!_fluidsView.Visible || _fluidsView.WindowState == FormWindowState.Minimized) return;
            if (Source == this)
            {
                if (Scope == globals.fswUpdateViewEnum.uvReferences || Scope == globals.fswUpdateViewEnum.uvAll)
                {
                    _fluidsView.UpdateColumns(_fluids.Count);
                }
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll
                || Scope == globals.fswUpdateViewEnum.uvData || Scope == globals.fswUpdateViewEnum.uvResults)
            {
                _fluidsView.UpdateData();
            }
        }

        /// <summary>
        /// Compares exact runtime types, so subclasses of these types and any other object type
        /// cause no refresh. All three listed types ask for a full refresh.
        /// </summary>
        public override void AddedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswStack)) this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            else if (TheObj.GetType() == typeof(fswFluid)) this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            else if (TheObj.GetType() == typeof(fswAssistFluid)) this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        /// <summary>
        /// Only deleting a fluid refreshes data as well as columns; deleting a stack or assist
        /// fluid rebuilds columns only.
        /// </summary>
        public override void DeletedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswStack)) this.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            else if (TheObj.GetType() == typeof(fswFluid)) this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            else if (TheObj.GetType() == typeof(fswAssistFluid)) this.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
        }

        /// <summary>
        /// A renamed tip changes only the data cells, while the other three types change what the
        /// columns refer to.
        /// </summary>
        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswTip)) this.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            else if (TheObj.GetType() == typeof(fswStack)) this.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            else if (TheObj.GetType() == typeof(fswFluid)) this.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            else if (TheObj.GetType() == typeof(fswAssistFluid)) this.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
        }

        /// <summary>
        /// Each "Fluid" child element becomes a new fluid owned by Owner, reads itself with the
        /// importFluidFile flag and then goes through Add, which drops it if its Key is already
        /// present. The program's own exceptions pass through unchanged; any other exception is
        /// wrapped as a file error.
        /// </summary>
        public void XmlRead(XElement El, bool importFluidFile = false)
        {
            try
            {
                var fluidElements = from xf in El.Elements("Fluid")
                               select xf;
                foreach (var fluidElement in fluidElements)
                {
                    fswFluid newFluid = new fswFluid(Owner);
                    if (newFluid != null)
                    {
                        newFluid.XmlRead(fluidElement, importFluidFile);
                        Add(newFluid);
                    }
                }
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Fluids", ex);
            }
        }

        /// <summary>
        /// Passes the call to each fluid in list order and stops at the first one that throws.
        /// Every exception, including the program's own, is wrapped as a file error.
        /// </summary>
        public void RecallFixUp()
        {
            try
            {
                foreach (fswFluid fl in _fluids)
                {
                    fl.RecallFixUp();
                }
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error processing Fluids", ex);
            }
        }

        /// <summary>
        /// Each fluid writes itself into El and receives the saveFluidFile flag. Exceptions are
        /// handled as in XmlRead.
        /// </summary>
        public void XmlSave(XElement El, bool saveFluidFile = false)
        {
            try
            {
                foreach (fswFluid fl in _fluids)
                {
                    //If exporting only the fluids with Export = true need to be saved
                    if (saveFluidFile == false || fl.Export == true)
                    {
                        fl.XmlSave(El, saveFluidFile);
                    }
                }
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Fluids", ex);
            }
        }

        /// <summary>
        /// Returns true only when at least one source fluid is imported. It returns false when the
        /// file has no fluids or every clashing fluid was skipped, and it throws when the file does
        /// not validate. Nothing is added to this case until all name clashes have been settled.
        /// </summary>
        public bool ImportFluidFile(string FileName, bool ignoreVersionCheck = false)
        {
            bool importCompleted = false;
            fswCase ThisCase = this.GetCase();

            // The file is accepted only if the case's validator returns a root element; a null
            // result stops the import.
            XElement XFile = ThisCase.ValidateInputFile(FileName, true);
            if (XFile == null)
            {
                throw new fsexFileException(String.Format("File {0} does not seem to be a valid Flaresim Fluid input file", FileName));
            }

            if (!ignoreVersionCheck)
            {

                // A missing version element leaves 0, so any package version above 0 shows the
                // warning. The warning never stops the import.
                double vmgPkgVer = 0;
                XElement xmlVmgVer = XFile.Element("VMGPkgVer");
                if (xmlVmgVer != null)
                {
                    vmgPkgVer = generics.ReadFileDbl(xmlVmgVer.Value);
                }

                if (thermoVMGIface.GetVMGPkgVer() > vmgPkgVer)
                {
                    MessageBox.Show("The fluid file was created using an older version of Flaresim. \nPlease review the run results.", "Warning: Older version!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            //Load the Fluid file into a new, temporary FSW Case
            bool FileIncludesCompositions = true;
            // The file's components, fluids and assist fluids go into a separate case, so renaming
            // can happen there without touching this case. Components are read first, then fluids
            // with the composition flag set, then assist fluids.
            fswCase SourceCase = new fswCase();
            SourceCase.SetName(ThisCase.Name);
            int ImportVersion = 0;
            SourceCase.Components.XmlRead(XFile, ImportVersion);
            SourceCase.Fluids.XmlRead(XFile, FileIncludesCompositions);
            SourceCase.AssistFluids.XmlRead(XFile);

            //Make lists of fluids, assist fluids and components in both cases
            List<string> CurrFluidNames = new List<string>();
            // These lists carry the naming decisions: a clashing source name is stored as
            // "Name|XX---" until renamed. A renamed one becomes "Name|NewName" and an unclashing
            // one stays as "Name".
            List<string> CurrAssistFluidNames = new List<string>();
            List<string> SourceFluidNames = new List<string>();
            List<string> SourceAssistFluidNames = new List<string>();

            foreach (fswFluid fl in _fluids)
            {
                // Fluids with an empty name are left out, so they never count as clashes.
                if (fl != null && fl.Name != "") CurrFluidNames.Add(fl.Name);
            }
            foreach (fswAssistFluid afl in ThisCase.AssistFluids)
            {
                if (afl != null && afl.Name != "") CurrAssistFluidNames.Add(afl.Name);
            }
            foreach (fswFluid fl in SourceCase.Fluids)
            {
                if (fl != null)
                {
                    // One entry per non-null source fluid, in enumeration order, because the
                    // import loop below pairs SourceFluidNames with SourceCase.Fluids by index.
                    if (CurrFluidNames.Contains(fl.Name)) SourceFluidNames.Add(fl.Name + "|XX---");
                    else SourceFluidNames.Add(fl.Name);
                }
            }
            foreach (fswAssistFluid afl in SourceCase.AssistFluids)
            {
                if (afl != null)
                {
                    if (CurrAssistFluidNames.Contains(afl.Name)) SourceAssistFluidNames.Add(afl.Name + "|XX---");
                    else SourceAssistFluidNames.Add(afl.Name);
                }
            }

            //Check for duplicate names of components that are different
            foreach (fswComponent comp in ThisCase.Components)
            {
                //This loop renames new components so that they don't clash with existing
                if (comp.VMGName.Value == "") //Experimental Component
                {
                    // Only current components with an empty VMGName are checked. A same-named
                    // source component that IsSameComponent says differs must be renamed.
                    fswComponent ECompSrc = SourceCase.Components.GetComponentName(comp.Name);
                    if (ECompSrc != null && !ECompSrc.IsSameComponent(comp))
                    {
                        // Cancel is hidden and the loop repeats until an OK answer is given that
                        // names no component in either case. Closing without OK, or an empty
                        // answer, just asks again.
                        bool spin = true;
                        while (spin)
                        {
                            string Prompt = string.Format("Enter a new name for \"{0}\" component.", ECompSrc.Name);
                            viewQuestion qv = new viewQuestion("Duplicate Component Name", Prompt);
                            qv.HideCancelBtn();
                            if (qv.ShowDialog() == DialogResult.OK && qv.Answer != "")
                            {
                                fswComponent existing = ThisCase.Components.GetComponentName(qv.Answer);
                                fswComponent existing2 = SourceCase.Components.GetComponentName(qv.Answer);
                                if (existing == null && existing2 == null)
                                {
                                    // The component is taken out of the source collection before
                                    // its name and key change and put back afterwards, so it
                                    // re-enters under the new values.
                                    SourceCase.Components.Remove(ECompSrc);
                                    ECompSrc.SetName(qv.Answer);
                                    ECompSrc.SetKey(qv.Answer);
                                    SourceCase.Components.Add(ECompSrc);
                                    //Need to update all the fluid compositions that use this component
                                    foreach (fswFluid fl in SourceCase.Fluids)
                                    {
                                        if (fl.HasComposition)
                                        {
                                            // Looks up each composition entry under the
                                            // component's new key; where one is found it takes the
                                            // new name and CompUpdate(null) is called on the
                                            // composition.
                                            fswComponent srcComp = fl.Composition.GetComponent(ECompSrc.Key);
                                            if (srcComp != null)
                                            {
                                                srcComp.SetName(ECompSrc.Name);
                                                fl.Composition.CompUpdate(null);
                                            }
                                        }
                                    }
                                    spin = false;
                                }
                                else
                                {
                                    MessageBox.Show("Name entered is already in use.\nPlease enter a different name.", "Invalid Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                        }
                    }
                }
            }

            //Check for duplicate names of fluids and assist fluids
            if (CurrFluidNames.Count() > 0 && SourceFluidNames.Count > 0)       //If cause of any duplicate name in target case
            {
                // Only entries carrying the marker are asked about. Cancel or an empty answer
                // leaves the marker, so that fluid is skipped. A rejected answer moves i back one
                // so the same fluid is asked about again. The new name is checked only against the
                // current case's fluid names.
                for (int i = 0; i < SourceFluidNames.Count; i++)
                {
                    string FName = SourceFluidNames[i];
                    if (FName.EndsWith("|XX---"))
                    {
                        // The marker "|XX---" is six characters long, so this recovers the plain
                        // source name.
                        FName = FName.Substring(0, (FName.Length - 6));
                        string Prompt = string.Format("Enter a new name for \"{0}\" fluid or click <Cancel> to skip.", FName);
                        viewQuestion qv = new viewQuestion("Duplicate Fluid Name", Prompt);
                        if (qv.ShowDialog() == DialogResult.OK && qv.Answer != "")
                        {
                            bool Clear = true;
                            if (!generics.ValidateUserInput(qv.Answer, @"@()", 150))
                            {
                                Clear = false;
                            }

                            if (CurrFluidNames.Contains(qv.Answer))
                            {
                                Clear = false;
                                MessageBox.Show("Name entered is already in use.\nPlease enter a different name.", "Invalid Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            if (Clear)
                            {
                                // Example: "Gas" renamed to "Gas 2" is stored as "Gas|Gas 2",
                                // which no longer ends with the marker, and the import takes the
                                // text after the bar.
                                FName += "|" + qv.Answer;
                                SourceFluidNames[i] = FName;
                            }
                            else
                            {
                                i--;
                            }
                        }
                    }
                }
            }
            if (CurrAssistFluidNames.Count() > 0 && SourceAssistFluidNames.Count > 0)
            {
                // Same scheme as the fluid loop above, applied to assist fluid names and checked
                // against the current assist fluid names.
                for (int i = 0; i < SourceAssistFluidNames.Count; i++)
                {
                    string FName = SourceAssistFluidNames[i];
                    if (FName.EndsWith("|XX---"))
                    {
                        FName = FName.Substring(0, (FName.Length - 6));
                        string Prompt = string.Format("Enter a new name for \"{0}\" assist fluid or click <Cancel> to skip.", FName);
                        viewQuestion qv = new viewQuestion("Duplicate Assist Fluid Name", Prompt);
                        if (qv.ShowDialog() == DialogResult.OK && qv.Answer != "")
                        {
                            bool Clear = true;
                            if (!generics.ValidateUserInput(qv.Answer, @"@()", 150))
                            {
                                Clear = false;
                            }

                            if (CurrAssistFluidNames.Contains(qv.Answer))
                            {
                                Clear = false;
                                MessageBox.Show("Name entered is already in use.\nPlease enter a different name.", "Invalid Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            if (Clear)
                            {
                                FName += "|" + qv.Answer;
                                SourceAssistFluidNames[i] = FName;
                            }
                            else
                            {
                                i--;
                            }
                        }
                    }
                }

            }

            //If there are any fluids to import
            bool ImportFluids = false;
            // At least one unskipped source fluid is needed. Assist fluids are imported only
            // inside the branch below, so they are never imported on their own.
            bool CompsAdded = false;
            foreach (string FName in SourceFluidNames)
            {
                if (!FName.EndsWith("|XX---"))
                {
                    ImportFluids = true;
                    break;
                }
            }

            if (ImportFluids)
            {
                //Import the fluids
                //The fluids have to be imported in two Parts Because the name might be different:
                //The Fluid compositions first have to be checked if they all exist, and added to current case if not
                //Then the compositions are re-linked across the two cases during fluid import

                foreach (fswComponent thecomp in SourceCase.Components)
                {
                    if (ThisCase.Components.Add(thecomp))
                    {
                        CompsAdded = true;
                    }
                }
                if (CompsAdded)
                {
                    ThisCase.Components.UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                }

                // i walks SourceFluidNames in step with SourceCase.Fluids and moves on for skipped
                // fluids too, keeping the pairing intact.
                int i = 0;
                foreach (fswFluid fl in SourceCase.Fluids)
                {
                    string FName = SourceFluidNames[i];
                    if (!FName.EndsWith("|XX---"))
                    {
                        int iBar = FName.IndexOf('|');
                        if (iBar > -1)
                        {
                            FName = FName.Substring(iBar + 1);
                        }

                        // The copy is owned by this case. Its name is the renamed value when one
                        // was given, otherwise the source name, and the data comes from the source
                        // fluid.
                        fswFluid newFluid = new fswFluid(ThisCase);
                        newFluid.Name = FName;
                        newFluid.Copy(fl);
                        this.Add(newFluid);
                    }
                    i++;
                }

                //Check if any of the fluids that was imported uses an external thermo model
                string[] externalMethods = {
                    "Symmetry Fluids Engine",
                    "REFPROP",
                    "Welltest API"
                };

                // Covers every fluid in this case, including ones that existed before the import,
                // whose thermo method is one of the three listed.
                foreach (fswFluid fl in ThisCase.Fluids)
                {
                    if (externalMethods.Contains(fl.ThermoMethod.Value))
                    {
                        //This will update the fluid without recalc the calculation
                        fl.CompChanged();
                        fl.PreCalculate();
                        fl.PostCalculate();
                    }
                }


                // Uses its own index in step with SourceCase.AssistFluids, with the same marker
                // and rename handling as the fluids.
                if (SourceAssistFluidNames.Count > 0)
                {
                    i = 0;
                    foreach (fswAssistFluid afl in SourceCase.AssistFluids)
                    {
                        string FName = SourceAssistFluidNames[i];
                        if (!FName.EndsWith("|XX---"))
                        {
                            int iBar = FName.IndexOf('|');
                            if (iBar > -1)
                            {
                                FName = FName.Substring(iBar + 1);
                            }

                            fswAssistFluid newAssistFluid = new fswAssistFluid(ThisCase);
                            newAssistFluid.Name = FName;
                            newAssistFluid.Copy(afl);
                            ThisCase.AssistFluids.Add(newAssistFluid);
                        }
                        i++;
                    }
                }
                importCompleted = true;
            }
            return importCompleted;
        }

        #region Export Summary Methods

        /// <summary>
        /// Column 0 holds row labels, column 1 units and columns 2 onward one fluid each. Example:
        /// 3 fluids give 5 columns. Rows 0, 2, 5, 8 and 11 are section headers, and the label rows
        /// between them are set back to normal style.
        /// </summary>
        public void InitialiseSummary(C1FlexGrid TheGrid)
        {
            TheGrid.Cols.Count = this.Count() + 2; //Extra column for properties and units
            TheGrid.Rows.Count = 13;

            TheGrid.Cols[0].Width = 120;
            TheGrid.Cols[1].Width = 100;

            TheGrid[0, 0] = "Fluid Name";
            TheGrid.Rows[0].Style = grids.HeaderStyle;
            CellRange CellRF = TheGrid.GetCellRange(0, 0, 0, 1);
            CellRF.Style = grids.HeaderStyle; // Ensure col 0 and 1 is header style for first three rows in case there are unusual fluid names
            TheGrid[1, 0] = "Calculation Method";
            CellRF = TheGrid.GetCellRange(1, 0, 1, 0);
            CellRF.Style = TheGrid.Styles.Normal; // Reset regular method to normal style - may have changed due to fluid name being very long
            TheGrid[2, 0] = "Conditions";
            TheGrid.Rows[2].Style = grids.HeaderStyle;
            CellRF = TheGrid.GetCellRange(2, 0, 2, 1);
            CellRF.Style = grids.HeaderStyle; // Ensure col 0 and 1 is header style for first three rows in case there are unusual fluid names
            TheGrid[3, 0] = "Temperature";
            TheGrid[4, 0] = "Ref. Pressure";
            CellRF = TheGrid.GetCellRange(3, 0, 4, 0);
            CellRF.Style = TheGrid.Styles.Normal; // Reset regular methods to normal style - may have changed due to fluid name being very long
            TheGrid[5, 0] = "Properties";
            TheGrid.Rows[5].Style = grids.HeaderStyle;
            CellRF = TheGrid.GetCellRange(5, 0, 5, 1);
            CellRF.Style = grids.HeaderStyle; // Ensure col 0 and 1 is header style for first three rows in case there are unusual fluid names
            TheGrid[6, 0] = "Mole Weight";
            TheGrid[7, 0] = "Lower Heating Value";
            CellRF = TheGrid.GetCellRange(6, 0, 7, 0);
            CellRF.Style = TheGrid.Styles.Normal; // Reset regular methods to normal style - may have changed due to fluid name being very long
            TheGrid[8, 0] = "Critical Properties";
            TheGrid.Rows[8].Style = grids.HeaderStyle;
            CellRF = TheGrid.GetCellRange(8, 0, 8, 1);
            CellRF.Style = grids.HeaderStyle; // Ensure col 0 and 1 is header style for first three rows in case there are unusual fluid names
            TheGrid[9, 0] = "Critical Pressure";
            TheGrid[10, 0] = "Critical Temperature";
            CellRF = TheGrid.GetCellRange(9, 0, 10, 0);
            CellRF.Style = TheGrid.Styles.Normal; // Reset regular methods to normal style - may have changed due to fluid name being very long
            TheGrid[11, 0] = "Export";
            TheGrid.Rows[11].Style = grids.HeaderStyle;
            CellRF = TheGrid.GetCellRange(11, 0, 11, 1);
            CellRF.Style = grids.HeaderStyle; // Ensure col 0 and 1 is header style for first three rows in case there are unusual fluid names
            TheGrid[12, 0] = "Export to File";
            CellRF = TheGrid.GetCellRange(12, 0, 12, 0);
            CellRF.Style = TheGrid.Styles.Normal; // Reset regular methods to normal style - may have changed due to fluid name being very long

            // Despite its name, r walks the fluid columns from 2 up, giving each the same width.
            for (int r = 2; r < TheGrid.Cols.Count; r++)
            {
                TheGrid.Cols[r].Width = 130;
            }
        }

        public void CSSaveSummary(string SaveRoot, csAction TheAction)
        {
            // The parts are joined with no separator, so SaveRoot must already end with one.
            // Example: "out/" + "fluids" + "." + "csv" gives "out/fluids.csv". Option also picks
            // the format passed to SaveGrid.
            string FileName = SaveRoot + TheAction.FileName + "." + TheAction.Option;

            C1FlexGrid TheGrid = new C1FlexGrid();
            InitialiseSummary(TheGrid);

            TheGrid[1, 1] = "";
            TheGrid[2, 1] = "";
            // The unit symbols written into column 1 are read back below as the unit for each
            // value, so the values and the unit column always agree.
            TheGrid[3, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
            TheGrid[4, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
            TheGrid[5, 1] = "";
            TheGrid[6, 1] = "";
            TheGrid[7, 1] = fswFlaresim.UnitMgr.MassEnergy.InterfaceUnit.Symbol;
            TheGrid[8, 1] = "";
            TheGrid[9, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
            TheGrid[10, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
            TheGrid[11, 1] = "";
            TheGrid[12, 1] = "";
            // col starts at 1 and is incremented before use, so the first fluid lands in column 2.
            // Rows 11 and 12 get labels but no values here.
            int col = 1;
            foreach (fswFluid fl in _fluids)
            {
                col++;
                TheGrid[0, col] = fl.Name;
                grids.UpdateString(TheGrid, 1, col, fl.ThermoMethod);
                grids.UpdateValue(TheGrid, 3, col, fl.Temperature, TheGrid[3, 1].ToString(), "sigfig");
                grids.UpdateValue(TheGrid, 4, col, fl.RefPressure, TheGrid[4, 1].ToString(), "sigfig");
                // Mole weight is written with an empty unit, matching the blank unit cell in row
                // 6.
                grids.UpdateValue(TheGrid, 6, col, fl.MoleWt, "", "sigfig");
                grids.UpdateValue(TheGrid, 7, col, fl.LHV, TheGrid[7, 1].ToString(), "sigfig");
                grids.UpdateValue(TheGrid, 9, col, fl.PC, TheGrid[9, 1].ToString(), "sigfig");
                grids.UpdateValue(TheGrid, 10, col, fl.TC, TheGrid[10, 1].ToString(), "sigfig");
            }

            // The grid exists only in memory until this call writes it in the chosen format.
            grids.SaveGrid(FileName, TheAction.Option, TheGrid);
        }
        #endregion

    }
}
