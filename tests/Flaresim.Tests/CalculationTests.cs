using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Flaresim.Engineering;
using Xunit;

namespace Flaresim.Tests
{
    // Shared steps of the calculation tests: a case made with the program's classes (what
    // fswCase.AddObject does once its licence check has passed) and Engine.Run's steps after its
    // licence check, with FinaliseRun's after its own.
    static class Calc
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object o, string method, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(method, Any).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Any).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, Any).SetValue(o, value);
        }

        public static T Add<T>(fswCase c, T obj) where T : fswObj
        {
            if (obj is fswEnvironment env)
            {
                c.Environments.Add(env);
                c.CalcOptions.ActivateEnvironment(env);
            }
            else if (obj is fswFluid f) c.Fluids.Add(f);
            else if (obj is fswStack s) c.Stacks.Add(s);
            else if (obj is fswTip t) c.Tips.Add(t);
            else if (obj is fswRPoint p) c.RPoints.Add(p);
            else if (obj is fswRGrid g) c.RGrids.Add(g);
            else if (obj is fswShield sh) c.Shields.Add(sh);
            else if (obj is fswGDisp gd) c.GDispersions.Add(gd);
            else if (obj is fswKODrum k) c.KODrums.Add(k);
            else if (obj is fswSealDrum sd) c.SealDrums.Add(sd);
            else if (obj is fswCaseStudy cs) c.CaseStudies.Add(cs);
            return obj;
        }

        // A case with a methane fluid, an environment (5 m/s), a 30 m stack with a 0.3 m tip
        // flaring 20 kg/s, receptor points 40 m and 120 m north at grade, and a 21 x 21 grid.
        public static fswCase MakeCase()
        {
            fswCase c = fswFlaresim.CreateNewCase();
            fswFluid fluid = Add(c, new fswFluid(c));
            fluid.Composition.AddComponent(c.Components.GetComponentName("Methane"), false);
            fluid.Composition.GetFraction(0).Value = 1.0;
            fluid.Composition.CompUpdate(null);
            Add(c, new fswEnvironment(c)).WindSpeed.ValidateUnitValue("5", "m/s");
            fswStack stack = Add(c, new fswStack(c, true));
            stack.Length.ValidateUnitValue("30", "m");
            fswTip tip = Add(c, new fswTip(c));
            tip.OnStackString.ValidateString(stack.Name);
            tip.PrimaryFluidString.ValidateString(fluid.Name);
            tip.PrimaryMassFlow.ValidateUnitValue("20", "kg/s");
            tip.Diameter.ValidateUnitValue("0.3", "m");
            Add(c, new fswRPoint(c, true)).Location.X.ValidateUnitValue("40", "m");
            Add(c, new fswRPoint(c, true)).Location.X.ValidateUnitValue("120", "m");
            fswRGrid grid = Add(c, new fswRGrid(c));
            grid.Axis1.NumPoints.Value = 21;
            grid.Axis2.NumPoints.Value = 21;
            return c;
        }

        public static fswTip Tip(fswCase c) { return c.Tips.Cast<fswTip>().First(); }
        public static fswRPoint[] Points(fswCase c) { return c.RPoints.Cast<fswRPoint>().ToArray(); }

        // Engine.Run after its licence check: validation, then fitting or dynamics and case
        // studies, then FinaliseRun after its own check; DoTidyUp always.
        public static bool Run(fswCase c, bool fitting = false)
        {
            Engine e = new Engine(c, fitting);
            try
            {
                bool some = (bool)Call(e, "CheckSomethingToRun");
                Set(e, "mSomethingToRun", some);
                bool ok = !some || (bool)Call(e, "ValidateObjects") && (bool)Call(e, "DoSanityChecks");
                if (ok && some && fitting)
                    ok = (bool)Call(e, "PreCalculateFixed") && (bool)Call(e, "DoFittingCalcs");
                else if (ok)
                    ok = (!some || (bool)Call(e, "DoDynamicRuns")) && (bool)Call(e, "DoCaseStudyRuns");
                return ok && Finalise(e, c, some);
            }
            finally
            {
                Call(e, "DoTidyUp");
            }
        }

        static bool Finalise(Engine e, fswCase c, bool some)
        {
            bool ok = true;
            if (some)
            {
                ok = (bool)Call(e, "PreCalculateFixed");
                if (ok && c.CalcOptions.SizingMode)
                    ok = (bool)Call(e, "DoSizingCalcs", true);
                fswEnvironment env = c.CalcOptions.ActiveEnvironment;
                if (ok && (env.DoWindSpeedArray.Value || env.DoWindSpeedvsDirection.Value))
                    ok = (bool)Call(e, "DoWindRoseCalcs");
                ok = ok && (bool)Call(e, "DoSterileAreaCalcs") && e.DoPointCalcs("Finalise") && (bool)Call(e, "DoGridCalcs", (fswRGrid)null)
                    && (bool)Call(e, "DoDispersionCalcs") && (bool)Call(e, "DoPostCalculate");
            }
            return ok && (bool)Call(e, "DoDrums");
        }

        public static string Messages(fswCase c)
        {
            return string.Join("\n", c.Errors.Cast<fswError>().Select(m => m.FullErrorText));
        }
    }

    public class CalculationTests
    {
        [Fact]
        public void CaseGivesRadiationAndNoiseAtEachPointThatFollowTheTipFlow()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            Assert.True(Calc.Run(c), Calc.Messages(c));
            fswRPoint[] points = Calc.Points(c);
            double[] low = points.Select(p => p.Radiation.Value).ToArray();
            Assert.True(low[0] > low[1] && low[1] > 0.0);
            Assert.All(points, p => Assert.InRange(p.Noise.Value, 60.0, 130.0));
            Assert.True(points[0].Noise.Value > points[1].Noise.Value);

            Calc.Tip(c).PrimaryMassFlow.ValidateUnitValue("40", "kg/s");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            for (int i = 0; i < points.Length; i++)
                Assert.InRange(points[i].Radiation.Value / low[i], 1.5, 2.5);
        }

        [Fact]
        public void GridGivesIsoplethContoursOfItsRadiation()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            Assert.True(Calc.Run(c), Calc.Messages(c));
            fswRGrid grid = c.RGrids.Cast<fswRGrid>().First();
            Assert.InRange(grid.MaxRadiation.Value, Calc.Points(c)[0].Radiation.Value, 1.0e5);
            contour con = grid.RadiationContours;
            Assert.Equal(0, con.UpdateAll());
            Assert.NotEqual(0, con.ContourSectionsCount);
            for (int k = 0; k < con.ContourSectionsCount; k++)
            {
                contour.conSection s = con.GetSection(k);
                for (int i = 0; i < s.Npts; i++)
                    Assert.InRange(con.GetValueAt(s.Axis2Values[i], s.Axis1Values[i]) / s.ContourValue, 0.98, 1.02);
            }
        }

        // A cone z = sqrt(x^2 + y^2) on 41 x 31 points: each level inside the grid is a closed
        // circle of its radius; 18 leaves the grid at y = +-15 and gives two open arcs.
        [Fact]
        public void ContourOfAConeGivesCirclesOfTheLevels()
        {
            FlaresimStart.BehindLicence();
            fswRGrid owner = new fswRGrid(fswFlaresim.CreateNewCase());
            fswGridAxis ax = new fswGridAxis(owner), ay = new fswGridAxis(owner);
            ax.MinValue.Value = -20; ax.MaxValue.Value = 20; ax.NumPoints.Value = 41;
            ay.MinValue.Value = -15; ay.MaxValue.Value = 15; ay.NumPoints.Value = 31;
            dnumResultArray z = new dnumResultArray(owner, fswFlaresim.UnitMgr.UnitLess, 31, 41);
            for (int i = 0; i < 31; i++)
                for (int j = 0; j < 41; j++)
                    z[i, j] = System.Math.Sqrt((j - 20) * (j - 20) + (i - 15) * (i - 15));
            fswIsoPlotOptions opts = new fswIsoPlotOptions(owner);
            double[] levels = { 3, 7.5, 12, 18 };
            for (int i = 0; i < 10; i++)
                opts.Contour[i].Value = new dimnumber(owner, fswFlaresim.UnitMgr.UnitLess, i < 4 ? levels[i] : Constants.Defines.UNKNOWN, 0, 100);
            opts.ContourInterpolation = 0;
            contour con = new contour(ay, ax, z, opts);

            Assert.Equal(0, con.UpdateAll());
            Assert.Equal(5, con.ContourSectionsCount);
            for (int k = 0; k < 5; k++)
            {
                contour.conSection s = con.GetSection(k);
                Assert.Equal(levels[s.ContourNum], s.ContourValue);
                for (int i = 0; i < s.Npts; i++)
                    Assert.InRange(System.Math.Sqrt(s.Axis1Values[i] * s.Axis1Values[i] + s.Axis2Values[i] * s.Axis2Values[i]) - s.ContourValue, -0.02, 0.02);
                bool closed = s.Axis1Values[0] == s.Axis1Values[s.Npts - 1] && s.Axis2Values[0] == s.Axis2Values[s.Npts - 1];
                Assert.Equal(s.ContourValue < 15, closed);
            }

            // Beyond a corner of the grid the value is that corner's.
            Assert.Equal(25.0, con.GetValueAt(-25, 20), 6);
            Assert.Equal(25.0, con.GetValueAt(25, -20), 6);

            // Every level above the field's maximum, then none strictly inside its range.
            for (int i = 0; i < 4; i++)
                opts.Contour[i].Value.Value = 30 + i;
            Assert.Equal(-12, con.UpdateAll());
            opts.Contour[0].Value.Value = 0;
            Assert.Equal(-13, con.UpdateAll());
        }

        // "Size Me": the sizing dialog (answered here as a user would) finds the diameter that gives
        // Mach 0.5, and the tip takes it.
        [Fact]
        public void TipSizingGivesTheDiameterForTheMachNumber()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                viewSizeTip view = Application.OpenForms.OfType<viewSizeTip>().FirstOrDefault();
                if (view == null)
                    return;
                answer.Stop();
                tip.Sizer.DesignParameterValue.Value = 0.5;
                tip.Sizer.UseStd.Value = false;
                Calc.Call(view, "btnCalculate_Click", view, EventArgs.Empty);
                Calc.Call(view, "btnOk_Click", view, EventArgs.Empty);
            };
            answer.Start();
            tip.DoTipSize();
            answer.Dispose();
            // Sizing switches the exception dialogs back on when it ends.
            Assert.True(ErrorHandling.fsexFlaresimException.DialogFlag);
            ErrorHandling.fsexFlaresimException.DialogFlag = false;
            Assert.Equal("Ready", tip.Sizer.SizingStatus);
            Assert.InRange(tip.Diameter.Value, 0.31, 0.6);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.InRange(tip.MachNumber.Value, 0.499, 0.501);
        }

        [Fact]
        public void StackSizingMeetsThePointsRadiationLimit()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswStack stack = c.Stacks.Cast<fswStack>().First();
            Calc.Points(c)[0].MaxRadiation.ValidateUnitValue("3000", "W/m2");
            c.CalcOptions.SizingStackString.ValidateString(stack.Name);
            Assert.True(c.CalcOptions.SizingMode);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.InRange(stack.Length.Value, 40.0, 400.0);
            Assert.Equal(stack.Length.Value, c.CalcOptions.StackCalcLength.Value);
            Assert.InRange(Calc.Points(c)[0].Radiation.Value, 2990.0, 3001.5);
        }

        [Fact]
        public void WindRoseGivesEachPointsRadiationForSixteenDirections()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswEnvironment env = c.CalcOptions.ActiveEnvironment;
            env.DoWindSpeedArray.Value = true;
            env.GetWindSpeed(0).ValidateUnitValue("2", "m/s");
            env.GetWindSpeed(1).ValidateUnitValue("10", "m/s");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            fswRPoint near = Calc.Points(c)[0];
            Assert.Equal(2, near.NumWRA);
            dnumResultArray rad = near.GetWRAResult(0);
            rad.SetToCalculationUnit();
            // The point lies north: wind to the north (from the south, direction pi) bends the
            // flame over it; the stronger wind bends it further.
            double[] slow = Enumerable.Range(0, 16).Select(j => rad[0, j]).ToArray();
            double[] fast = Enumerable.Range(0, 16).Select(j => rad[1, j]).ToArray();
            Assert.Equal(8, Array.IndexOf(slow, slow.Max()));
            Assert.Equal(8, Array.IndexOf(fast, fast.Max()));
            Assert.True(fast.Max() - fast.Min() > slow.Max() - slow.Min());
            Assert.Equal(5.0, env.WindSpeed.Value);
        }

        [Fact]
        public void SterileAreaGivesTheDistancesOfTheRadiationLimits()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswStack stack = c.Stacks.Cast<fswStack>().First();
            stack.SARunCalcs.Value = true;
            stack.GetRadiationLimit(0).ValidateUnitValue("4732", "W/m2");
            stack.GetRadiationLimit(1).ValidateUnitValue("1577", "W/m2");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.Equal(1577, stack.GetRadiationLimit(0).Value);
            double far = stack.GetRadiationDistance(0).Value, near = stack.GetRadiationDistance(1).Value;
            Assert.True(far > near && near > 0, far + " " + near);
        }

        // Flow 10 -> 30 -> 20 kg/s over 900 s in 11 steps: the point's radiation follows the flow
        // and its temperature rises; the tip gets its steady flow back.
        [Fact]
        public void TipDynamicsGivesRadiationThatFollowsTheFlowOverTime()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            double[] time = { 0, 450, 900 }, flow = { 10, 30, 20 };
            for (int i = 0; i < 3; i++)
            {
                tip.DynAddPoint();
                tip.DynInputTime[i] = time[i];
                tip.DynInputHPMassFlow[i] = flow[i];
                tip.DynInputT[i] = 300;
                tip.DynInputMW[i] = 16.043;
                tip.DynInputLHV[i] = 50.0e6;
            }
            c.CalcOptions.DynamicsCalcs.Value = true;
            c.CalcOptions.TimeSteps.Value = 10;
            Assert.True(Calc.Run(c), Calc.Messages(c));
            fswRPoint near = Calc.Points(c)[0];
            double[] rad = near.DynRadiation.Values.ToArray(), temp = near.DynTemperature.Values.ToArray();
            Assert.Equal(11, rad.Length);
            Assert.Equal(new[] { 10.0, 30.0, 20.0 }, new[] { 0, 5, 10 }.Select(i => System.Math.Round(tip.DynResHPMassFlow[i], 6)));
            Assert.Equal(5, Array.IndexOf(rad, rad.Max()));
            Assert.InRange(rad[5] / rad[0], 1.8, 3.5);
            Assert.True(temp[5] > temp[0]);
            Assert.Equal(20.0, tip.PrimaryMassFlow.Value);
        }

        // Points entered out of time order (450, 0, 900 s): each point's temperature stays with its
        // time, so the gas is hottest at 450 s.
        [Fact]
        public void TipDynamicsKeepsEachPointsValuesWithItsTime()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            double[] time = { 450, 0, 900 }, flow = { 30, 10, 20 }, temp = { 350, 300, 300 };
            for (int i = 0; i < 3; i++)
            {
                tip.DynAddPoint();
                tip.DynInputTime[i] = time[i];
                tip.DynInputHPMassFlow[i] = flow[i];
                tip.DynInputT[i] = temp[i];
                tip.DynInputMW[i] = 16.043;
                tip.DynInputLHV[i] = 50.0e6;
            }
            c.CalcOptions.DynamicsCalcs.Value = true;
            c.CalcOptions.TimeSteps.Value = 10;
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.Equal(new[] { 10.0, 30.0, 20.0 }, new[] { 0, 5, 10 }.Select(i => System.Math.Round(tip.DynResHPMassFlow[i], 6)));
            Assert.True(tip.DynResTemperature[5] > tip.DynResTemperature[0] + 10, tip.DynResTemperature[0] + " " + tip.DynResTemperature[5]);
            Assert.Equal(tip.DynResTemperature[0], tip.DynResTemperature[10], 6);
        }

        // A copied tip keeps its named DP curve, and a later change to the copy's leaves the
        // original's alone.
        [Fact]
        public void CopiedTipKeepsItsOwnDPCurveMethod()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            tip.DPCurveMethodString.ValidateString("Pipe Flare 12 in");
            fswTip copy = (fswTip)c.CopyObject(tip.Key);
            Assert.Equal("Pipe Flare 12 in", copy.DPCurveMethodString.Value);
            copy.DPCurveMethodString.ValidateString("User Reference");
            Assert.Equal("User Reference", copy.DPCurveMethodString.Value);
            Assert.Equal("Pipe Flare 12 in", tip.DPCurveMethodString.Value);
        }

        // A bore below the schedule's smallest gives its smallest size; one above its largest none.
        [Fact]
        public void ScheduleGivesTheSmallestSizeThatFits()
        {
            FlaresimStart.BehindLicence();
            Schedule std = fswFlaresim.Schedules.GetSchedule("STD");
            Assert.Equal("1/2 in", std.GetNomDiameter(0.01));
            Assert.Equal("1 1/2 in", std.GetNomDiameter(0.03));
            Assert.Equal("", std.GetNomDiameter(10.0));
        }

        [Fact]
        public void CaseStudyRunsEachCaseAndKeepsItsResults()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            fswCaseStudy cs = Calc.Add(c, new fswCaseStudy(c));
            cs.AddVariable(csVarWrapper.GetVarWrapper(tip.GetInputVars, "Primary Mass Flow"), "AddInput");
            cs.AddVariable(csVarWrapper.GetVarWrapper(Calc.Points(c)[0].GetResultVars, "Radiation"), "AddResult");
            cs.AddCase();
            cs.SpecifyCaseValue(0, 0, "10");
            cs.SpecifyCaseValue(1, 0, "30");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            csResultVariable result = Assert.IsType<csResultVariable>(cs.CaseResults[1]);
            result.Results.SetToCalculationUnit();
            Assert.InRange(result.Results[1] / result.Results[0], 1.8, 3.5);
            Assert.Equal(20.0, tip.PrimaryMassFlow.Value);
        }

        // Observed radiation made with F = 0.2; fitting from the tip's 0.3 finds 0.2 again.
        [Fact]
        public void FittingFindsTheFractionRadiatedOfTheObservedRadiation()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            tip.FFactorMethodString.ValidateString("User Specified");
            tip.FFactorUser.ValidateUnitValue("0.2");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            foreach (fswRPoint p in c.RPoints)
                p.ObservedRadiation.ValidateUnitValue(p.Radiation.Value.ToString("R"), "W/m2");
            tip.FFactorUser.ValidateUnitValue("0.3");
            c.CalcOptions.FittingTipString.ValidateString(tip.Name);
            c.CalcOptions.FittingPointString.ValidateString("<All Active>");
            c.CalcOptions.RunFittingCalc();    // lists the points, then Calculate(true) stops at Engine.Run's licence check
            Assert.Equal(2, c.CalcOptions.FittingPointList.Count);
            Assert.True(Calc.Run(c, true), Calc.Messages(c));
            Assert.InRange(c.CalcOptions.FittingResult.Value, 0.1995, 0.2005);
            Assert.InRange(tip.FFactor.Value, 0.1995, 0.2005);
        }

        // The abort button raises KillCalcs; fswCase.Calculate's loop then aborts the worker. A run
        // stopped part-way through a large grid ends without the grid's results and the next run
        // works.
        [Fact]
        public void StopEndsARunPartWay()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswRGrid grid = c.RGrids.Cast<fswRGrid>().First();
            grid.Axis1.NumPoints.Value = 1001;
            grid.Axis2.NumPoints.Value = 1001;
            Thread worker = new Thread(() => Calc.Run(c));
            worker.Start();
            // The points come before the grid.
            for (int i = 0; i < 300 && Calc.Points(c)[1].Radiation.IsUnknown; i++)
                Thread.Sleep(100);
            Thread.Sleep(200);
            Assert.True(worker.IsAlive);
            c.KillCalcs = true;
            Assert.True(Calc.Get<bool>(c, "_killCalcs"));
            worker.Abort();
            Assert.True(worker.Join(10000));
            Assert.DoesNotContain("Info:Grid Grid 1 : Calculated", Calc.Messages(c));

            grid.Axis1.NumPoints.Value = 21;
            grid.Axis2.NumPoints.Value = 21;
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.Contains("Info:Grid Grid 1 : Calculated", Calc.Messages(c));
        }

        // Methane without emissions (air ratio 1): per mole burnt 1 CO2, 2 H2O and the air's
        // 2 x 79/21 N2, no O2 left; twice the air leaves the 2 O2 not used.
        [Theory]
        [InlineData(1.0, 0.0)]
        [InlineData(2.0, 2.0)]
        public void FlueGasOfMethaneIsItsCompleteCombustionInAir(double airRatio, double o2)
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            foreach (dimnumber rate in new[] { c.CalcOptions.NOxRate, c.CalcOptions.CORate, c.CalcOptions.HCRate })
                rate.ValidateUnitValue("0", "kg/J");
            tip.CombustionAirRatio.ValidateUnitValue(airRatio.ToString());
            Assert.True(Calc.Run(c), Calc.Messages(c));
            double feed = 20.0 / 16.043;
            Func<string, double> moles = name => tip.GetFlueGasMole(name) == null ? 0.0 : tip.GetFlueGasMole(name).Value / feed;
            Assert.Equal(1.0, moles("Carbon dioxide"), 3);
            Assert.Equal(2.0, moles("Water"), 3);
            Assert.Equal(2.0 * airRatio * 79.0 / 21.0, moles("Nitrogen"), 3);
            Assert.Equal(o2, moles("Oxygen"), 3);
            Assert.Equal(tip.FlueGases.Sum(g => g.Mass.Value), tip.TotalCombustionGasMass.Value, 6);
        }

        // The case's rates per heat released (EPA's 0.068 lb/MMBtu NOx, 0.37 CO, 0.14 HC): with
        // "Emissions-V5.2" they leave the flame as NO2, CO and CH4, their carbon taken out of the CO2.
        [Fact]
        public void EmissionsLeaveTheFlameAtTheirRates()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            double q = tip.HeatRelease.Value, perMMBtu = 0.45359237 / 1055.05585262e6;
            Assert.Equal(0.068, c.CalcOptions.NOxRate.Value / perMMBtu, 3);
            Assert.Equal(c.CalcOptions.NOxRate.Value * q, tip.GetFlueGasMass("Nitrogen dioxide").Value, 6);
            Assert.Equal(c.CalcOptions.CORate.Value * q, tip.GetFlueGasMass("Carbon monoxide").Value, 6);
            Assert.Equal(c.CalcOptions.HCRate.Value * q, tip.GetFlueGasMass("Methane").Value, 6);
            double carbon = tip.GetFlueGasMole("Carbon dioxide").Value + tip.GetFlueGasMole("Carbon monoxide").Value + tip.GetFlueGasMole("Methane").Value;
            Assert.Equal(20.0 / 16.043, carbon, 6);
        }

        // API: jet noise only, its power peaking near fp = 0.2 u / d (the 250 Hz band here);
        // Reference Curve: the curve shifted by 10 log10(Q / Qref).
        [Fact]
        public void ReferenceNoiseByAPIAndByReferenceCurve()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            c.CalcOptions.NoiseMethodString.ValidateString("API");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            tip.NoiseSpectrum.SetToCalculationUnit();
            double lw = EngineeringSupport.NoiseSummation2(tip.NoiseSpectrum);
            Assert.InRange(lw, 125.0, 165.0);
            Assert.Equal(lw - 20.0 * System.Math.Log10(30.0) - 10.99, tip.Noise.Value, 6);
            Assert.Equal(3, Array.IndexOf(tip.NoiseSpectrum.Values.ToArray(), tip.NoiseSpectrum.Values.Max()));
            Assert.True(tip.CombustionNoise.IsEmpty);

            c.CalcOptions.NoiseMethodString.ValidateString("Spectrum");
            tip.CombNoiseMethodString.ValidateString("Reference Curve");
            tip.JetNoiseMethodString.ValidateString("None");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            double shift = 10.0 * System.Math.Log10(tip.HeatReleaseShape.Value / tip.RefHeatRelease.Value);
            tip.CombustionNoise.SetToCalculationUnit();
            for (int i = 0; i < globals.FRQCOUNT; i++)
                Assert.Equal(tip.CombNoiseSpectrumData[i].Value + shift, tip.CombustionNoise[i], 6);
        }

        // The fraction radiated of methane by each method the tip offers.
        [Theory]
        [InlineData("User Specified", 0.3)]
        [InlineData("Kent", 0.2010)]            // 0.20 sqrt(Hc / 900 Btu/scf), Hc = 909 Btu/scf
        [InlineData("Tan", 0.1923)]             // 0.048 sqrt(MW)
        [InlineData("Natural Gas", -1)]         // 0.11 + 0.21 exp(-0.00323 u)
        [InlineData("Modified Chamberlain", -1)]
        public void FractionRadiatedFollowsTheTipsMethod(string method, double expected)
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            tip.FFactorMethodString.ValidateString(method);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            if (expected < 0)
                expected = 0.11 + 0.21 * System.Math.Exp(-0.00323 * tip.ExitVelocity.Value);
            Assert.Equal(expected, tip.FFactor.Value, 4);
        }

        // Chamberlain's flame base width: W1 = Ds (13.5 e^-6R + 1.5) (1 - (1 - sqrt(rho_air / rho_j) / 15)
        // e^(-70 Ri^(C R))), C = 1000 e^-100R + 0.8, Ri the Richardson number on Ds; a 0.3 m jet at
        // 300 m/s in a 5 m/s wind.
        [Fact]
        public void ChamberlainFlameBaseWidthFollowsTheSourceRichardsonNumber()
        {
            FlaresimStart.BehindLicence();
            ChamberlainRadiation rad = new ChamberlainRadiation { WindSpeed = 5.0, AtmPressure = 101325.0, AirTemperature = 288.15 };
            Calc.Set(rad, "Ds", 0.3);
            Calc.Set(rad, "uj", 300.0);
            Calc.Set(rad, "rhoj", 0.65);
            Calc.Call(rad, "CalculateFrustumBase");
            double r = 5.0 / 300.0, ri = 0.3 * System.Math.Pow(9.81 / (0.3 * 0.3 * 300.0 * 300.0), 1.0 / 3.0);
            double air = Flaresim.FlaresimThermo.thermoBase.AirDensity(101325.0, 288.15);
            double w1 = 0.3 * (13.5 * System.Math.Exp(-6 * r) + 1.5)
                * (1 - (1 - System.Math.Sqrt(air / 0.65) / 15) * System.Math.Exp(-70 * System.Math.Pow(ri, (1000 * System.Math.Exp(-100 * r) + 0.8) * r)));
            Assert.Equal(w1, Calc.Get<double>(rad, "W1"), 6);
        }

        // Exit velocity: the mass flow through the tip at the exit gas density, the Mach number
        // against the sonic velocity; the flame length by the tip's own method (expert mode).
        [Fact]
        public void ExitVelocityAndFlameLengthFollowTheTip()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            double rho = tip.TipOutletPressure.Value * 16.043 / (8314.46 * tip.ExitTemperature.Value);
            Assert.InRange(tip.ExitVelocity.Value * rho * System.Math.PI * 0.3 * 0.3 / 4.0 / 20.0, 0.98, 1.02);
            double sonic = System.Math.Sqrt(1.3116 * 8314.46 * tip.ExitTemperature.Value / 16.043);
            Assert.InRange(tip.MachNumber.Value * sonic / tip.ExitVelocity.Value, 0.98, 1.02);

            c.CalcOptions.ExpertMode.Value = true;
            tip.ExpertMode.Value = true;
            tip.RadiationMethodString.ValidateString("Flaresim API");
            tip.FlameLengthString.ValidateString("User Specified A");
            tip.FlameLengthUserMultiplier.ValidateUnitValue("0.002");
            tip.FlameLengthUserPower.ValidateUnitValue("0.5");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.Equal(0.002 * System.Math.Sqrt(tip.HeatRelease.Value), tip.FlameLength.Value, 3);
            tip.FlameLengthString.ValidateString("API");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.Equal(tip.APIFlameLength.Value, tip.FlameLength.Value, 6);
        }

        // Purge (its licence check refuses: the results stay unknown). Behind it, the Husa rates
        // for a 24 in riser, nitrogen, 6 % O2 at 25 ft: 0.0706800 D^3.46 ln(20.9 / 6) / 25 x 1.707
        // scfh and the reduced 0.003528 D^3.46 x 1.707 scfh, as velocities over the riser.
        [Fact]
        public void PurgeGasRatesBehindItsLicenceCheck()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            tip.RiserDiameter.ValidateUnitValue("0.6096", "m");
            tip.PurgeHUSAHeight.ValidateUnitValue("7.62", "m");
            tip.UpdatePurgeCalcs();
            Assert.True(tip.PurgeHUSACalcVel.IsUnknown);

            double area = System.Math.PI / 4.0 * 0.6096 * 0.6096, scfh = 0.0283168466 / 3600.0, d = System.Math.Pow(24.0, 3.46);
            Assert.Equal(0.07068 * d * System.Math.Log(20.9 / 6.0) / 25.0 * 1.707 * scfh / area, (double)Calc.Call(tip, "CalcHUSAVel", 1.707, area), 6);
            Assert.Equal(0.003528 * d * 1.707 * scfh / area, (double)Calc.Call(tip, "CalcRedHUSAVel", 1.707, area), 6);
            Assert.InRange(Flaresim.FlaresimThermo.thermoBase.MassDensityFlaresim(101325, 28.013, 288.15, 3.394e6, 126.19, false), 1.17, 1.19);
        }

        // A shield section 35 m north, 20 m wide and 15 m high, lies between the flame and the
        // point 40 m north, not the one 120 m north (solar radiation off).
        [Theory]
        [InlineData("Solid", 0.0)]
        [InlineData("DOM Water Screen", 0.3247)]      // exp(-1.5 C L / (rho_w d)): 0.75 kg/m3, 0.1 m, 100 microns
        [InlineData("Long Water Screen", -1)]         // a 1 mm water film at the flame temperature
        public void ShieldLowersTheRadiationBehindIt(string method, double transmissivity)
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            c.CalcOptions.ActiveEnvironment.UseSolarRadiation.Value = false;
            Assert.True(Calc.Run(c), Calc.Messages(c));
            double[] open = Calc.Points(c).Select(p => p.Radiation.Value).ToArray();
            fswShield shield = Calc.Add(c, new fswShield(c));
            shield.ScreenMethod.ValidateString(method);
            if (method == "Long Water Screen")
                shield.LayerThickness.ValidateUnitValue("0.001", "m");
            fsw3DPolygon section = shield.Sections[0];
            section.AddVertex(35, -10, 0);
            section.AddVertex(35, 10, 0);
            section.AddVertex(35, 10, 15);
            section.AddVertex(35, -10, 15);
            Assert.True(Calc.Run(c), Calc.Messages(c));
            if (transmissivity < 0)
            {
                transmissivity = LongWaterScreen.FilmTransmissivity(Calc.Tip(c).FlameTemperature.Value, 0.001);
                Assert.InRange(transmissivity, 0.2, 0.6);
            }
            Assert.Equal(transmissivity, Calc.Points(c)[0].Radiation.Value / open[0], 4);
            Assert.Equal(open[1], Calc.Points(c)[1].Radiation.Value);
        }

        // A plan grid 5 m up crosses that section's two upright edges: one line, end to end.
        [Fact]
        public void ShieldSectionCrossingAGridGivesOneLine()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswShield shield = Calc.Add(c, new fswShield(c));
            shield.Sections[0].AddVertex(35, -10, 0);
            shield.Sections[0].AddVertex(35, 10, 0);
            shield.Sections[0].AddVertex(35, 10, 15);
            shield.Sections[0].AddVertex(35, -10, 15);
            fswRGrid grid = c.RGrids.Cast<fswRGrid>().First();
            grid.Offset.ValidateUnitValue("5", "m");
            grid.PreCalculate();
            var a = new System.Collections.Generic.List<fswXYZ>();
            var b = new System.Collections.Generic.List<fswXYZ>();
            Assert.Equal(1, shield.FindIntercepts(grid, a, b));
            Assert.Equal(new[] { 35.0, 10, 5, 35, -10, 5 }, new[] { a[0].X.Value, a[0].Y.Value, a[0].Z.Value, b[0].X.Value, b[0].Y.Value, b[0].Z.Value });
        }

        // Combustion gas CO2 downwind of the flare (wind from the north): the line's values along
        // the wind are the grid's on the centreline south of the stack, and nothing reaches north.
        [Fact]
        public void GasDispersionGivesConcentrationsDownwind()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            c.CalcOptions.GaussianDispersion.Value = true;
            fswGDisp disp = Calc.Add(c, new fswGDisp(c));
            Assert.Single(disp.Pollutants, p => p.Pollutant == "Methane");    // the fluid's, and the flame's unburnt
            disp.Pollutants.First(p => p.Pollutant == "Carbon dioxide").UseLimit.Value = true;
            disp.CalcTypeString.ValidateString("DownwindLine");
            disp.LineOriginString.ValidateString(Calc.Tip(c).Name);
            disp.AxisDownWind.MinValue.Value = 1000;
            disp.AxisDownWind.MaxValue.Value = 10000;
            disp.AxisDownWind.NumPoints.Value = 10;
            Assert.True(Calc.Run(c), Calc.Messages(c));
            double[] line = disp.GetResultArray(0).Values.ToArray();
            Assert.All(line, v => Assert.True(v > 0.0 && v < 1.0e-3, v.ToString()));
            Assert.True(line[9] > line[0]);

            disp.CalcTypeString.ValidateString("Contour");
            disp.AxisNorthing.MinValue.Value = -10000;
            disp.AxisNorthing.MaxValue.Value = 10000;
            disp.AxisNorthing.NumPoints.Value = 21;
            disp.AxisEasting.MinValue.Value = 0;
            disp.AxisEasting.MaxValue.Value = 1000;
            disp.AxisEasting.NumPoints.Value = 2;
            Assert.True(Calc.Run(c), Calc.Messages(c));
            dnumResultArray grid = disp.GetResultArray(0);
            // Northing -1000 .. -10000 m at easting 0; the source is the flame's end, a few metres off the stack.
            for (int i = 0; i < 10; i++)
                Assert.InRange(grid[9 - i, 0] / line[i], 0.8, 1.25);
            Assert.All(Enumerable.Range(11, 10), i => Assert.Equal(0.0, grid[i, 0]));
        }

        // The jet model (the ole32 stand-in behind the code's own COM creation): its licence check
        // refuses; behind it the model runs and a receptor 100 m downwind finds the methane at the
        // plume's height, none upwind.
        [Fact]
        public void JetDispersionGivesConcentrationsDownwindBehindItsLicenceCheck()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            c.CalcOptions.JetDispersion.Value = true;
            foreach (int north in new[] { -100, 100 })
                for (int z = 0; z <= 200; z += 20)
                {
                    fswRPoint p = Calc.Add(c, new fswRPoint(c, true));
                    p.Location.X.ValidateUnitValue(north.ToString(), "m");
                    p.Location.Z.ValidateUnitValue(z.ToString(), "m");
                }
            Assert.True(Calc.Run(c), Calc.Messages(c));
            fswTip tip = Calc.Tip(c);
            Assert.False(tip.JetDispOk);
            Assert.Contains("Jet dispersion calculations not run", Calc.Messages(c));

            object jet = Calc.Get<object>(tip, "_jetDispObj");
            Type model = typeof(fswTip).GetField("_jetDispObj", BindingFlags.Instance | BindingFlags.NonPublic).FieldType;
            Assert.False((bool)model.GetMethod("validateUser").Invoke(jet, new object[] { "ESRJET_USER_KEY" }));
            Assert.True((bool)model.GetMethod("runModel").Invoke(jet, null));
            Calc.Set(tip, "_jetOk", true);
            foreach (fswRPoint p in c.RPoints)
                p.CalculateConcentration();
            double[] down = Calc.Points(c).Where(p => p.Location.X.Value < 0).Select(p => p.Concentration.Value).ToArray();
            double[] up = Calc.Points(c).Where(p => p.Location.X.Value > 0).Select(p => p.Concentration.Value).ToArray();
            Assert.InRange(down.Max(), 1.0e-4, 0.1);
            Assert.Equal(0.0, down[0], 6);
            Assert.All(up, v => Assert.Equal(0.0, v));
        }

        // KO drum, user-specified properties: its CalculateLocal refuses at the licence check;
        // behind it, sizing gives a drum where a 300 micron droplet settles before the gas leaves
        // and the liquid is held 30 minutes.
        [Fact]
        public void KODrumSizingBehindItsLicenceCheck()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswKODrum drum = Calc.Add(c, new fswKODrum(c));
            drum.GasMassFlow.ValidateUnitValue("20", "kg/s");
            drum.GasDensity.ValidateUnitValue("2", "kg/m3");
            drum.GasViscosity.ValidateUnitValue("0.00001", "Pa.s");
            drum.LiquidMassFlow.ValidateUnitValue("1", "kg/s");
            drum.LiquidDensity.ValidateUnitValue("800", "kg/m3");
            drum.InNozzleSpecVelocity.ValidateUnitValue("30", "m/s");
            drum.OutNozzleSpecVelocity.ValidateUnitValue("30", "m/s");
            drum.CalculateLocal();
            Assert.True(drum.CalcDiameter.IsUnknown);

            Assert.True(drum.IsReady(true));
            drum.ClearResults(true);
            drum.Calculate(true);
            Assert.Equal("Yes", drum.SufficientCapacity.Value);
            Assert.InRange(drum.CalcDiameter.Value, 1.0, 5.0);
            Assert.Equal(3.0, drum.CalcLengthTanTan.Value / drum.CalcDiameter.Value, 2);
            Assert.True(drum.DropletSettlingTime.Value <= drum.GasActFlowPath.Value / drum.GasSuperficialVelocity.Value * 1.001);
            Assert.Equal(1.0 / 800.0 * 1800.0, drum.HoldupLiquidVolume.Value, 6);

            // Rating the drum sized finds the design droplet again, with capacity (a refused
            // negative density leaves 800); a smaller drum separates only larger droplets.
            double d = drum.CalcDiameter.Value, l = drum.CalcLengthTanTan.Value;
            drum.LiquidDensity.ValidateUnitValue("-800", "kg/m3");
            drum.CalculationType.ValidateString("Rating");
            drum.Length.ValidateUnitValue(l.ToString("R"), "m");
            drum.DiameterRate.ValidateUnitValue(d.ToString("R"), "m");
            Assert.True(drum.IsReady(true));
            drum.ClearResults(true);
            drum.Calculate(true);
            Assert.Equal(0.0003, drum.CalcDropDiameter.Value, 5);
            Assert.Equal("Yes", drum.SufficientCapacity.Value);
            drum.DiameterRate.ValidateUnitValue((0.8 * d).ToString("R"), "m");
            drum.ClearResults(true);
            drum.Calculate(true);
            Assert.InRange(drum.CalcDropDiameter.Value, 0.00033, 0.001);
        }

        // A tip whose DP curve gives tip and seal DPs (Pipe Flare 12 in: 44.5 and 22.25 kPa at
        // 35 kg/s, both scaled alike for the gas), on a riser a little narrower than the tip: the
        // seal's DP is the curve's seal DP and the small widening loss, not below the tip inlet.
        [Fact]
        public void TipAndSealDPFollowTheirDPCurve()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswTip tip = Calc.Tip(c);
            tip.PrimaryMassFlow.ValidateUnitValue("35", "kg/s");
            tip.Diameter.ValidateUnitValue("0.5", "m");
            tip.RiserDiameter.ValidateUnitValue("0.45", "m");
            tip.DPCurveMethodString.ValidateString("Pipe Flare 12 in");
            tip.DPCurveTypeUsedString.ValidateString("Tip & Seal DP");
            Assert.True(Calc.Run(c), Calc.Messages(c));
            Assert.InRange(tip.SealTotalDP.Value / tip.TipTotalDP.Value, 0.5, 0.52);
        }

        // A stack lists its elements from the exit back to the source: properties pass from the
        // source to the exit, the exit's pressure back to the source, and a failing element is reported.
        [Fact]
        public void StackPressureDropCarriesPropertiesToTheExitAndPressureToTheSource()
        {
            FlaresimStart.BehindLicence();
            var exit = (FlowElement)Activator.CreateInstance(typeof(FlowElement).Assembly.GetType("Flaresim.Engineering.FlowExit"));
            FlowElement pipe = new FlowElement(), source = new FlowElement();
            var stack = new StackPressureDropCalculation();
            stack.AddElement(exit);
            stack.AddElement(pipe);
            stack.AddElement(source);
            exit.OutletPort.StaticPressure = 101325.0;
            source.InletPort.Temperature = 300.0;
            stack.Calculate();
            Assert.Equal(300.0, exit.OutletPort.Temperature);
            Assert.Equal(101325.0, source.InletPort.StaticPressure);
            stack.AddElement(new FailingElement());
            Assert.Throws<ErrorHandling.fsexFlaresimException>(() => stack.Calculate());
        }

        class FailingElement : FlowElement
        {
            public override void ForwardPropertyCalculate() { throw new InvalidOperationException(); }
        }

        // Disconnecting a port shared with another element leaves each on a port of its own.
        [Fact]
        public void DisconnectSeparatesTheTwoElements()
        {
            FlowElement a = new FlowElement(), b = new FlowElement();
            a.Connect(FlowElement.PortEnum.Outlet, b, FlowElement.PortEnum.Inlet);
            Assert.Same(a.OutletPort, b.InletPort);
            a.Disconnect(FlowElement.PortEnum.Outlet);
            Assert.NotSame(a.OutletPort, b.InletPort);
            Assert.Equal(new[] { b }, b.InletPort.FlowElements);
        }

        // Stack base seal drum, user-specified gas: its CalculateLocal refuses at the licence check;
        // behind it, sizing gives a water seal of 1500 Pa and a dipleg for -30 kPa (P / rho g).
        [Fact]
        public void SealDrumSizingBehindItsLicenceCheck()
        {
            FlaresimStart.BehindLicence();
            fswCase c = Calc.MakeCase();
            fswSealDrum drum = Calc.Add(c, new fswSealDrum(c));
            drum.GasMassFlow.ValidateUnitValue("20", "kg/s");
            drum.GasDensity.ValidateUnitValue("2", "kg/m3");
            drum.GasViscosity.ValidateUnitValue("0.00001", "Pa.s");
            drum.InNozzleWallThickness.ValidateUnitValue("0.01", "m");
            drum.CalculateLocal();
            Assert.True(drum.CalcSealDepth.IsUnknown);

            Assert.True(drum.IsReady(true));
            drum.ClearResults(true);
            drum.PreCalculate();
            drum.Calculate(true);
            Assert.Equal(1500.0 / (1000.0 * 9.80665), drum.CalcSealDepth.Value, 2);
            Assert.Equal(30000.0 / (1000.0 * 9.80665), drum.CalcDiplegLiquidHeight.Value, 2);
            Assert.Equal("Yes", drum.SufficientCapacity.Value);
        }

        // Wind chill at 55 F and 10 m/s (22.37 mph): the table rows for 50 and 60 F, each read
        // between its 20 and 25 mph columns, then the mean of the two rows.
        [Fact]
        public void WindChillInterpolatesBetweenTheRowsAndColumnsAroundIt()
        {
            FlaresimStart.BehindLicence();
            fswCase c = fswFlaresim.CreateNewCase();
            fswEnvironment env = Calc.Add(c, new fswEnvironment(c));
            env.Temperature.Value = (55.0 + 459.67) / 1.8;
            env.WindSpeed.Value = 10.0;
            double f = (10.0 / 0.3048 * 3600.0 / 5280.0 - 20.0) / 5.0;
            Assert.Equal(2.955 * ((210.0 + 15.0 * f) + (145.0 + 10.0 * f)) / 2.0, env.WindChill(0.0), 6);
            c.Delete(false);
        }

        // An air assist ratio of 80, the table's last entry (the user ratio allows up to 100),
        // gives the last flame factor.
        [Fact]
        public void AirAssistFlameFactorAtTheLastTableRatio()
        {
            FlaresimStart.BehindLicence();
            fswCase c = fswFlaresim.CreateNewCase();
            fswAssistFluid air = new fswAssistFluid(c);
            Assert.Equal(0.15, air.CalcFFactorCorrection(1.0, 80.0), 6);
            Assert.Equal(0.675, air.CalcFFactorCorrection(1.0, 4.0), 6);
            c.Delete(false);
        }
    }
}