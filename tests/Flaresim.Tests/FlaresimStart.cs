using System;
using System.IO;
using System.Reflection;
using Flaresim;
using Flaresim.ErrorHandling;

namespace Flaresim.Tests
{
    // Starts part 002 behind its licence checks, once per test run: CommonStartUp runs until the PDF
    // library's licence refuses it, then the steps that follow that line run here.
    static class FlaresimStart
    {
        const BindingFlags Any = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly object _lock = new object();
        static bool _started;

        public static void BehindLicence()
        {
            lock (_lock)
            {
                if (_started)
                    return;

                fsexFlaresimException.DialogFlag = false;

                // The data files are where the build puts them (artifacts/ProgramData, found from the
                // runner's folder beside this assembly as from the program's own bin folder).
                Type main = typeof(fswFlaresim);
                if ((bool)main.GetMethod("CommonStartUp", Any).Invoke(null, null)
                    || fsexFlaresimException.LastMessage != "Failed to install ABCpdf License")
                    throw new InvalidOperationException("Start-up failed before the licence: " + fsexFlaresimException.LastMessage);

                foreach (string step in new[] { "InitialiseRadiationMethods", "InitialiseFFactorMethods", "InitialiseFlameLengthMethods",
                    "InitialiseNoiseMethods", "InitialiseCombNoiseMethods", "InitialiseJetNoiseMethods", "InitialiseThermoMethods",
                    "InitialiseCaseStudyObjects", "InitialiseDpCurveMethods" })
                    main.GetMethod(step, Any).Invoke(null, null);
                grids.CreateStandardStyles();

                _started = true;
            }
        }
    }
}
