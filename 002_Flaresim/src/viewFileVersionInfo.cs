using System;
using System.Windows.Forms;

namespace Flaresim
{
    /// <summary>
    /// Notice shown while a case file is read, when a fix-up for a file from an earlier version
    /// has found (and in some cases changed) something the user should check. The key names the
    /// fix-up in fswCase.VersionFixups or fswCaseSummary.
    /// </summary>
    public partial class viewFileVersionInfo : Form
    {
        /// <summary>
        /// Starts with two line breaks so the recalculation request reads as its own paragraph. It
        /// is appended only where the fix-up leaves the stored results stale.
        /// </summary>
        private const string Recalc = "\n\nThe results in the file are out of date: recalculate the case.";

        /// <summary>
        /// Key picks the message text. An unknown key, or a null one (which matches no case label),
        /// still gets the generic message from the default branch.
        /// </summary>
        public viewFileVersionInfo(string Key)
        {
            InitializeComponent();
            // Set only after InitializeComponent, because lblInfo does not exist before it runs.
            lblInfo.Text = GetMessage(Key);
        }

        /// <summary>
        /// Keys are compared exactly and case-sensitively. A key spelled differently by the caller
        /// falls through to the generic default text without any error.
        /// </summary>
        private static string GetMessage(string Key)
        {
            switch (Key)
            {
                // Recalc is not appended here because this message already asks for a
                // recalculation.
                case "V1X":
                    return "This file was saved by a version 1 release and has been converted on reading. Check the case data and recalculate.";
                case "ModChamberlain":
                    return "One or more tips use the Modified Chamberlain F factor method, which has been revised since this file was saved." + Recalc;
                case "TempCorr":
                    return "One or more fluids have a reference pressure other than 101.3 kPa while the adiabatic temperature correction is on. The correction has been revised since this file was saved: check the fluid data and recalculate.";
                case "UserFFactorCorrection":
                    return "One or more tips use a user specified F factor on a combined HP/LP tip, or with water present in the assist fluid. The user F factor correction has been switched on for these tips, and expert mode has been switched on. Check the tip data.";
                case "ContractionCoeff":
                    return "One or more tips have a contraction coefficient other than 1, which is applied differently since this file was saved." + Recalc;
                case "FlaresimAPIMP":
                    return "The Flaresim API radiation method is used with more than one flame element; its multi-point results have been revised." + Recalc;
                case "OverlappingShields":
                    return "The case holds more than one shield section. Earlier versions could give wrong results for grid points on overlapping shields." + Recalc;
                case "FlaresimAPIShield":
                    return "The Flaresim API radiation method is used with more than one flame element together with shields; shielded results have been revised." + Recalc;
                // The two flame length keys differ: only this one declares the results out of
                // date, and it names the method the tips now use.
                case "UserFlameLength1":
                    return "Tips with a user specified flame length now use the method \"User Specified A\". Check the flame length data." + Recalc;
                case "UserFlameLength2":
                    return "One or more tips use a user specified flame length. The user specified methods have changed since this file was saved: check the flame length data.";
                case "LongShieldTransmissivity":
                    return "One or more shields use the water screen method, whose transmissivity calculation has been revised." + Recalc;
                case "ChamberlainMethod":
                    return "The Chamberlain radiation method is used; it has been revised since this file was saved." + Recalc;
                case "FlameLengthWizard":
                    return "Outside expert mode every tip uses the flame length method of the selected radiation method. One or more tips in this file used another method and now use the default." + Recalc;
                case "GridPointOrientation":
                    // No recalculation is requested because the setting is kept as it was, not
                    // changed.
                    return "One or more receptor grids use a point orientation other than None. Expert mode has been switched on so that this setting is kept.";
                case "UnknownMaxFFactor":
                    return "One or more combined HP/LP tips have no maximum F factor. Enter one on the tip form." + Recalc;
                case "ShieldNoiseGridError":
                    return "Shields with a noise transmissivity below 1 were not applied correctly to receptor grid noise by the version that saved this file." + Recalc;
                case "TipInitialisationError":
                    return "The position of one or more tips was not set up correctly by the version that saved this file. Check the tip locations." + Recalc;
                case "FlaresimOverlays":
                    return "This case holds plot overlays stored by an earlier version. Check the overlay settings of each plot.";
                case "GDispLinePlot":
                    return "The downwind axis of one or more dispersions started or ended below 100; it has been set to at least 100." + Recalc;
                case "RPointLocalEnv":
                    return "One or more receptor points use a local environment. Check that each point uses the environment intended.";
                case "DXFOverlay":
                    return "One or more plots use a DXF overlay, which is read differently since this file was saved. Check the overlay settings of each plot.";
                case "WayneTransmissivityWarn":
                    return "The Wayne transmissivity method is used by an active environment or a case study; it has been revised since this file was saved." + Recalc;
                case "CycloHexane":
                    return "One or more REFPROP fluids contain cyclohexane, whose property data has changed since this file was saved." + Recalc;
                case "UserSteamNoise":
                    return "One or more tips use a reference combustion noise curve with steam assist given as total flow; the spectrum noise calculation for these tips has been revised." + Recalc;
                case "SteamFlameLength":
                    return "One or more tips use steam assist with the flame length correction; the correction has been revised since this file was saved." + Recalc;
                case "WindChill":
                    return "Wind chill is switched on in the Calculation Options, so receptor temperatures include the wind chill effect.";
                // Covers every key not listed above, so a newly added fix-up key still shows a
                // notice before it gets its own text.
                default:
                    return "This file was saved by an earlier version. Check the case data and recalculate.";
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog. Because btnOK is the AcceptButton,
            // Enter takes the same path.
            this.DialogResult = DialogResult.OK;
        }
    }
}
