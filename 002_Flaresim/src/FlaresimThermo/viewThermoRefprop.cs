using System;
using System.Windows.Forms;

namespace Flaresim.FlaresimThermo
{
    /// <summary>
    /// Options and reference results of the REFPROP thermo method, shown on the fluid form. The
    /// drum forms use viewThermoRefpropDrum instead.
    /// </summary>
    public partial class viewThermoRefprop : UserControl
    {
        private thermoRefprop _thermoObj;
        private varGridRows _options;
        private varGridRows _results;

        /// <summary>
        /// The option and result rows read their values through these lambdas on each UpdateData,
        /// so the grids follow later changes to TheObj without being rebuilt.
        /// </summary>
        public viewThermoRefprop(thermoRefprop TheObj)
        {
            InitializeComponent();
            _thermoObj = TheObj;

            _options = new varGridRows(flxOptions);
            _options.AddHeader(string.Format("Options for {0} method", _thermoObj.MethodName));
            _options.Add("Correct Temperatures", () => _thermoObj.UseTempCorrection);
            _options.Add("Isentropic Efficiency", () => _thermoObj.IsentropicEfficiency);
            _options.Add("Flash Method", () => _thermoObj.FlashMethod);
            _options.Build();

            _results = new varGridRows(flxResults);
            _results.AddHeader(string.Format("Results for {0} method at Reference T&P", _thermoObj.MethodName));
            _results.AddResult("Fluid State", () => _thermoObj.FluidState);
            _results.AddResult("Vapour Fraction", () => _thermoObj.VapourFraction);
            _results.Build();

            // Both grids are filled once here, so the control shows current values before any
            // outside refresh call.
            UpdateData();
            UpdateResults();
        }

        public void UpdateData()
        {
            _options.UpdateData();
        }

        public void UpdateResults()
        {
            _results.UpdateData();
        }
    }
}
