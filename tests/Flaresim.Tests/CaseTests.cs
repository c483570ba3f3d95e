using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Flaresim.Tests
{
    // Shared steps of the case tests: what fswCase.AddObject does once its licence check has passed,
    // a case file made with the program's classes, and the case window's private parts.
    static class CaseJobs
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fswcase" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // fswCase.AddObject's success path (its licence check refuses here).
        public static fswObj Add(fswCase c, string type)
        {
            switch (type)
            {
                case "Environment":
                    fswEnvironment env = new fswEnvironment(c);
                    c.Environments.Add(env);
                    c.CalcOptions.ActivateEnvironment(env);
                    return env;
                case "Fluid":
                    fswFluid fluid = new fswFluid(c);
                    c.Fluids.Add(fluid);
                    return fluid;
                case "Stack":
                    fswStack stack = new fswStack(c, true);
                    c.Stacks.Add(stack);
                    return stack;
                case "Tip":
                    fswTip tip = new fswTip(c);
                    c.Tips.Add(tip);
                    return tip;
                case "Point":
                    fswRPoint point = new fswRPoint(c, true);
                    c.RPoints.Add(point);
                    return point;
                case "Grid":
                    fswRGrid grid = new fswRGrid(c);
                    c.RGrids.Add(grid);
                    return grid;
                default:
                    fswNote note = new fswNote(c);
                    c.Notes.Add(note);
                    return note;
            }
        }

        // A case with a fluid, an environment, a stack, a tip, a receptor point and a grid, given
        // values as the editors give them, saved to file.
        public static fswCase MakeCase(string file)
        {
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = (fswFluid)Add(c, "Fluid");
            fluid.Temperature.ValidateUnitValue("320", "K");
            fluid.MoleWt.ValidateUnitValue("20", "");
            fswEnvironment env = (fswEnvironment)Add(c, "Environment");
            env.WindSpeed.ValidateUnitValue("7", "m/s");
            fswStack stack = (fswStack)Add(c, "Stack");
            stack.Length.ValidateUnitValue("45", "m");
            fswTip tip = (fswTip)Add(c, "Tip");
            tip.OnStackString.ValidateString(stack.Name);
            tip.PrimaryFluidString.ValidateString(fluid.Name);
            tip.PrimaryMassFlow.ValidateUnitValue("25", "kg/s");
            fswRPoint point = (fswRPoint)Add(c, "Point");
            point.Location.X.ValidateUnitValue("60", "m");
            Add(c, "Grid");
            Assert.True(c.SaveCase(file));
            return c;
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static TreeView Tree(viewCase view)
        {
            return Field<TreeView>(view, "treeView1");
        }

        // The names under a collection node of the case tree.
        public static string[] Under(viewCase view, string collection)
        {
            return Tree(view).Nodes.Find(collection, true)[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        // Selects an object's (or a collection's) node in the case tree and clicks a tree button.
        public static void Click(viewCase view, string handler, string key)
        {
            Tree(view).SelectedNode = Tree(view).Nodes.Find(key, true)[0];
            Call(view, handler, view, EventArgs.Empty);
            Application.DoEvents();
        }

        public static int Image(viewCase view, fswObj o)
        {
            return Tree(view).Nodes.Find(o.Key, true)[0].ImageIndex;
        }

        // Answers the next modal dialog of type T: reads it, then closes it.
        public static void Answer<T>(Action<T> read) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Dispose();
                read(dialog);
                dialog.Close();
            };
            timer.Start();
        }

        public static bool Shows(C1.Win.C1FlexGrid.C1FlexGrid grid, string text)
        {
            for (int r = 0; r < grid.Rows.Count; r++)
                for (int col = 0; col < grid.Cols.Count; col++)
                    if (Convert.ToString(grid[r, col]) == text)
                        return true;
            return false;
        }

        // A gas of methane and ethane (0.9, 0.1 by mole) with the given thermo method.
        public static fswFluid Gas(fswCase c, string method)
        {
            fswFluid fluid = (fswFluid)Add(c, "Fluid");
            fluid.ThermoMethod.ValidateString(method);
            fluid.Composition.AddComponent(c.Components.GetComponentName("Methane"), true);
            fluid.Composition.AddComponent(c.Components.GetComponentName("Ethane"), true);
            fluid.Composition.GetFraction(0).ValidateUnitValue("0.9", "");
            fluid.Composition.GetFraction(1).ValidateUnitValue("0.1", "");
            return fluid;
        }

        // The main window as Main runs it, shown. Its licence heartbeat (60 s,
        // behind the licence) is stopped: here the process goes on after the window.
        public static viewFlaresimMain OpenMain(string file = null)
        {
            viewFlaresimMain main = file == null ? new viewFlaresimMain() : new viewFlaresimMain(file);
            main.Show();
            Application.DoEvents();
            Field<Timer>(main, "timerHB").Dispose();
            return main;
        }

        // Closes a window without the save prompt.
        public static void Close(Form form)
        {
            foreach (fswCase c in fswFlaresim.Cases)
                c.IsDirty = false;
            form.Close();
            form.Dispose();
            Application.DoEvents();
        }
    }

    public class CaseTests
    {
        [Fact]
        public void MainWindowOpensANewCaseOrTheFileGiven()
        {
            FlaresimStart.BehindLicence();
            string file = Path.Combine(CaseJobs.TempDir(), "engine gas.fsw");
            fswCase made = fswFlaresim.CreateNewCase();
            CaseJobs.Gas(made, fswFlaresim.ThermoMethodText.Split('|')[0]);
            Assert.True(made.SaveCase(file));
            made.Delete(false);

            viewFlaresimMain main = CaseJobs.OpenMain();
            Assert.True(main.IsMdiContainer);
            viewCase view = Assert.IsType<viewCase>(Assert.Single(main.MdiChildren));
            Assert.True(view.ObjectOwner.NewCase);
            Assert.Empty(CaseJobs.Under(view, "Fluid"));
            CaseJobs.Close(main);

            // Main runs one window after another for the files given; closing the first stopped
            // the thermo engine, which the next file's fluid starts again.
            main = CaseJobs.OpenMain(file);
            view = Assert.IsType<viewCase>(Assert.Single(main.MdiChildren));
            Assert.Equal(file, view.ObjectOwner.FullName);
            fswFluid fluid = view.ObjectOwner.Fluids.Cast<fswFluid>().Single();
            Assert.Equal(new[] { fluid.Name }, CaseJobs.Under(view, "Fluid"));
            Assert.True(fluid.PreCalculate());
            Assert.Equal(202.0, fluid.TC.Value, 2.0);
            fluid.PostCalculate();
            CaseJobs.Close(main);
        }

        [Fact]
        public void FileNewOpensACaseFromTheDefaultWithTheSetupWizard()
        {
            FlaresimStart.BehindLicence();
            viewFlaresimMain main = CaseJobs.OpenMain();
            CaseJobs.Call(main, "NewCase", main, EventArgs.Empty);
            Application.DoEvents();

            Assert.Equal(2, main.MdiChildren.Length);
            fswCase c = fswFlaresim.Cases.Last();
            Assert.True(c.NewCase);
            Assert.Equal("New " + c.Key, c.FullName);
            // Preferences.UseWizard is on: the wizard shows in the case window.
            Form wizard = (Form)c.Wizard.GetView();
            Assert.IsType<viewWizard>(wizard);
            Assert.True(wizard.Visible);
            // Building the case from the wizard is licence-gated: refused, it adds nothing.
            c.Wizard.BuildCase();
            Assert.Equal(0, c.Fluids.Count());
            CaseJobs.Close(main);
        }

        [Fact]
        public void CaseFileOpensSavesAndReopensWithItsValues()
        {
            FlaresimStart.BehindLicence();
            string dir = CaseJobs.TempDir();
            string file = Path.Combine(dir, "made.fsw"), other = Path.Combine(dir, "other.fsw"), copy = Path.Combine(dir, "copy.fsw");
            CaseJobs.MakeCase(file).Delete(false);
            CaseJobs.MakeCase(other).Delete(false);

            viewFlaresimMain main = CaseJobs.OpenMain(file);
            fswCase c = fswFlaresim.OpenCase(other);
            c.ViewData();
            Application.DoEvents();
            viewCase view = (viewCase)main.MdiChildren[0];
            fswCase made = view.ObjectOwner;
            foreach (string kind in new[] { "Fluid", "Environment", "Stack", "Tip", "Point", "Grid" })
                Assert.Single(CaseJobs.Under(view, kind));
            Assert.Equal(made.Fluids.Cast<fswFluid>().Single().Name, CaseJobs.Under(view, "Fluid")[0]);

            // Save All saves every case window.
            ((fswFluid)made.Fluids.Cast<fswFluid>().Single()).Temperature.ValidateUnitValue("330", "K");
            c.Stacks.Cast<fswStack>().Single().Length.ValidateUnitValue("50", "m");
            Assert.True(made.IsDirty);
            CaseJobs.Call(main, "SaveAll_Click", main, EventArgs.Empty);
            Assert.False(made.IsDirty);
            Assert.False(c.IsDirty);
            // Save As (the path its dialog returns) renames the case; zip for e-mail lists it.
            Assert.True(made.SaveCase(copy));
            Assert.Equal(copy, made.FullName);
            Assert.Equal(copy, CaseJobs.Field<ToolStripMenuItem>(main, "recentFile1").Text);
            view.SaveCaseZip(view, EventArgs.Empty);
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, "copy.zip")))
                Assert.Equal(new[] { "copy.fsw" }, zip.Entries.Select(e => e.FullName));
            CaseJobs.Close(main);

            fswCase again = fswFlaresim.OpenCase(copy), second = fswFlaresim.OpenCase(other);
            fswFluid fluid = again.Fluids.Cast<fswFluid>().Single();
            fswTip tip = again.Tips.Cast<fswTip>().Single();
            fswStack stack = again.Stacks.Cast<fswStack>().Single();
            Assert.Equal(330, fluid.Temperature.Value, 6);
            Assert.Equal(20, fluid.MoleWt.Value, 6);
            Assert.Equal(7, again.Environments.Cast<fswEnvironment>().Single().WindSpeed.Value, 6);
            Assert.Equal(45, stack.Length.Value, 6);
            Assert.Equal(25, tip.PrimaryMassFlow.Value, 6);
            Assert.Equal(new[] { fluid.Name, stack.Name }, new[] { tip.PrimaryFluidString.Value, tip.OnStackString.Value });
            Assert.Equal(60, again.RPoints.Cast<fswRPoint>().Single().Location.X.Value, 6);
            Assert.Single(again.RGrids.Cast<fswRGrid>());
            Assert.Equal(50, second.Stacks.Cast<fswStack>().Single().Length.Value, 6);
            again.Delete(false);
            second.Delete(false);
        }

        [Fact]
        public void ZipAndPackagedExportsLeaveTheCaseAndItsFileAsTheyWere()
        {
            FlaresimStart.BehindLicence();
            string dir = CaseJobs.TempDir(), file = Path.Combine(dir, "made.xml");
            CaseJobs.MakeCase(file).Delete(false);
            // Zip for e-mail of a case saved as .xml makes made.zip beside it.
            viewFlaresimMain main = CaseJobs.OpenMain(file);
            ((viewCase)main.MdiChildren[0]).SaveCaseZip(main, EventArgs.Empty);
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, "made.zip")))
                Assert.Equal(new[] { "made.xml" }, zip.Entries.Select(e => e.FullName));
            CaseJobs.Close(main);

            // The server's packaged export of an edited case leaves it unsaved, named and listed as before.
            FlaresimServer server = new FlaresimServer();
            string key = server.CaseAction("OPEN", "", file, "").Substring(3);
            fswCase c = fswFlaresim.GetCase(key.Split('|')[0]);
            c.Stacks.Cast<fswStack>().Single().Length.ValidateUnitValue("50", "m");
            Assert.StartsWith("OK:", server.CaseAction("SAVEVMGZIP", key, Path.Combine(dir, "made.fsz"), ""));
            Assert.True(File.Exists(Path.Combine(dir, "made.fsz")) && c.IsDirty);
            Assert.Equal(new[] { file, file, file }, new[] { c.FullName, c.Name, c.CaseSummary.LastSavedAs });
            Assert.Equal(file, fswFlaresim.RecentFiles[fswFlaresim.RecentFiles.FileCount - 1]);
            c.Delete(false);
        }

        [Fact]
        public void CaseTreeAddsCopiesRenamesIgnoresActivatesAndDeletes()
        {
            FlaresimStart.BehindLicence();
            viewFlaresimMain main = CaseJobs.OpenMain();
            viewCase view = (viewCase)main.MdiChildren[0];
            fswCase c = view.ObjectOwner;

            // Add is licence-gated: refused, the tree and the case stay as they were.
            CaseJobs.Click(view, "add_Click", "Fluid");
            Assert.Equal(0, c.Fluids.Count());
            fswFluid fluid = (fswFluid)CaseJobs.Add(c, "Fluid");
            fswTip tip = (fswTip)CaseJobs.Add(c, "Tip");
            tip.PrimaryFluidString.ValidateString(fluid.Name);
            Assert.Equal(new[] { fluid.Name }, CaseJobs.Under(view, "Fluid"));
            CaseJobs.Click(view, "view_Click", fluid.Key);
            Form editor = (Form)fluid.GetView();
            Assert.True(editor.Visible && editor.Parent == CaseJobs.Field<SplitContainer>(view, "splitContainer2").Panel2);

            fluid.Temperature.ValidateUnitValue("350", "K");
            CaseJobs.Click(view, "copy_Click", fluid.Key);
            fswFluid copy = c.Fluids.Cast<fswFluid>().Last();
            Assert.Equal(350, copy.Temperature.Value, 6);
            Assert.Equal(new[] { fluid.Name, copy.Name }, CaseJobs.Under(view, "Fluid"));

            // Renaming reaches the tree and the tip that uses the fluid; a name in use is refused.
            fluid.SetName("Feed gas");
            copy.SetName("feed GAS");
            Assert.Equal(new[] { "Feed gas", copy.Name }, CaseJobs.Under(view, "Fluid"));
            Assert.NotEqual("feed GAS", copy.Name);
            Assert.Equal("Feed gas", tip.PrimaryFluidString.Value);

            // One environment is active at a time.
            fswEnvironment env1 = (fswEnvironment)CaseJobs.Add(c, "Environment"), env2 = (fswEnvironment)CaseJobs.Add(c, "Environment");
            Assert.Equal(new[] { false, true }, new[] { env1.IsActive, env2.IsActive });
            CaseJobs.Click(view, "activate_Click", env1.Key);
            Assert.Equal(new[] { true, false }, new[] { env1.IsActive, env2.IsActive });
            Assert.Equal(6, CaseJobs.Image(view, env2));
            CaseJobs.Click(view, "ignore_Click", tip.Key);
            Assert.False(tip.IsActive);
            Assert.Equal(6, CaseJobs.Image(view, tip));
            CaseJobs.Click(view, "activate_Click", tip.Key);
            Assert.True(tip.IsActive);

            // Deleting the fluid takes it from the tree and from the tip.
            CaseJobs.Click(view, "delete_Click", fluid.Key);
            Assert.Equal(new[] { copy.Name }, CaseJobs.Under(view, "Fluid"));
            Assert.Equal(new[] { copy }, c.Fluids.Cast<fswFluid>());
            Assert.Equal("", tip.PrimaryFluidString.Value);
            // Collection nodes are not deleted.
            CaseJobs.Click(view, "delete_Click", "Fluid");
            Assert.Single(c.Fluids.Cast<fswFluid>());
            CaseJobs.Close(main);
        }

        // Entry 0 of ThermoMethodText is the thermo engine's method (VMGPresent), then "Flaresim" and "REFPROP".
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void GasInitialisesWithEachCompositionThermoMethod(int entry)
        {
            FlaresimStart.BehindLicence();
            string method = fswFlaresim.ThermoMethodText.Split('|')[entry];
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = CaseJobs.Gas(c, method);
            Assert.Equal(new[] { "thermoVMG", "thermoFlaresim", "thermoRefprop" }[entry], fluid.ThermoObject.GetType().Name);

            // As the engine's PreCalculateFixed and DoPostCalculate call it.
            Assert.True(fluid.PreCalculate());
            Assert.Equal(17.4457, fluid.MoleWt.Value, 3);
            Assert.Equal(4.96e7, fluid.LHV.Value, 4.96e7 * 0.01);
            Assert.Equal(202.0, fluid.TC.Value, 2.0);
            Assert.Equal(4.63e6, fluid.PC.Value, 4.63e4);
            Assert.Equal(1.295, fluid.CpCv.Value, 0.01);
            Assert.Equal(0.7087, fluid.ThermoObject.MassDensity(101325, 300), 0.007);
            Assert.Equal(2191, fluid.ThermoObject.SpecificHeat(2e5, 313.15), 22.0);      // J/kg K
            fluid.PostCalculate();
            c.Delete(false);
        }

        // A REFPROP fluid file the library lacks: each calculation, also one after a refused lock,
        // sets the library up again and reports its whole message.
        [Fact]
        public void RefpropSetupFailureIsRetriedAndReportedWhole()
        {
            FlaresimStart.BehindLicence();
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = CaseJobs.Gas(c, "REFPROP");
            fluid.Composition.GetComponent(1).RefPropFile.ValidateString("R134A.FLD");
            FlaresimThermo.thermoRefprop.CaseLock = "Other";
            Assert.False(fluid.PreCalculate());
            FlaresimThermo.thermoRefprop.CaseLock = "";
            for (int i = 0; i < 2; i++)
            {
                Assert.False(fluid.PreCalculate());
                Assert.EndsWith("R134A.FLD", ErrorHandling.fsexFlaresimException.LastMessage);
            }
            Assert.Equal("", FlaresimThermo.thermoRefprop.CaseLock);
            c.Delete(false);
        }

        [Fact]
        public void EngineMethodStartsBehindTheEnginesOwnLicenceCheck()
        {
            FlaresimStart.BehindLicence();
            // SetDllDirectoryA's DllImport is Flaresim.exe's: its map is read from Flaresim.exe.config.
            string exe = typeof(fswFlaresim).Assembly.Location;
            Assert.Contains("<dllmap dll=\"kernel32.dll\"", File.ReadAllText(exe + ".config"));
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = CaseJobs.Gas(c, fswFlaresim.ThermoMethodText.Split('|')[0]);
            // The engine's components stand in the composition under their engine names.
            Assert.Equal(new[] { "vmg_Methane", "vmg_Ethane" }, fluid.Composition.CompList.Select(x => x.Comp.Name));
            // The engine started, and its licence check refuses, leaving the code as it was.
            int code = 1;
            Assert.False(FlaresimThermo.thermoVMGIface.CheckLicense(ref code, 25, false));
            Assert.Equal(1, code);
            c.Delete(false);
        }

        // Add Component on an engine fluid: the picker lists the engine's compounds from its
        // database in groups, its search finds them, and the ones added make the composition.
        [Fact]
        public void EnginePickerListsItsCompoundsAndAddsThemToTheComposition()
        {
            FlaresimStart.BehindLicence();
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = (fswFluid)CaseJobs.Add(c, "Fluid");
            fluid.ThermoMethod.ValidateString(fswFlaresim.ThermoMethodText.Split('|')[0]);
            string[] listed = null, groups = null, aromatics = null, found = null;
            Ui.Answering(d =>
            {
                if (!(d is FlaresimThermo.viewThermoVMGCompSel))
                    return false;
                ListBox picker = Ui.Find<ListBox>(d, "lbPicker");
                ComboBox group = Ui.Find<ComboBox>(d, "cbGroup");
                Func<string[]> shown = () => picker.Items.Cast<object>().Select(picker.GetItemText).ToArray();
                listed = shown();
                groups = group.Items.Cast<string>().ToArray();
                group.SelectedItem = "Aromatics";
                aromatics = shown();
                group.SelectedItem = "All";
                Ui.Find<TextBox>(d, "tbSearch").Text = "Meth";
                found = shown();
                return Ui.Press(d, "Add ->") && Ui.Press(d, "OK");
            }, () => fluid.Composition.SelectComponent(true));
            Assert.Equal(23, listed.Length);
            Assert.Equal(new[] { "All", "Paraffins", "Olefins", "Aromatics", "Inorganics" }, groups);
            Assert.Equal(new[] { "Benzene", "Toluene" }, aromatics);
            Assert.Equal(new[] { "Methane" }, found);
            Assert.Equal(new[] { "vmg_Methane" }, fluid.Composition.CompList.Select(x => x.Comp.Name));
            fluid.Composition.GetFraction(0).ValidateUnitValue("1", "");
            Assert.Equal(16.043, fluid.MoleWt.Value, 3);
            Assert.Equal(5.003e7, fluid.LHV.Value, 5e4);
            c.Delete(false);
        }

        [Fact]
        public void WelltestFluidNeedsGravityAndWatsonKThenEstimatesItsProperties()
        {
            FlaresimStart.BehindLicence();
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = (fswFluid)CaseJobs.Add(c, "Fluid");
            fluid.ThermoMethod.ValidateString("Welltest API");
            FlaresimThermo.thermoWelltest thermo = (FlaresimThermo.thermoWelltest)fluid.ThermoObject;
            Assert.True(fluid.MoleWt.IsUnknown);
            thermo.SG.ValidateUnitValue("0.8", "");
            Assert.False(thermo.IsReady(false));
            Assert.Equal("Watson K Factor (UOPK) Required", fluid.Status);
            thermo.UOPK.ValidateUnitValue("12", "");
            Assert.True(thermo.IsReady(false));
            Assert.Equal(45.4, thermo.APIGravity.Value, 0.1);

            Assert.True(fluid.PreCalculate());
            Assert.True(fluid.MoleWt.Value > 100 && fluid.LHV.Value > 4e7 && fluid.TC.Value > 600);
            fluid.PostCalculate();
            c.Delete(false);
        }

        [Theory]
        [InlineData("90", "10", true)]
        [InlineData("0.9", "0.1", true)]
        [InlineData("0.5", "0.2", false)]
        public void CompositionMustSumToOneOrAHundred(string methane, string ethane, bool complete)
        {
            FlaresimStart.BehindLicence();
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = CaseJobs.Gas(c, "Flaresim");
            fluid.Composition.GetFraction(0).ValidateUnitValue(methane, "");
            fluid.Composition.GetFraction(1).ValidateUnitValue(ethane, "");
            Assert.Equal(complete, fluid.Composition.IsReady(false));
            Assert.Equal(complete ? 17.4457 : -32767, fluid.MoleWt.Value, 3);
            if (complete)
                Assert.Equal(0.9, fluid.Composition.GetFraction(0).Value, 9);
            c.Delete(false);
        }

        [Fact]
        public void FluidExportsToAFluidFileAndImportsIntoAnotherCase()
        {
            FlaresimStart.BehindLicence();
            string dir = CaseJobs.TempDir(), file = Path.Combine(dir, "gas.fsf"), caseFile = Path.Combine(dir, "case.fsw");
            string method = fswFlaresim.ThermoMethodText.Split('|')[0];
            fswCase from = fswFlaresim.CreateNewCase();
            fswFluid gas = CaseJobs.Gas(from, method);
            gas.Export = true;
            CaseJobs.Add(from, "Fluid");
            from.Fluids.SaveFluidsToFile(file);
            Assert.True(from.SaveCase(caseFile));
            System.Xml.Linq.XElement root = System.Xml.Linq.XDocument.Load(file).Root;
            Assert.Equal("Flaresim2026Fluid", root.Name.LocalName);
            Assert.Equal(new[] { gas.Name }, root.Elements("Fluid").Select(f => f.Attribute("Name").Value));

            fswCase to = fswFlaresim.CreateNewCase();
            Assert.True(to.Fluids.ImportFluidFile(file));
            fswFluid imported = to.Fluids.Cast<fswFluid>().Single();
            Assert.Equal(new[] { gas.Name, method }, new[] { imported.Name, imported.ThermoMethod.Value });
            Assert.Equal(new[] { 0.9, 0.1 }, imported.Composition.CompList.Select(x => x.Frac.Value));
            Assert.Equal(gas.LHV.Value, imported.LHV.Value, 0);
            // A case file is not a fluid file.
            Assert.Throws<ErrorHandling.fsexFileException>(() => to.Fluids.ImportFluidFile(caseFile));
            from.Delete(false);
            to.Delete(false);
        }

        [Fact]
        public void ComponentManagerShowsTheLibrarysComponents()
        {
            FlaresimStart.BehindLicence();
            viewFlaresimMain main = CaseJobs.OpenMain();
            viewCase view = (viewCase)main.MdiChildren[0];
            CaseJobs.Click(view, "view_Click", "ComponentManagement");
            viewComponents manager = Assert.IsType<viewComponents>(view.ObjectOwner.Components.GetView());
            Assert.True(manager.Visible);
            ListBox list = CaseJobs.Field<ListBox>(manager, "lstComponents");
            string[] library = System.Xml.Linq.XDocument.Load(fswFlaresim.AppFolderPath + globals.FSWAppFolder + "librarycomponents.xml")
                .Descendants("LibComponent").Select(e => e.Attribute("Name").Value).ToArray();
            Assert.Equal(library, list.Items.Cast<object>().Select(list.GetItemText));
            CaseJobs.Close(main);
        }

        [Fact]
        public void OptionsSummaryNoteAndFileVersionInfoShowTheirValues()
        {
            FlaresimStart.BehindLicence();
            string file = Path.Combine(CaseJobs.TempDir(), "chill.fsw");
            fswCase c = fswFlaresim.CreateNewCase();
            // As the editor leaves it once its "Are you sure" is answered Yes.
            c.CalcOptions.WindChill.Value = true;
            c.CaseSummary.Author = "A. Author";
            ((fswNote)CaseJobs.Add(c, "Note")).Description = "Flare at the north fence";
            Assert.True(c.SaveCase(file));
            c.Delete(false);

            // A case using wind chill tells of it on opening.
            string told = null;
            CaseJobs.Answer<viewFileVersionInfo>(info => told = CaseJobs.Field<Label>(info, "lblInfo").Text);
            viewFlaresimMain main = CaseJobs.OpenMain(file);
            Assert.Contains("wind chill", told, StringComparison.OrdinalIgnoreCase);

            viewCase view = (viewCase)main.MdiChildren[0];
            fswCase opened = view.ObjectOwner;
            CaseJobs.Click(view, "view_Click", "CalculationOptions");
            Form options = (Form)opened.CalcOptions.GetView();
            Assert.True(options.Visible && CaseJobs.Shows(CaseJobs.Field<C1.Win.C1FlexGrid.C1FlexGrid>(options, "flxMethods"), "Brzustowski"));
            CaseJobs.Click(view, "view_Click", "CaseSummary");
            Form summary = (Form)opened.CaseSummary.GetView();
            Assert.True(summary.Visible && CaseJobs.Shows(CaseJobs.Field<C1.Win.C1FlexGrid.C1FlexGrid>(summary, "flxCaseData"), "A. Author"));
            fswNote note = opened.Notes.Cast<fswNote>().Single();
            CaseJobs.Click(view, "view_Click", note.Key);
            Assert.Equal("Flare at the north fence", CaseJobs.Field<TextBox>(note.GetView(), "tbDescription").Text);
            CaseJobs.Close(main);
        }

        [Fact]
        public void PreferencesChangeTheUnitsShownAndSaveToAFileThatReadsBack()
        {
            FlaresimStart.BehindLicence();
            string file = Path.Combine(CaseJobs.TempDir(), "Preferences.xml");
            fswPreferences prefs = fswFlaresim.Preferences;
            viewFlaresimMain main = CaseJobs.OpenMain();
            try
            {
                viewCase view = (viewCase)main.MdiChildren[0];
                fswFluid fluid = (fswFluid)CaseJobs.Add(view.ObjectOwner, "Fluid");
                fluid.Temperature.ValidateUnitValue("320", "K");
                CaseJobs.Click(view, "view_Click", fluid.Key);
                C1.Win.C1FlexGrid.C1FlexGrid shown = CaseJobs.Field<C1.Win.C1FlexGrid.C1FlexGrid>(fluid.GetView(), "flxFluids");
                Assert.Equal("K", shown[3, 1]);

                CaseJobs.Call(main, "Preferences_Click", main, EventArgs.Empty);
                Application.DoEvents();
                viewPreferences view2 = (viewPreferences)prefs.ViewData();
                Assert.True(view2.Visible);
                // A copy of the field set with temperatures in C, picked in the unit set list.
                CaseJobs.Field<ListBox>(view2, "lstUnitSets").SelectedItem = prefs.GetUnitSet("Default Field");
                Application.DoEvents();
                Assert.Equal("F", shown[3, 1]);
                Assert.Equal("116.3", shown[3, 2]);
                CaseJobs.Call(view2, "btnClone_Click", view2, EventArgs.Empty);
                prefs.ActiveUnitSet.ApplyUnitItem("Temperature", "C");
                Assert.Equal(new object[] { "C", "46.85" }, new[] { shown[3, 1], shown[3, 2] });

                // The contour unit of the last two plot types offers their own units.
                C1.Win.C1FlexGrid.C1FlexGrid contours = CaseJobs.Field<C1.Win.C1FlexGrid.C1FlexGrid>(view2, "flxContourProps");
                CaseJobs.Field<ComboBox>(view2, "cbPlotType").SelectedIndex = 6;
                CaseJobs.Call(view2, "flxContourProps_BeforeEdit", contours, new C1.Win.C1FlexGrid.RowColEventArgs(1, 0));
                Assert.Equal(fswFlaresim.UnitMgr.TraceVolumeConc.FlexGridText, contours.Cols[0].ComboList);
                CaseJobs.Field<ComboBox>(view2, "cbPlotType").SelectedIndex = 7;
                CaseJobs.Call(view2, "flxContourProps_BeforeEdit", contours, new C1.Win.C1FlexGrid.RowColEventArgs(1, 0));
                Assert.Equal(fswFlaresim.UnitMgr.Percent.FlexGridText, contours.Cols[0].ComboList);

                prefs.SaveFile(file);
                fswPreferences read = new fswPreferences();
                read.SetDefaults();
                read.XmlRead(file);
                Assert.Equal(prefs.ActiveUnitSet.Name, read.ActiveUnitSet.Name);
                Assert.Equal("C", read.ActiveUnitSet.GetItem("temperature").Symbol);
                Assert.Equal(new[] { prefs.UseWizard, prefs.NewCaseMax }, new[] { read.UseWizard, read.NewCaseMax });
                Assert.Equal(prefs.UnitsFile, read.UnitsFile);
            }
            finally
            {
                prefs.ActiveUnitSet = prefs.GetUnitSet("Default SI");
                prefs.DeleteUnitSet(prefs.GetUnitSet("Unit Set1"));
                CaseJobs.Close(main);
            }
        }
    }
}
