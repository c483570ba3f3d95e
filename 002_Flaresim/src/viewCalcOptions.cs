using System;
using System.Windows.Forms;

namespace Flaresim
{
    /// <summary>
    /// Editor of the case's calculation options: methods and switches, default buoyancy and
    /// pressure calculation, stack sizing, heat transfer and thermal dose, emission defaults, and
    /// the fitting calculation with its progress.
    /// </summary>
    public partial class viewCalcOptions : Form
    {
        private fswCalcOptions _optObj;
        private varGridRows _methods;
        private varGridRows _buoyancy;
        private varGridRows _sizing;
        private varGridRows _heat;
        private varGridRows _emissions;
        private varGridRows _fitting;

        public viewCalcOptions(fswCalcOptions TheOptions)
        {
            // The varGridRows wrappers take the grids created by InitializeComponent, so it has to
            // run before any of them is built.
            InitializeComponent();
            _optObj = TheOptions;
            // Every row lambda captures this local, so each UpdateData reads the current option
            // values instead of a copy taken here.
            fswCalcOptions o = _optObj;

            _methods = new varGridRows(flxMethods);
            _methods.AddHeader("Methods");
            _methods.Add("Radiation Method", () => o.RadiationMethodString);
            // The second delegate ties this row to the current radiation method's info object,
            // which is read again on each refresh.
            _methods.Add("Flame Element Number", () => o.UserFlameElementCount, () => o.RadiationMethodInfo.MultipleFlameElements);
            _methods.Add("Flame Element Position", () => o.UserElementPosition, () => o.RadiationMethodInfo.VariableElementPosition);
            _methods.Add("Noise Method", () => o.NoiseMethodString);
            _methods.Add("Active Environment", () => o.ActiveEnvironmentString);
            _methods.AddHeader("Options");
            _methods.Add("Expert Mode", () => o.ExpertMode);
            _methods.Add("Atmospheric Noise Attenuation", () => o.AttenuateNoise);
            _methods.Add("Adiabatic Temperature Correction", () => o.AdiabaticTempCorr);
            _methods.Add("RKZ Factor", () => o.RKZFactor);
            _methods.Add("Include Solar Radiation", () => o.SolarRadiation);
            _methods.Add("Use Wind Chill", () => o.WindChill);
            _methods.Add("Include Background Noise", () => o.BackgroundNoise);
            _methods.Add("Run Jet Dispersion", () => o.JetDispersion);
            _methods.Add("Run Gaussian Dispersion", () => o.GaussianDispersion);
            _methods.Add("Run Dynamics", () => o.DynamicsCalcs);
            _methods.Add("Run Case Studies", () => o.CaseStudyCalcs);
            _methods.AddHeader("Jet Dispersion");
            _methods.Add("Stop Concentration", () => o.JetDispersionStopConcentration);
            _methods.Add("Averaging", () => o.JetDispersionAveraging);
            // Build runs once, after every header and row for this grid has been added.
            _methods.Build();

            _buoyancy = new varGridRows(flxBuoyancy);
            _buoyancy.AddHeader("Default Buoyancy");
            _buoyancy.Add("Pipe", () => o.PipeBuoyancy);
            _buoyancy.Add("Sonic", () => o.SonicBuoyancy);
            _buoyancy.Add("Welltest", () => o.WellTestBuoyancy);
            _buoyancy.AddHeader("Pressure Calculation");
            _buoyancy.Add("Pressure Tolerance", () => o.PressureTolerance);
            _buoyancy.Add("Tip Elements", () => o.TipElements);
            _buoyancy.Add("Riser Elements", () => o.RiserElements);
            _buoyancy.Build();

            _sizing = new varGridRows(flxSizing);
            _sizing.AddHeader("Stack Sizing");
            _sizing.Add("Stack To Size", () => o.SizingStackString);
            _sizing.Add("Minimum Length", () => o.StackMinLength);
            _sizing.Add("Maximum Length", () => o.StackMaxLength);
            _sizing.AddHeader("Sizing Results");
            // Rows added with AddResult show calculated values. Only the sizing and fitting grids
            // have any, which is why UpdateResults refreshes just those two.
            _sizing.AddResult("Calculated Length", () => o.StackCalcLength);
            _sizing.AddResult("Sizing Wind Speed", () => o.SizingWindSpeed);
            _sizing.AddResult("Sizing Wind Direction", () => o.SizingWindDirection);
            _sizing.Build();

            _heat = new varGridRows(flxHeat);
            _heat.AddHeader("Heat Transfer Coefficient, Low Wind Speed");
            _heat.Add("A", () => o.HTC1_A);
            _heat.Add("B", () => o.HTC1_B);
            _heat.Add("C", () => o.HTC1_C);
            _heat.AddHeader("Heat Transfer Coefficient, High Wind Speed");
            _heat.Add("A", () => o.HTC2_A);
            _heat.Add("B", () => o.HTC2_B);
            _heat.Add("C", () => o.HTC2_C);
            _heat.Add("Transition Wind Speed", () => o.HTCTransitionWindSpeed);
            _heat.Add("Correlation Wind Speed Unit", () => o.HTCWindSpeedUnit);
            _heat.AddHeader("Thermal Dose");
            _heat.Add("Exposure Time", () => o.ExposureTime);
            _heat.Add("Exposure Time Steps", () => o.TimeSteps);
            _heat.Build();

            _emissions = new varGridRows(flxEmissions);
            _emissions.AddHeader("Emission Defaults");
            _emissions.Add("Combustion Gas Method", () => o.CombGasMethod);
            _emissions.Add("NOx Basis", () => o.NOxBasis);
            _emissions.Add("NOx Rate", () => o.NOxRate);
            _emissions.Add("CO Basis", () => o.COBasis);
            _emissions.Add("CO Rate", () => o.CORate);
            _emissions.Add("HC Basis", () => o.HCBasis);
            _emissions.Add("HC Rate", () => o.HCRate);
            _emissions.Add("Combustion Efficiency", () => o.CombustionEfficiency);
            _emissions.Add("Use Efficiency For Heat Release", () => o.UseCombEffForHeatRelease);
            _emissions.Add("Hydrocarbon Efficiency", () => o.HydrocarbonEfficiency);
            _emissions.Add("Aromatic Efficiency", () => o.AromaticEfficiency);
            _emissions.Add("CO/CH4 Ratio", () => o.COCH4Ratio);
            _emissions.Add("H2S Efficiency", () => o.H2SEfficiency);
            _emissions.Build();

            _fitting = new varGridRows(flxFitting);
            _fitting.AddHeader("Fitting");
            _fitting.Add("Tip", () => o.FittingTipString);
            _fitting.Add("Receptor Point", () => o.FittingPointString);
            _fitting.AddHeader("Fitting Results");
            _fitting.AddResult("Fitted F Factor", () => o.FittingResult);
            _fitting.AddResult("Fitting Error", () => o.FittingError);
            _fitting.Build();

            // This fills every grid and the status box. UpdateReferences already calls UpdateData,
            // so some grids are refreshed twice here.
            UpdateReferences();
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        /// <summary>
        /// The choices of the environment, stack, tip and point rows follow the case's objects;
        /// the rows read them when edited, so showing the data again is enough.
        /// </summary>
        public void UpdateReferences()
        {
            UpdateData();
        }

        public void UpdateData()
        {
            _methods.UpdateData();
            _buoyancy.UpdateData();
            _sizing.UpdateData();
            _heat.UpdateData();
            _emissions.UpdateData();
            _fitting.UpdateData();
        }

        /// <summary>
        /// Refreshes only the grids that hold result rows, so it costs less than UpdateData after a
        /// calculation.
        /// </summary>
        public void UpdateResults()
        {
            _sizing.UpdateData();
            _fitting.UpdateData();
        }

        public void UpdateStatus()
        {
            // The shared complete text and colour show only when the options report ready.
            // Otherwise the options object's own status message is shown.
            if (_optObj.IsReady())
            {
                tbStatus.BackColor = globals.CompleteBackColour;
                tbStatus.Text = globals.CompleteText;
            }
            else
            {
                tbStatus.BackColor = globals.InCompleteBackColour;
                tbStatus.Text = _optObj.Status;
            }
        }

        /// <summary>
        /// Called from the calculation thread after each fitting iteration.
        /// </summary>
        public void UpdateFittingProgress()
        {
            // Progress arrives from the calculation thread, and the grid may only be touched on
            // the UI thread. BeginInvoke queues the same method there and returns at once, so the
            // calculation is not held up waiting for the redraw.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateFittingProgress));
                return;
            }
            _fitting.UpdateData();
        }

        private void btnRunFitting_Click(object sender, EventArgs e)
        {
            _optObj.RunFittingCalc();
        }

        private void viewCalcOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form, so the same window is shown again later.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form and its grids alive for the next show. Any other close
                // reason, such as application exit, lets the form close normally.
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
