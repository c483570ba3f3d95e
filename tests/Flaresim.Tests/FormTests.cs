using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using Xunit;

namespace Flaresim.Tests
{
    // Shared steps of FormTests and ReportTests: a case with objects added as fswCase.AddObject's
    // licensed path adds them, forms opened as the case tree opens them, edits made as the grid
    // makes them, and modal dialogs answered while they are open.
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // A case in the program's main window, as Main opens it past its licence check; the main
        // window's licence heartbeat (refused here) is stopped.
        public static fswCase NewCase()
        {
            FlaresimStart.BehindLicence();
            fsexFlaresimException.DialogFlag = false;          // tip sizing turns it back on
            if (fswFlaresim.MainWindow == null || fswFlaresim.MainWindow.IsDisposed)
            {
                UpdateAddress("http://localhost:" + FreePort() + "/");     // nothing answers there
                viewFlaresimMain main = new viewFlaresimMain();
                main.Show();
                ((Timer)main.GetType().GetField("timerHB", Any).GetValue(main)).Stop();
            }
            fswCase c = fswFlaresim.CreateNewCase();
            c.ViewData();
            return c;
        }

        // After each test: its windows closed and the main window with them, which deletes the
        // cases (unchanged, so nothing asks to save them).
        public static void CloseAll()
        {
            foreach (fswCase c in fswFlaresim.Cases.ToList())
                c.IsDirty = false;
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.TopLevel && x.MdiParent == null && !(x is viewFlaresimMain)).ToList())
                f.Close();
            Form main = fswFlaresim.MainWindow;
            if (main != null && !main.IsDisposed)
            {
                main.Close();
                main.Dispose();
            }
            Application.DoEvents();
        }

        // What fswCase.AddObject does past its licence check.
        public static T Add<T>(fswCase c) where T : fswObj
        {
            fswObj o;
            if (typeof(T) == typeof(fswFluid)) { var x = new fswFluid(c); c.Fluids.Add(x); o = x; }
            else if (typeof(T) == typeof(fswEnvironment)) { var x = new fswEnvironment(c); c.Environments.Add(x); c.CalcOptions.ActivateEnvironment(x); o = x; }
            else if (typeof(T) == typeof(fswStack)) { var x = new fswStack(c, true); c.Stacks.Add(x); o = x; }
            else if (typeof(T) == typeof(fswTip)) { var x = new fswTip(c); c.Tips.Add(x); o = x; }
            else if (typeof(T) == typeof(fswRPoint)) { var x = new fswRPoint(c, true); c.RPoints.Add(x); o = x; }
            else if (typeof(T) == typeof(fswRGrid)) { var x = new fswRGrid(c); c.RGrids.Add(x); o = x; }
            else if (typeof(T) == typeof(fswShield)) { var x = new fswShield(c); c.Shields.Add(x); o = x; }
            else if (typeof(T) == typeof(fswKODrum)) { var x = new fswKODrum(c); c.KODrums.Add(x); o = x; }
            else if (typeof(T) == typeof(fswSealDrum)) { var x = new fswSealDrum(c); c.SealDrums.Add(x); o = x; }
            else if (typeof(T) == typeof(fswCaseStudy)) { var x = new fswCaseStudy(c); c.CaseStudies.Add(x); o = x; }
            else throw new ArgumentException(typeof(T).Name);
            return (T)o;
        }

        // As the case tree's View: the object's form, hosted in the case window.
        public static Form Open(fswObj o)
        {
            Form f = (Form)o.ViewData();
            ((viewCase)o.GetCase().GetView()).AddFormView(f);
            Application.DoEvents();
            return f;
        }

        public static T Find<T>(Control f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true).Single();
        }

        // A user's edit of one cell: BeforeEdit may refuse it; else the cell takes the text and
        // AfterEdit follows, as the grid raises them.
        public static bool Edit(C1FlexGrid g, int row, int col, object value)
        {
            RowColEventArgs before = new RowColEventArgs(row, col);
            Raise(g, "BeforeEdit", before);
            if (before.Cancel)
                return false;
            g[row, col] = value;
            Raise(g, "AfterEdit", new RowColEventArgs(row, col));
            return true;
        }

        // The row whose first column reads label.
        public static int Row(C1FlexGrid g, string label)
        {
            for (int r = 0; r < g.Rows.Count; r++)
                if (label.Equals(g[r, 0]))
                    return r;
            throw new ArgumentException(label);
        }

        // As a click on the tab: the form fills the page it shows.
        public static void Tab(Form f, string page)
        {
            TabPage p = Find<TabPage>(f, page);
            ((TabControl)p.Parent).SelectedTab = p;
            Application.DoEvents();
        }

        public static void Type(TextBox box, string text)
        {
            box.Text = text;
            Call(box, "OnLeave", EventArgs.Empty);
        }

        static void Raise(object o, string name, EventArgs e)
        {
            ((Delegate)o.GetType().GetField(name, Any).GetValue(o))?.DynamicInvoke(o, e);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        // Runs act while answer looks at each open form until it has answered one (a modal
        // dialog's loop runs the timer). A dialog still open after 30 s is closed, so that a test
        // fails rather than hangs.
        public static void Answering(Func<Form, bool> answer, Action act, bool mustAnswer = true)
        {
            bool done = false;
            DateTime end = DateTime.Now.AddSeconds(30);
            using (Timer t = new Timer { Interval = 10 })
            {
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (!done && f.Visible && answer(f))
                            done = true;
                        else if (DateTime.Now > end && f.Modal)
                            f.Close();
                };
                t.Start();
                act();
            }
            Assert.True(done || !mustAnswer, "no dialog was answered");
        }

        // Types the file name into a save (or open) dialog and presses its Save (or Open) button.
        public static bool SaveAs(Form f, string file, string button = "Save")
        {
            Button save = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
            ComboBox name = All(f).OfType<ComboBox>().FirstOrDefault(b => b.DropDownStyle == ComboBoxStyle.DropDown);
            if (save == null || name == null)
                return false;
            name.Text = file;
            save.PerformClick();
            return true;
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x))
                    yield return y;
            }
        }

        public static bool Press(Form f, string button)
        {
            Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button && x.Visible);
            if (b == null)
                return false;
            b.PerformClick();
            return true;
        }

        // A calculated case: a methane flare (20 kg/s through a 0.3 m tip on a 30 m stack, 5 m/s
        // wind) and a receptor grid, run through Engine.Run's steps past its licence checks; with
        // windRose, a receptor point 60 m north and a wind rose of 5 and 10 m/s.
        public static fswCase CalculatedCase(bool windRose = false)
        {
            fswCase c = NewCase();
            fswFluid fl = Add<fswFluid>(c);
            fl.Composition.AddComponent(c.Components.GetComponentName("Methane"), false);
            fl.Composition.GetFraction(0).Value = 1.0;
            fl.Composition.CompUpdate(null);
            fswEnvironment env = Add<fswEnvironment>(c);
            env.WindSpeed.ValidateUnitValue("5", "m/s");
            fswStack st = Add<fswStack>(c);
            st.Length.ValidateUnitValue("30", "m");
            fswTip tip = Add<fswTip>(c);
            tip.OnStackString.ValidateString(st.Name);
            tip.PrimaryFluidString.ValidateString(fl.Name);
            tip.PrimaryMassFlow.ValidateUnitValue("20", "kg/s");
            tip.Diameter.ValidateUnitValue("0.3", "m");
            fswRGrid g = Add<fswRGrid>(c);
            g.Axis1.NumPoints.Value = 21;
            g.Axis2.NumPoints.Value = 21;
            if (windRose)
            {
                Add<fswRPoint>(c).Location.X.ValidateUnitValue("60", "m");
                env.DoWindSpeedArray.ValidateBoolValue("Yes");
                env.GetWindSpeed(0).ValidateUnitValue("5", "m/s");
                env.GetWindSpeed(1).ValidateUnitValue("10", "m/s");
            }

            Flaresim.Engineering.Engine e = new Flaresim.Engineering.Engine(c, false);
            e.GetType().GetField("mSomethingToRun", Any).SetValue(e, Call(e, "CheckSomethingToRun"));
            try
            {
                foreach (string step in new[] { "ValidateObjects", "DoSanityChecks", "PreCalculateFixed", "DoWindRoseCalcs", "DoSterileAreaCalcs", "DoPointCalcs", "DoGridCalcs", "DoPostCalculate" })
                {
                    if (step == "DoWindRoseCalcs" && !windRose)
                        continue;
                    object[] args = step == "DoPointCalcs" ? new object[] { "Finalise" } : step == "DoGridCalcs" ? new object[] { null } : new object[0];
                    Assert.True((bool)Call(e, step, args), step + ": " + string.Join("\n", c.Errors.Cast<fswError>().Select(m => m.FullErrorText)));
                }
            }
            finally
            {
                Call(e, "DoTidyUp");
            }
            c.CaseSummary.SetLastCalculated(DateTime.Now);
            return c;
        }

        // A metafile drawing: a red polygon on a 400 x 300 frame.
        public static void WriteEmf(string file)
        {
            int[] records = {
                1, 88, 0, 0, 399, 299, 0, 0, 10583, 7937, 0x464D4520, 0x10000, 188, 4, 1, 0, 0, 0, 400, 300, 106, 79,
                39, 24, 1, 0, 0x0000FF, 0,                                                  // red brush
                37, 12, 1,                                                                  // selected
                86, 44, 50, 50, 350, 250, 4, 50 | 50 << 16, 350 | 50 << 16, 350 | 250 << 16, 50 | 250 << 16,
                14, 20, 0, 16, 20 };
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
                foreach (int i in records)
                    w.Write(i);
        }

        // The Check For Updates address (the UpdateVersionAddress setting of Flaresim.exe.config).
        public static void UpdateAddress(string url)
        {
            object settings = typeof(fswFlaresim).Assembly.GetType("Flaresim.Properties.Settings").GetProperty("Default").GetValue(null);
            ((System.Configuration.ApplicationSettingsBase)settings)["UpdateVersionAddress"] = url;
        }

        public static int FreePort()
        {
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string Repo([System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
        }

        public static bool Has(Bitmap b, Color c)
        {
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    if (b.GetPixel(x, y).ToArgb() == c.ToArgb())
                        return true;
            return false;
        }

        // The first page of a PDF as pdftoppm draws it.
        public static Bitmap PdfPage(string pdf)
        {
            Assert.True(File.Exists(pdf), pdf);
            string png = Path.Combine(CaseJobs.TempDir(), "page");
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start("pdftoppm", "-png -r 40 -f 1 -l 1 -singlefile \"" + pdf + "\" \"" + png + "\""))
                p.WaitForExit();
            using (Bitmap b = new Bitmap(png + ".png"))
                return new Bitmap(b);
        }

        // True when the image holds a pixel that is neither white, black nor grey.
        public static bool Coloured(Bitmap b)
        {
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                {
                    Color p = b.GetPixel(x, y);
                    if (System.Math.Max(System.Math.Abs(p.R - p.G), System.Math.Max(System.Math.Abs(p.G - p.B), System.Math.Abs(p.R - p.B))) > 80)
                        return true;
                }
            return false;
        }

        public static bool Differ(Bitmap a, Bitmap b)
        {
            for (int y = 0; y < System.Math.Min(a.Height, b.Height); y++)
                for (int x = 0; x < System.Math.Min(a.Width, b.Width); x++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return true;
            return false;
        }

        // True when the image holds more than one colour.
        public static bool Drawn(Bitmap b)
        {
            Color first = b.GetPixel(0, 0);
            for (int y = 0; y < b.Height; y += 2)
                for (int x = 0; x < b.Width; x += 2)
                    if (b.GetPixel(x, y) != first)
                        return true;
            return false;
        }
    }

    public class FormTests : IDisposable
    {
        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void TipFormEditsTheTipAndDrawsItsDPCurve()
        {
            fswCase c = Ui.NewCase();
            Ui.Add<fswFluid>(c);
            fswTip tip = Ui.Add<fswTip>(c);
            Form f = Ui.Open(tip);
            Assert.IsType<viewTip>(f);

            Ui.Type(Ui.Find<TextBox>(f, "tbTipName"), "Flare A");
            Assert.Equal("Flare A", tip.Name);

            Ui.Tab(f, "tcpFluids");
            C1FlexGrid fluids = Ui.Find<C1FlexGrid>(f, "flxFluids");
            Assert.True(Ui.Edit(fluids, 2, 2, "12.5"));
            Assert.Equal(12.5, tip.PrimaryMassFlow.GetValueWithUnits(fluids[2, 1].ToString()), 6);

            // A stored DP curve, then its plot: both curves drawn, the noise display left alone.
            Ui.Tab(f, "tcpDPCurvesInput");
            C1FlexGrid method = Ui.Find<C1FlexGrid>(f, "flxDPCurvesMethod");
            Assert.True(Ui.Edit(method, 2, 3, "Pipe Flare 12 in"));
            Assert.True(Ui.Edit(method, 1, 3, "Tip & Seal DP"));
            Assert.Equal("Pipe Flare 12 in", tip.DPCurveMethodString.Value);
            Ui.Find<ComboBox>(f, "cbDPCurveDisplay").Text = "Plot";
            Assert.Equal("Table", tip.NoiseDisplay.Value);
            Assert.True(Ui.Find<Control>(f, "ch2dDPCurvePlot").Visible);

            string file = Path.Combine(CaseJobs.TempDir(), "dp.png");
            Ui.Answering(d => Ui.SaveAs(d, file), () => Ui.Find<Button>(f, "btnDPCurveExport").PerformClick());
            using (Bitmap b = new Bitmap(file))
            {
                Assert.True(Ui.Has(b, Color.Red));         // the tip's curve
                Assert.True(Ui.Has(b, Color.LimeGreen));   // the seal's
            }

            // Clear Selected Row with the units row selected removes no point.
            Ui.Find<ComboBox>(f, "cbDPCurveDisplay").Text = "Table";
            int points = tip.DPCurveFlowData.Length;
            Ui.Find<C1FlexGrid>(f, "flxDPCurvesData").Select(1, 1);
            Ui.Find<Button>(f, "btnClearDPCurveSelected").PerformClick();
            Assert.Equal(points, tip.DPCurveFlowData.Length);

            // Its dynamics: a new input point, its time typed in.
            Ui.Find<Button>(f, "btnDynView").PerformClick();
            Form dyn = Application.OpenForms.OfType<viewTipDyn>().Single();
            Assert.Same(tip.DynamicsViewData(), dyn);
            Assert.Equal("Flare A", Ui.Find<TextBox>(dyn, "tbTipName").Text);
            Ui.Find<Button>(dyn, "btnAddPoint").PerformClick();
            C1FlexGrid input = Ui.Find<C1FlexGrid>(dyn, "flxInput");
            Assert.False(Ui.Edit(input, 1, 0, "s"));
            Assert.True(Ui.Edit(input, 2, 0, "60"));
            Assert.Equal(1, tip.DynInpNumberPoints);
            Assert.Equal(dimnumber.FromSpecifiedUnits(tip.DynInputTime.Quantity, input[1, 0].ToString(), 60), tip.DynInputTime[0], 6);
        }

        [Fact]
        public void StackFormEditsTheStackItsLocationAndSterileAreaLimits()
        {
            fswCase c = Ui.NewCase();
            fswStack st = Ui.Add<fswStack>(c);
            Form f = Ui.Open(st);
            Assert.IsType<viewStack>(f);

            C1FlexGrid stack = Ui.Find<C1FlexGrid>(f, "flxStack");
            int r = Ui.Row(stack, "Length");
            Assert.True(Ui.Edit(stack, r, 2, "45"));
            Assert.Equal(45, st.Length.GetValueWithUnits(stack[r, 1].ToString()), 6);
            Assert.False(Ui.Edit(stack, Ui.Row(stack, "Elevation"), 2, "1"));   // a result

            C1FlexGrid loc = Ui.Find<C1FlexGrid>(f, "flxLocation");
            Assert.True(Ui.Edit(loc, 1, 2, "30"));
            Assert.Equal(30, st.BaseLocation.X.GetValueWithUnits(loc[1, 1].ToString()), 6);

            // A new limit takes its place in ascending order; distances are results.
            C1FlexGrid sa = Ui.Find<C1FlexGrid>(f, "flxSALimits");
            string unit = sa[1, 0].ToString();
            double top = st.GetRadiationLimit(3).GetValueWithUnits(unit);
            Assert.True(Ui.Edit(sa, 2, 0, (2 * top).ToString()));
            Assert.Equal(2 * top, st.GetRadiationLimit(3).GetValueWithUnits(unit), 6);
            Assert.InRange(double.Parse(sa[5, 0].ToString()), 1.99 * top, 2.01 * top);
            Assert.False(Ui.Edit(sa, 2, 1, "5"));
        }

        [Fact]
        public void CalculationOptionsAndCaseStudyFormsEditTheCase()
        {
            fswCase c = Ui.NewCase();
            Ui.Add<fswFluid>(c);
            fswTip tip = Ui.Add<fswTip>(c);
            Form f = Ui.Open(c.CalcOptions);
            Assert.IsType<viewCalcOptions>(f);
            C1FlexGrid methods = Ui.Find<C1FlexGrid>(f, "flxMethods");
            int r = Ui.Row(methods, "Radiation Method");
            string other = fswFlaresim.RadiationMethodsText.Split('|').First(m => m != c.CalcOptions.RadiationMethodString.Value);
            Assert.True(Ui.Edit(methods, r, 2, other));
            Assert.Equal(other, c.CalcOptions.RadiationMethodString.Value);
            r = Ui.Row(methods, "Expert Mode");
            Assert.True(Ui.Edit(methods, r, 2, "Yes"));
            Assert.True(c.CalcOptions.ExpertMode.Value);

            // A discrete study of the tip's mass flow, one case with its value typed in.
            fswCaseStudy study = Ui.Add<fswCaseStudy>(c);
            f = Ui.Open(study);
            Assert.IsType<viewCaseStudy>(f);
            Ui.Find<ComboBox>(f, "cbType").Text = "Discrete";
            ListBox types = Ui.Find<ListBox>(f, "lbObjectType"), objects = Ui.Find<ListBox>(f, "lbObject"), vars = Ui.Find<ListBox>(f, "lbVariable");
            types.SelectedItem = types.Items.Cast<string>().First(t => t.StartsWith("Tip"));
            objects.SelectedItem = tip;
            vars.SelectedItem = vars.Items.Cast<csVarWrapper>().First(w => w.Description.Contains("Mass Flow"));
            Ui.Find<Button>(f, "btnAddVariable").PerformClick();
            Ui.Find<Button>(f, "btnAddCase").PerformClick();
            Assert.Single(study.DiscreteVars);
            Assert.Equal(1, study.CaseCount);
            C1FlexGrid cases = Ui.Find<C1FlexGrid>(f, "flxCases");
            Assert.True(Ui.Edit(cases, 1, 2, "7"));
            Assert.Equal(7, double.Parse(study.DiscreteVars[0].GetCaseValue(0)));
        }

        [Fact]
        public void EnvironmentAndShieldFormsEditTheirObjects()
        {
            fswCase c = Ui.NewCase();
            fswEnvironment env = Ui.Add<fswEnvironment>(c);
            Form f = Ui.Open(env);
            Assert.IsType<viewEnvironment>(f);
            Ui.Type(Ui.Find<TextBox>(f, "tbEnvName"), "Summer");
            Assert.Equal("Summer", env.Name);
            C1FlexGrid grid = Ui.Find<C1FlexGrid>(f, "flxEnvironment");
            Assert.True(Ui.Edit(grid, 1, 2, "9"));
            Assert.Equal(9, env.WindSpeed.GetValueWithUnits(grid[1, 1].ToString()), 6);

            fswShield sh = Ui.Add<fswShield>(c);
            f = Ui.Open(sh);
            Assert.IsType<viewShield>(f);
            grid = Ui.Find<C1FlexGrid>(f, "flxDetails");
            Assert.True(Ui.Edit(grid, 1, 2, "User"));
            Assert.Equal("Specified Transmissivity", grid[2, 0]);
            // After a change of method the shield's name can still be changed.
            Assert.True(Ui.Edit(grid, 1, 2, "Solid"));
            Ui.Type(Ui.Find<TextBox>(f, "tbShieldName"), "Wall A");
            Assert.Equal("Wall A", sh.Name);
            Assert.True(Ui.Edit(grid, 2, 2, "0.4"));
            Assert.Equal(0.4, sh.RadiationTransmissivity.GetValueWithUnits(grid[2, 1].ToString()), 6);
        }

        // A stored flue gas given twice, under the atom name and the engine's vmg_ name: the
        // combustion results show them as one row, the same on every refresh.
        [Fact]
        public void TipCombustionResultsFoldEngineNamesOnce()
        {
            fswCase c = Ui.NewCase();
            fswTip tip = Ui.Add<fswTip>(c);
            fswComponent co2 = new fswComponent(c, "CO2", "CO2", false);
            co2.VMGName.SpecifiedValue = "CO2";
            fswTip.FlueGasComponent atom = new fswTip.FlueGasComponent(tip, co2);
            fswTip.FlueGasComponent engine = new fswTip.FlueGasComponent(tip, new fswComponent(c, "vmg_CO2", "vmg_CO2", false, true));
            atom.Mass.Value = 1.0;
            engine.Mass.Value = 2.0;
            tip.FlueGases.Add(atom);
            tip.FlueGases.Add(engine);
            Form f = Ui.Open(tip);
            Ui.Tab(f, "tcpCombResults");
            Ui.Call(f, "UpdateResults");
            Assert.Equal(3.0, tip.GetFlueGasMass("CO2").Value, 6);
            C1FlexGrid mass = Ui.Find<C1FlexGrid>(f, "flxCombResMass");
            Assert.Equal(3, mass.Rows.Count);
            Assert.Equal("CO2", mass[1, 0]);
        }

        // The receptor points table: a data cell can be selected, a section header cannot.
        [Fact]
        public void ReceptorPointsTableSelectsItsDataCells()
        {
            fswCase c = Ui.NewCase();
            fswRPoint p = Ui.Add<fswRPoint>(c);
            Form f = Ui.Open(p);
            Assert.IsType<viewRPoints>(f);
            C1FlexGrid grid = Ui.Find<C1FlexGrid>(f, "flxRPoints");
            grid.Select(6, 2);
            Assert.Equal(6, grid.Selection.r1);
            grid.Select(5, 2);
            Assert.Equal(6, grid.Selection.r1);
        }

        // Make Rectangle, 18 m high and 36 m wide centred 38 m north at 9 m: at 0° to north and 90°
        // to horizontal a wall across the north line from grade to 18 m; at 90° and 45° the same
        // plate along the north line, leaning 45°. Corners as (north, east, elevation).
        [Fact]
        public void ShieldRectangleSectionIsTheOneItsDialogNames()
        {
            fswCase c = Ui.NewCase();
            fswShield sh = Ui.Add<fswShield>(c);
            Form f = Ui.Open(sh);
            Ui.Tab(f, "tcpSections");
            double[] Corners(string name, string toNorth, string toHorizontal)
            {
                Ui.Answering(d =>
                {
                    if (!(d is viewAddRectangle)) return false;
                    Ui.Type(Ui.Find<TextBox>(d, "tbRectangleName"), name);
                    C1FlexGrid g = Ui.Find<C1FlexGrid>(d, "flxDetails");
                    string[] values = { "18", "36", null, "38", "0", "9", null, toNorth, toHorizontal };
                    for (int r = 1; r <= 9; r++)
                        if (values[r - 1] != null) Ui.Edit(g, r, 2, values[r - 1]);
                    return Ui.Press(d, "OK");
                }, () => Ui.Find<Button>(f, "btnMakeRectangle").PerformClick());
                return sh.Sections.Single(s => s.Name == name).Vertices
                    .SelectMany(v => new[] { v.X.Value, v.Y.Value, v.Z.Value }).Select(x => System.Math.Round(x, 1)).ToArray();
            }
            Assert.Equal(new[] { 38, -18, 18, 38, 18, 18, 38, 18, 0, 38, -18, 0.0 }, Corners("Wall", "0", "90"));
            Assert.Equal(new[] { 56, 6.4, 15.4, 20, 6.4, 15.4, 20, -6.4, 2.6, 56, -6.4, 2.6 }, Corners("Slope", "90", "45"));
        }

        [Fact]
        public void DrumFormsEditTheirDrums()
        {
            fswCase c = Ui.NewCase();
            fswKODrum ko = Ui.Add<fswKODrum>(c);
            Form f = Ui.Open(ko);
            Assert.IsType<viewKODrum>(f);
            Ui.Type(Ui.Find<TextBox>(f, "tbKODrumName"), "KO-1");
            Assert.Equal("KO-1", ko.Name);
            Ui.Tab(f, "tcpVessel");
            C1FlexGrid vessel = Ui.Find<C1FlexGrid>(f, "flxVesselData");
            Assert.True(Ui.Edit(vessel, 3, 2, "20"));
            Assert.Equal(20, ko.LiquidHoldUpTimeSize.GetValueWithUnits(vessel[3, 1].ToString()), 6);
            Ui.Tab(f, "tcpFluid");
            Assert.True(Ui.Edit(Ui.Find<C1FlexGrid>(f, "flxProperties"), 1, 2, "REFPROP"));
            Assert.Equal("REFPROP", ko.PropertyMethod.Value);

            fswSealDrum seal = Ui.Add<fswSealDrum>(c);
            f = Ui.Open(seal);
            Assert.IsType<viewSealDrum>(f);
            Ui.Tab(f, "tcpVessel");
            vessel = Ui.Find<C1FlexGrid>(f, "flxVesselData");
            Assert.True(Ui.Edit(vessel, 1, 2, "3"));
            Assert.Equal(3, seal.PositiveDeltaPSize.GetValueWithUnits(vessel[1, 1].ToString()), 6);
        }

        [Fact]
        public void FluidFormShowsTheRefpropOptionsAndEditsThem()
        {
            fswCase c = Ui.NewCase();
            fswFluid fl = Ui.Add<fswFluid>(c);
            Form f = Ui.Open(fl);
            Assert.True(Ui.Edit(Ui.Find<C1FlexGrid>(f, "flxFluids"), 1, 2, "REFPROP"));
            var thermo = Assert.IsType<FlaresimThermo.thermoRefprop>(fl.ThermoObject);
            Ui.Tab(f, "tcpOptions");
            var view = Ui.All(f).OfType<FlaresimThermo.viewThermoRefprop>().Single();
            Assert.Same(thermo.ViewData(), view);
            C1FlexGrid options = Ui.Find<C1FlexGrid>(view, "flxOptions");
            int r = Ui.Row(options, "Isentropic Efficiency");
            Assert.True(Ui.Edit(options, r, 2, "0.8"));
            Assert.Equal(0.8, thermo.IsentropicEfficiency.GetValueWithUnits(options[r, 1].ToString()), 6);
            Assert.False(Ui.Edit(Ui.Find<C1FlexGrid>(view, "flxResults"), 1, 2, "1"));
        }

        [Fact]
        public void GridFormShowsItsResultsAsATable()
        {
            fswCase c = Ui.CalculatedCase();
            fswRGrid grid = c.RGrids.Cast<fswRGrid>().Single();
            Form f = Ui.Open(grid);
            Ui.Tab(f, "tcpRadiation");
            viewResultTable table = Ui.Find<viewResultTable>(f, "vrtRadiation");
            Assert.True(table.Visible);
            C1FlexGrid t = table.TheTable;
            Assert.Equal(23, t.Rows.Count);                    // title, axis 2 and 21 points of axis 1
            Assert.Equal(22, t.Cols.Count);
            Assert.StartsWith("Radiation [", t[0, 0].ToString());
            // The centre point, under the flare, in the table's unit.
            string unit = t[0, 0].ToString().Split('[', ']')[1];
            double centre = dimnumber.ToSpecifiedUnits(grid.RadiationResults.Quantity, unit, grid.RadiationResults[10, 10]);
            Assert.InRange(double.Parse(t[12, 11].ToString()), centre * 0.99, centre * 1.01);
            Assert.False(Ui.Edit(t, 12, 11, "0"));

            string file = Path.Combine(CaseJobs.TempDir(), "radiation.csv");
            Ui.Answering(d => Ui.SaveAs(d, file), () => Ui.Find<Button>(f, "btnRadiationExport").PerformClick());
            Assert.Equal(23, File.ReadAllLines(file).Length);
        }

        // The plot's Customise dialog, on its Contour tab: the plot's levels in their unit; a
        // changed level redraws the plot, a level typed twice gets the code's message.
        [Fact]
        public void IsoplethCustomiseLevelsReachThePlot()
        {
            fswCase c = Ui.CalculatedCase();
            fswRGrid grid = c.RGrids.Cast<fswRGrid>().Single();
            Form f = Ui.Open(grid);
            Ui.Tab(f, "tcpRadiation");
            Ui.Find<ComboBox>(f, "cbRadiationDisplay").Text = "Plot";
            Control plot = Ui.Find<Control>(f, "viRadiation"), panel = Ui.Find<Control>(plot, "gPanel");
            Ui.Find<Button>(plot, "btnCustomise").PerformClick();
            Form d = Application.OpenForms.OfType<FlaresimImage.viewIsoCustomise2>().Single();
            Ui.Tab(d, "tcpContour");
            C1FlexGrid g = Ui.Find<C1FlexGrid>(d, "flxContourProps");
            var levels = grid.PlotOptions[0].Contour;
            string unit = levels[0].Value.InterfaceUnitSymbol;
            Assert.Equal(unit, g[1, 0]);
            Assert.Equal(levels.Take(10).Select(l => l.Value.GetValueWithFormat(unit, "sigfig")), Enumerable.Range(2, 10).Select(r => g[r, 0]));

            Bitmap before = new Bitmap(panel.Width, panel.Height), after = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(before, new Rectangle(0, 0, before.Width, before.Height));
            double half = levels[0].Value.GetValueWithUnits(unit) / 2;
            Assert.True(Ui.Edit(g, 2, 0, half.ToString()));
            Assert.Equal(half, levels[0].Value.GetValueWithUnits(unit), 6);
            panel.DrawToBitmap(after, new Rectangle(0, 0, after.Width, after.Height));
            Assert.True(Ui.Differ(before, after));

            string message = null, second = levels[1].Value.GetValueWithFormat(unit, "sigfig");
            Ui.Answering(m => m.Text == "Error" && (message = Ui.Field<string>(m, "msgbox_text")) != null && Ui.Press(m, "OK"), () => Ui.Edit(g, 3, 0, half.ToString()));
            Assert.Equal("Duplicated values not allowed", message);
            Assert.Equal(second, levels[1].Value.GetValueWithFormat(unit, "sigfig"));
        }

        // The Fluids window exports the marked fluid to a fluid file; another case's imports it,
        // and a second import asks for a new name for the fluid it already has.
        [Fact]
        public void FluidsWindowExportsAndImportsAFluidFile()
        {
            fswCase c = Ui.NewCase();
            fswFluid fl = Ui.Add<fswFluid>(c);
            fl.Export = true;
            Form f = Ui.Open(c.Fluids);
            Assert.True(f is viewFluids && f.Visible);
            // A lower-case folder: SaveCase lower-cases the folder it makes, which MONO_IOMAP may take for another.
            string file = Path.Combine(CaseJobs.TempDir(), "gas.fsf");
            Ui.Answering(d => Ui.SaveAs(d, file), () => Ui.Find<Button>(f, "btnExport").PerformClick());

            fswCase other = Ui.NewCase();
            Form g = Ui.Open(other.Fluids);
            Ui.Answering(d => Ui.SaveAs(d, file, "Open"), () => Ui.Find<Button>(g, "btnImport").PerformClick());
            string asked = null;
            Ui.Answering(d =>
            {
                if (!(d is viewQuestion q))
                    return Ui.SaveAs(d, file, "Open") && false;
                asked = q.Text;
                q.Answer = "Gas B";
                return Ui.Press(d, "OK");
            }, () => Ui.Find<Button>(g, "btnImport").PerformClick());
            Assert.Equal("Duplicate Fluid Name", asked);
            Assert.Equal(new[] { fl.Name, "Gas B" }, other.Fluids.Cast<fswFluid>().Select(x => x.Name));
        }

        // The tip form's Save DP Curve asks for the curve's name: Cancel saves nothing, OK saves
        // the curve under the name typed and the tip uses it.
        [Fact]
        public void QuestionDialogNamesTheTipsSavedDPCurve()
        {
            fswCase c = Ui.NewCase();
            fswTip tip = Ui.Add<fswTip>(c);
            Form f = Ui.Open(tip);
            Ui.Tab(f, "tcpDPCurvesInput");
            Assert.True(Ui.Edit(Ui.Find<C1FlexGrid>(f, "flxDPCurvesMethod"), 2, 3, "Pipe Flare 12 in"));
            DPCurves curves = fswFlaresim.DPCurves;
            string file = curves.DPCurvesFile, saved = File.ReadAllText(file);
            string asked = null;
            try
            {
                Ui.Answering(d => d is viewQuestion && Ui.Press(d, "Cancel"), () => Ui.Find<Button>(f, "btnSaveDPCurve").PerformClick());
                Assert.Equal(saved, File.ReadAllText(file));
                Ui.Answering(d =>
                {
                    if (!(d is viewQuestion q))
                        return false;
                    asked = q.Text + ": " + q.Answer;
                    q.Answer = "Flare A curve";
                    return Ui.Press(d, "OK");
                }, () => Ui.Find<Button>(f, "btnSaveDPCurve").PerformClick());
                Assert.Equal("Save Curve: Pipe Flare 12 in", asked);
                Assert.Equal("Flare A curve", tip.DPCurveMethodString.Value);
                Assert.Contains("Name=\"Flare A curve\"", File.ReadAllText(file));
            }
            finally
            {
                File.WriteAllText(file, saved);
                curves.DPCurveList.RemoveAll(x => x.CurveName == "Flare A curve");
                Ui.Call(curves, "UpdateDPCurveText");
            }
        }

        // Save Noise Curve while the noise curves file cannot be read: the failure is reported,
        // not passed off as saved.
        [Fact]
        public void SavingANoiseCurveWhenItsFileIsGoneIsReported()
        {
            fswCase c = Ui.NewCase();
            fswTip tip = Ui.Add<fswTip>(c);
            tip.CombNoiseMethodString.ValidateString("Reference Curve");
            tip.CombNoiseCurveString.ValidateString("Enclosed Ground Flare");
            Form f = Ui.Open(tip);
            Ui.Tab(f, "tcpNoiseInput");
            string file = fswFlaresim.NoiseCurves.NoiseCurvesFile;
            File.Move(file, file + ".away");
            try
            {
                Ui.Answering(d => d is viewQuestion && Ui.Press(d, "OK"), () => Ui.Find<Button>(f, "btnSaveCurve").PerformClick());
                Assert.StartsWith("Unable to save noise curve Enclosed Ground Flare", fsexFlaresimException.LastMessage);
            }
            finally
            {
                File.Move(file + ".away", file);
            }
        }

        // A case saved with wind chill on: reading it back tells the user so.
        [Fact]
        public void FileVersionNoticeShowsWhenACaseIsRead()
        {
            fswCase c = Ui.NewCase();
            c.CalcOptions.WindChill.Value = true;
            string file = Path.Combine(CaseJobs.TempDir(), "chill.fsw");
            Assert.True(c.SaveCase(file));
            string notice = null;
            fswCase read = null;
            Ui.Answering(d =>
            {
                if (!(d is viewFileVersionInfo))
                    return false;
                notice = Ui.Find<Label>(d, "lblInfo").Text;
                return Ui.Press(d, "OK");
            }, () => read = fswFlaresim.OpenCase(file));
            Assert.NotNull(read);
            Assert.StartsWith("Wind chill is switched on", notice);
        }

        // Help > About (its terms drawn by the super label), its Open Source Info, History, and
        // the radiation and thermal dose limits tables.
        [Fact]
        public void HelpMenuShowsTheAboutBoxesAndTheLimitTables()
        {
            Ui.NewCase();
            string version = null, terms = null, openSource = null;
            bool drawn = false;
            Ui.Answering(d =>
            {
                if (d is viewAbout2)
                {
                    openSource = Ui.Find<Control>(d, "slTerms").Text;
                    return Ui.Press(d, "Ok");
                }
                if (d is viewAbout && version == null)
                {
                    version = Ui.Find<Label>(d, "lblVersion").Text;
                    Control label = Ui.Find<Control>(d, "slTerms");
                    terms = label.Text;
                    using (Bitmap b = new Bitmap(label.Width, label.Height))
                    {
                        label.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
                        drawn = Ui.Drawn(b);
                    }
                    d.BeginInvoke(new Action(() => { Ui.Press(d, "Open Source Info"); Ui.Press(d, "OK"); }));
                }
                return false;
            }, () => Ui.Call(fswFlaresim.MainWindow, "about_Click", null, EventArgs.Empty), false);
            Assert.Equal("v.2026.1", version);
            Assert.StartsWith("<Terms>", terms);
            Assert.True(drawn);
            Assert.StartsWith("<OpenSource>", openSource);

            // History hands Documentation\History.txt beside the exe to the system's opener, xdg-open
            // (here one first on the PATH that notes the file it is given), and shows no error.
            string error = null, bin = CaseJobs.TempDir(), opened = Path.Combine(bin, "opened"), path = Environment.GetEnvironmentVariable("PATH");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Ui.Answering(d =>
                {
                    if (d.Text != "Error")
                        return false;
                    error = d.Text;
                    return Ui.Press(d, "OK");
                }, () => Ui.Call(fswFlaresim.MainWindow, "HistoryToolStripMenuItem_Click", null, EventArgs.Empty), false);
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                    System.Threading.Thread.Sleep(100);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.Null(error);
            Assert.Equal(Path.Combine(Application.StartupPath, "Documentation", "History.txt"), File.ReadAllText(opened).Trim());

            Ui.Call(fswFlaresim.MainWindow, "tsmnuRadLimits_Click", null, EventArgs.Empty);
            Ui.Call(fswFlaresim.MainWindow, "tsmnuTDULimits_Click", null, EventArgs.Empty);
            Application.DoEvents();
            C1FlexGrid rl = Ui.Find<C1FlexGrid>(Application.OpenForms.OfType<viewRadiationLimits>().Single(), "flxLimits");
            Assert.Equal(new[] { "15.77", "9.46", "6.31", "4.73", "1.58" }, Enumerable.Range(1, 5).Select(r => rl[r, 0]));
            Assert.False(Ui.Edit(rl, 1, 0, "1"));
            Form tdu = Application.OpenForms.OfType<viewTDULimits>().Single();
            fswFlaresim.ShowTDUL();                       // a second time: the same window
            Assert.Single(Application.OpenForms.OfType<viewTDULimits>());
            tdu.Close();
            fswFlaresim.ShowTDUL();
            Assert.NotSame(tdu, Application.OpenForms.OfType<viewTDULimits>().Single());
        }

        // Help > Check For Updates against the version service's stand-in on this machine.
        [Theory]
        [InlineData("2099.1.5", "A newer version, v2099.1 (Build 5), is available for download.")]
        [InlineData("2026.1.0", "Your version of Flaresim is up to date")]
        [InlineData("0", "Update check failed!")]
        public void CheckForUpdatesReportsWhatTheVersionServiceAnswers(string served, string shown)
        {
            Ui.NewCase();
            int port = Ui.FreePort();
            string script = Path.Combine(Ui.Repo(), "stubs", "UpdateServer", "update_server.py");
            using (System.Diagnostics.Process server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", "\"" + script + "\" " + served + " " + port) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false }))
            {
                try
                {
                    Assert.StartsWith("update_server: answering", server.StandardOutput.ReadLine());
                    Ui.UpdateAddress("http://localhost:" + port + "/flaresimversion");
                    string text = null;
                    Ui.Answering(d =>
                    {
                        if (!(d is viewUpdate))
                            return false;
                        text = Ui.Find<Control>(d, "slUpdateInfo").Text;
                        return Ui.Press(d, "OK");
                    }, () => Ui.Call(fswFlaresim.MainWindow, "updateToolStripMenuItem_Click", null, EventArgs.Empty));
                    Assert.Contains(shown, text);
                }
                finally
                {
                    server.Kill();
                }
            }
        }
    }
}
