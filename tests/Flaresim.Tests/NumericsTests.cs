using System;
using Flaresim.Math;
using Xunit;

namespace Flaresim.Tests
{
    // The numerics the engineering classes call (Flaresim.Math): Brent's root finder, trapezoidal
    // integration, downhill simplex minimisation and the shell sort of the tip dynamics.
    public class NumericsTests
    {
        [Fact]
        public void BrentFindsTheRootAndRefusesWithoutABracketOrConvergence()
        {
            FlaresimStart.BehindLicence();
            UnaryFunction f = x => x * x - 2.0;
            Assert.Equal(System.Math.Sqrt(2.0), new BrentRootFinder(f, 100, 1.0e-10).Solve(0.0, 2.0), 9);
            Assert.Equal(System.Math.Sqrt(2.0), new BrentRootFinder(f, 100, 1.0e-10).Solve(2.0, 3.0, true), 9);

            Assert.Throws<RootFinderException>(() => new BrentRootFinder(f, 100, 1.0e-10).Solve(2.0, 3.0));
            Assert.Throws<RootFinderException>(() => new BrentRootFinder(x => x * x + 1.0, 20, 1.0e-10).Solve(-1.0, 1.0, true));
            Assert.Throws<RootFinderException>(() => new BrentRootFinder(f, 2, 1.0e-14).Solve(0.0, 2.0));
        }

        // A zero leg gives the other leg's length, whatever its sign.
        [Fact]
        public void HypotWithOneLegZeroIsTheOtherLegsLength()
        {
            FlaresimStart.BehindLicence();
            Assert.Equal(3.0, Flaresim.Engineering.fseVector.Hypot(0.0, -3.0));
            Assert.Equal(4.0, Flaresim.Engineering.fseVector.Hypot(-4.0, 0.0));
        }

        [Fact]
        public void TrapezoidalIntegrationConvergesOrRunsOutOfRefinements()
        {
            FlaresimStart.BehindLicence();
            Assert.Equal(2.0, new TrapezoidalIntegration(System.Math.Sin, 0.0, System.Math.PI, 20, 1.0e-8).qtrap(), 6);
            Assert.Equal(0.0, new TrapezoidalIntegration(x => 0.0, 0.0, 1.0, 20, 1.0e-8).qtrap());
            Assert.Throws<ArithmeticException>(() => new TrapezoidalIntegration(System.Math.Sin, 0.0, System.Math.PI, 8, 1.0e-12).qtrap());
        }

        [Fact]
        public void MinimisationFindsTheMinimumOrReportsTooFewIterations()
        {
            FlaresimStart.BehindLicence();
            MultiVariableFunction bowl = (x, n) => (x[0] - 1.0) * (x[0] - 1.0) + 2.0 * (x[1] + 2.0) * (x[1] + 2.0) + 3.0;
            double[] result = null;
            Assert.True(new Minimization(bowl, 2, 1.0e-12, 1000).Solve(new[] { 0.0, 0.0 }, new[] { 0.5, 0.5 }, ref result));
            Assert.Equal(1.0, result[0], 4);
            Assert.Equal(-2.0, result[1], 4);

            Assert.False(new Minimization(bowl, 2, 1.0e-12, 3).Solve(new[] { 0.0, 0.0 }, new[] { 0.5, 0.5 }, ref result));
            Assert.True(bowl(result, 2) < bowl(new[] { 0.0, 0.0 }, 2));
        }

        // The dynamics input is sorted by time with its flows (and LP flows) alongside; entries
        // past N stay where they are.
        [Fact]
        public void ShellSortCarriesTheCompanionArrays()
        {
            FlaresimStart.BehindLicence();
            double[] t = { 5, 1, 4, 2, 3, 0 }, a = { 50, 10, 40, 20, 30, 99 }, b = { -5, -1, -4, -2, -3, 99 };
            ShellSort.shell3(t, a, b, 5);
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 0 }, t);
            Assert.Equal(new double[] { 10, 20, 30, 40, 50, 99 }, a);
            Assert.Equal(new double[] { -1, -2, -3, -4, -5, 99 }, b);
            ShellSort.shell2(t, a, 6);
            Assert.Equal(new double[] { 0, 1, 2, 3, 4, 5 }, t);
            Assert.Equal(new double[] { 99, 10, 20, 30, 40, 50 }, a);
        }
    }
}
