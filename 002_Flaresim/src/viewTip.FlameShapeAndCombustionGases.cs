/*
 * Fills and handles the results grids and charts on several tabs of the tip view: noise,
 * end-of-tip position and flame shape, combustion gases and flame temperatures, and purge gas.
 * Each Initialise method lays out fixed titles, row labels and header styles once. Each
 * UpdateResults method later writes unit symbols into column 1 and formatted values into column 2,
 * taken from the tip object in _tipObj. The grid event handlers work as a set: BeforeSelChange
 * limits which cells can be selected, BeforeEdit loads the unit combo list for the row being
 * edited or cancels the edit, and AfterEdit redraws that row's value in the newly chosen unit.
 * Display settings stored on the tip object decide whether a table or a chart is shown, and the
 * export buttons save whichever one that same setting selects.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
namespace Flaresim
{
    public partial class viewTip : Form
    {
        #region "Noise tab"
        /// <summary>
        /// Writes the overall noise level and reference distance with their unit symbols, then
        /// shows the spectrum as a table or a chart depending on the stored NoiseDisplay text. Only
        /// the exact text "Table" selects the grid; any other value, including an unexpected one,
        /// shows the chart.
        /// </summary>
        private void UpdateResults_Noise()
        {

            unitmanagermain unitMgr = fswFlaresim.UnitMgr;

            // Column 1 holds the unit symbol and column 2 the value; the symbol just written is
            // read back so the value is formatted in that same unit.
            flxNoiseResults[1, 1] = unitMgr.Noise.InterfaceUnit.Symbol;
            flxNoiseResults[2, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            grids.UpdateValue(flxNoiseResults, 1, 2, _tipObj.Noise, flxNoiseResults[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxNoiseResults, 2, 2, _tipObj.ReferenceDistance, flxNoiseResults[2, 1].ToString(), "sigfig");

            // The selector text is set from the stored choice so it matches the view chosen below.
            cbNoiseDisplay.Text = _tipObj.NoiseDisplay.Value;

            if (_tipObj.NoiseDisplay.Value == "Table")
            {
                flxSpectrumResults.Visible = true;
                ch2dNoiseSpectrum.Visible = false;

                // Row 1 is a unit header row: column 0 carries the frequency unit and columns 1 to
                // 3 carry the same noise unit for the combustion, jet and spectrum columns filled
                // below.
                flxSpectrumResults[1, 0] = unitMgr.Frequency.InterfaceUnit.Symbol;

                string unit = unitMgr.Noise.InterfaceUnit.Symbol;

                flxSpectrumResults[1, 1] = "PWL - " + unit;
                flxSpectrumResults[1, 2] = "PWL - " + unit;
                flxSpectrumResults[1, 3] = "PWL - " + unit;
                flxSpectrumResults.Rows[1].Style = grids.CentredTableHeaderStyle;

                // The spectrum has a fixed ten bands here, and band n goes to grid row n + 2
                // because rows 0 and 1 are headers, so band 0 lands on row 2 and band 9 on row 11.
                for (int row = 0; row < 10; row++)
                {
                    grids.UpdateValue(flxSpectrumResults, row + 2, 0, _tipObj.GetFrequency(row), unitMgr.Frequency.InterfaceUnit.Symbol, "sigfig");
                    var rng = flxSpectrumResults.GetCellRange(row + 2, 0);
                    rng.Style = grids.TableHeaderStyle;
                    // UpdateResult receives the band index along with the whole result object,
                    // unlike UpdateValue, so it writes the entry for this band only.
                    grids.UpdateResult(flxSpectrumResults, row + 2, 1, _tipObj.CombustionNoise, row, unit, "sigfig");
                    grids.UpdateResult(flxSpectrumResults, row + 2, 2, _tipObj.JetNoise, row, unit, "sigfig");
                    grids.UpdateResult(flxSpectrumResults, row + 2, 3, _tipObj.NoiseSpectrum, row, unit, "sigfig");
                }
            }
            else
            {
                flxSpectrumResults.Visible = false;
                ch2dNoiseSpectrum.Visible = true;
                // The tip object draws the chart itself into the control it is given.
                _tipObj.CreateNoiseChart(ch2dNoiseSpectrum);
            }

        }
        /// <summary>
        /// Exports whichever of the two views UpdateResults_Noise made visible, using the same
        /// NoiseDisplay test so the saved output matches what is on screen.
        /// </summary>
        private void btnNoiseExport_Click(object sender, EventArgs e)
        {
            //Should only release the table or the chart
            if (_tipObj.NoiseDisplay.Value == "Table")
            {
                grids.SaveGrid(flxSpectrumResults);
            }
            else
            {
                grids.SaveChart(ch2dNoiseSpectrum);
            }
        }
        #endregion

        #region "End of Tip tab"
        /// <summary>
        /// Lays out the fixed parts of the End of Tip and flame shape grids;
        /// UpdateResults_FlameShape later fills units and values into the cells labelled here.
        /// </summary>
        public void InitialiseFlameShapeTab()
        {
            // Initialise the End of Tip results table
            grids.UpdateSize(flxEndOfTip, false);

            // Make the first row merge and then set its header
            flxEndOfTip.Rows[0].AllowMerging = true;
            // Row 0, columns 0 to 2, form one merged title cell; the merge takes effect because
            // AllowMerging was set on the row first.
            var rng = flxEndOfTip.GetCellRange(0, 0, 0, 2);
            rng.Data = "End of Tip Results";
            flxEndOfTip.Rows[0].Style = grids.HeaderStyle;

            // Set the column headers
            flxEndOfTip[1, 0] = "Northing";
            flxEndOfTip[2, 0] = "Easting";
            flxEndOfTip[3, 0] = "Elevation";
            flxEndOfTip[4, 0] = "Windspeed At Tip";

            // Initialise the flame shape tab
            grids.UpdateSize(flxFlameShape, 13, true);
            // Column 0 of the header row holds the length unit, because the cells below it are
            // point numbers and columns 1 to 3 hold coordinates in that unit.
            flxFlameShape[0, 0] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxFlameShape[0, 1] = "Northing";
            flxFlameShape[0, 2] = "Easting";
            flxFlameShape[0, 3] = "Elevation";
            flxFlameShape.Rows[0].Style = grids.TableHeaderStyle;
        }
        /// <summary>
        /// Stops any selection that touches column 0 (labels) or column 2 (values), so only the
        /// unit column can be focused.
        /// </summary>
        private void flxEndOfTip_BeforeSelChange(object sender, RangeEventArgs e)
        {
            var rng = e.NewRange;

            // Only column 1 is editable
            if (rng.ContainsCol(0) || rng.ContainsCol(2))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Column 1 is shared by rows of different kinds, so its combo list is rebuilt on each edit
        /// from the row being edited: rows 1 to 3 get length units and row 4 gets velocity units.
        /// Any other row or column cancels the edit, and clearing the list keeps a stale list from
        /// showing.
        /// </summary>
        private void flxEndOfTip_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col ==1)
            {
                // Length
                if (1 <= e.Row && e.Row <= 3)
                {
                    flxEndOfTip.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                }

                // Velocity
                else if (e.Row == 4)
                {
                    flxEndOfTip.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                }

                // Something is wrong here
                else
                {
                    e.Cancel = true;
                    flxEndOfTip.Cols[1].ComboList = "";
                }
            }
            else
            {
                e.Cancel = true;
            }

        }
        /// <summary>
        /// Runs after a unit is picked in column 1 and redraws that row's value in column 2 using
        /// the new unit; rows other than 1 to 4 change nothing. Any failure is rethrown wrapped
        /// with the handler name.
        /// </summary>
        private void flxEndOfTip_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxEndOfTip;
                switch (e.Row)
                {
                    case 1:
                        grids.UpdateValue(flxEndOfTip, 1, 2, _tipObj.TipEndX, flxEndOfTip[1, 1].ToString(), "sigfig");
                        break;
                    case 2:
                        grids.UpdateValue(flxEndOfTip, 2, 2, _tipObj.TipEndY, flxEndOfTip[2, 1].ToString(), "sigfig");
                        break;
                    case 3:
                        grids.UpdateValue(flxEndOfTip, 3, 2, _tipObj.TipEndZ, flxEndOfTip[3, 1].ToString(), "sigfig");
                        break;
                    case 4:
                        grids.UpdateValue(flxEndOfTip, 4, 2, _tipObj.WindspeedAtTip, flxEndOfTip[4, 1].ToString(), "sigfig");
                        break;
                }
            }
            catch (Exception exc)
            {
                throw new fsexFlaresimException("flxEndOfTip_AfterEdit:", exc);
            }
        }
        /// <summary>
        /// Stores the chosen display on the tip object only when it differs, so setting
        /// SelectedIndex from the stored value in UpdateResults_FlameShape does not write the same
        /// value back.
        /// </summary>
        private void cbFlameShapeDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbFlameShapeDisplay.SelectedIndex != _tipObj.FlameShapeDisplay)
            {
                _tipObj.FlameShapeDisplay = cbFlameShapeDisplay.SelectedIndex;
            }
        }
        /// <summary>
        /// Refreshes the End of Tip units and values, then shows one of three views of the flame
        /// shape according to FlameShapeDisplay: index 0 shows a table, 1 a 3D chart, and 2 to 4 a
        /// 2D chart whose kind depends on the index. An index outside 0 to 4 leaves the visible
        /// controls as they were.
        /// </summary>
        private void UpdateResults_FlameShape()
        {

            unitmanagermain unitMgr = fswFlaresim.UnitMgr;

            // Update the units information
            flxEndOfTip[1, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            flxEndOfTip[2, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            flxEndOfTip[3, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            flxEndOfTip[4, 1] = unitMgr.Velocity.InterfaceUnit.Symbol;

            // Display the results
            grids.UpdateValue(flxEndOfTip, 1, 2, _tipObj.TipEndX, flxEndOfTip[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEndOfTip, 2, 2, _tipObj.TipEndY, flxEndOfTip[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEndOfTip, 3, 2, _tipObj.TipEndZ, flxEndOfTip[3, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEndOfTip, 4, 2, _tipObj.WindspeedAtTip, flxEndOfTip[4, 1].ToString(), "sigfig");


            // Display the appropriate flame shape display
            cbFlameShapeDisplay.SelectedIndex = _tipObj.FlameShapeDisplay;
            int index = _tipObj.FlameShapeDisplay;
            switch (index)
            {
                case 0:    // Table
                    flxFlameShape.Visible = true;
                    ch2dFlameShape.Visible = false;
                    ch3dFlameShape3D.Visible = false;
                    string unit = unitMgr.Length.InterfaceUnit.Symbol;
                    flxFlameShape[0, 0] = unit;
                    // One header row plus one row per point; with FlameShapeSize 12 the grid gets
                    // 13 rows, and points 0 to 11 sit on rows 1 to 12.
                    flxFlameShape.Rows.Count = 1 + _tipObj.FlameShapeSize;
                    for (int row = 0; row < _tipObj.FlameShapeSize; row++)
                    {
                        // Column 0 shows the zero-based point number, styled like a header.
                        flxFlameShape[row + 1, 0] = row.ToString("0");
                        var rng = flxFlameShape.GetCellRange(row + 1, 0);
                        rng.Style = grids.TableHeaderStyle;
                        grids.UpdateValue(flxFlameShape, row + 1, 1, _tipObj.GetFlameX(row), unit, "sigfig");
                        grids.UpdateValue(flxFlameShape, row + 1, 2, _tipObj.GetFlameY(row), unit, "sigfig");
                        grids.UpdateValue(flxFlameShape, row + 1, 3, _tipObj.GetFlameZ(row), unit, "sigfig");
                    }
                    break;
                case 1:    // 3D chart
                    flxFlameShape.Visible = false;
                    ch2dFlameShape.Visible = false;
                    ch3dFlameShape3D.Visible = true;
                    _tipObj.CreateFlameShape3D(ch3dFlameShape3D);
                    break;
                case 2:  // Eastern chart
                case 3:  // Northing chart
                case 4:  // Elevation chart
                    flxFlameShape.Visible = false;
                    ch2dFlameShape.Visible = true;
                    ch3dFlameShape3D.Visible = false;
                    // The display index itself is passed on, so the tip object decides which 2D
                    // view to draw.
                    _tipObj.CreateFlameShape2D(ch2dFlameShape, _tipObj.FlameShapeDisplay);
                    break;
            }

        }
        /// <summary>
        /// Saves the view chosen by the same FlameShapeDisplay index used to show it; an index
        /// outside 0 to 4 saves nothing.
        /// </summary>
        private void btnExportFlameShape_Click(object sender, EventArgs e)
        {
            switch (_tipObj.FlameShapeDisplay)
            {
                case 0:  // Table
                    grids.SaveGrid(flxFlameShape);
                    break;
                case 1:  // 3D Location
                    grids.Save3DChart(ch3dFlameShape3D);
                    break;
                case 2:   // 2D charts
                case 3:
                case 4:
                    grids.SaveChart(ch2dFlameShape);
                    break;
            }
        }
        #endregion

        #region "Combustion Gases"
        /// <summary>
        /// Sets up titles and starting sizes for the flame temperature grid and the two combustion
        /// gas grids. The gas grids start with only the title row and one more;
        /// UpdateResults_CombRes later sizes them to the reported components.
        /// </summary>
        public void InitialiseCombResTab()
        {

            _tipObj.GetCase().Components.GetCombustionAtomList();

            // Total Flame Temperature titles
            grids.UpdateSize(flxFlameTemp, false);
            flxFlameTemp.Rows[0].AllowMerging = true;
            var rng = flxFlameTemp.GetCellRange(0, 0, 0, 2);
            rng.Data = "Calculated Flame Temperatures";
            flxFlameTemp.Rows[0].Style = grids.HeaderStyle;

            flxFlameTemp[1, 0] = "Adiabatic Flame Temp.";
            flxFlameTemp[2, 0] = "Calc'd Flame Temp.";

            // Combustion gas results
            grids.UpdateSize(flxCombResMass, 7, true);
            // Two rows here, title row 0 and one row below it, until UpdateResults_CombRes resets
            // the count.
            flxCombResMass.Rows.Count = 2;
            flxCombResMass.Rows[0].AllowMerging = true;
            rng = flxCombResMass.GetCellRange(0, 0, 0, 2);
            rng.Data = "Combustion gas flows - mass basis";
            flxCombResMass.Rows[0].Style = grids.HeaderStyle;


            grids.UpdateSize(flxCombResMole, 7, true);
            flxCombResMole.Rows.Count = 2;
            flxCombResMole.Rows[0].AllowMerging = true;
            rng = flxCombResMole.GetCellRange(0, 0, 0, 2);
            rng.Data = "Combustion gas flows - mole basis";
            flxCombResMole.Rows[0].Style = grids.HeaderStyle;

        }
        /// <summary>
        /// Cancels any selection that misses column 1 or touches the title row, so only the unit
        /// cells of data rows can be focused. Either test on its own is enough to cancel.
        /// </summary>
        private void flxFlameTemp_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Only column 1 is editable
            var rng = e.NewRange;
            if (!rng.ContainsCol(1))
            {
                e.Cancel = true;
            }
            rng = e.NewRange;
            if (rng.ContainsRow(0))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Both temperature rows take the same temperature unit list; the title row and the other
        /// columns cannot be edited.
        /// </summary>
        private void flxFlameTemp_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1 && e.Row > 0)
            {
                flxFlameTemp.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
            }
            else
            {
                e.Cancel = true;
                flxFlameTemp.Cols[1].ComboList = "";
            }
        }
        /// <summary>
        /// Redraws the adiabatic or calculated temperature in the unit just chosen; other rows
        /// change nothing.
        /// </summary>
        private void flxFlameTemp_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxFlameTemp;
            switch (e.Row)
            {
                case 1:
                    grids.UpdateValue(flxFlameTemp, 1, 2, _tipObj.AdiabaticFlameTemperature, flxFlameTemp[1, 1].ToString(), "sigfig");
                    break;
                case 2:
                    grids.UpdateValue(flxFlameTemp, 2, 2, _tipObj.FlameTemperatureCalc, flxFlameTemp[2, 1].ToString(), "sigfig");
                    break;
            }
        }
        /// <summary>
        /// Same selection rule as the flame temperature grid: column 1 only, and never the title
        /// row.
        /// </summary>
        private void flxCombResMass_BeforeSelChange(object sender, RangeEventArgs e)
        {
            var rng = e.NewRange;
            if (!rng.ContainsCol(1))
            {
                e.Cancel = true;
            }
            rng = e.NewRange;
            if (rng.ContainsRow(0))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Every data row, the total row included, uses the mass flow unit list.
        /// </summary>
        private void flxCombResMass_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1 && e.Row > 0)
            {
                flxCombResMass.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
            }
            else
            {
                e.Cancel = true;
                flxCombResMass.Cols[1].ComboList = "";
            }
        }
        private void flxCombResMass_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxCombResMass;

            _tipObj.GetCase().Components.GetCombustionAtomList();

            // Rows above the last grid row are looked up by the component name shown in column 0, not
            // by position. The chosen unit in column 1 is used to redraw the value in column 2.
            if (e.Row > 0 && e.Row < flxCombResMass.Rows.Count - 1)
            {
                // The name in column 0 is the one written by UpdateResults_CombRes, so it must
                // stay unchanged for this lookup to find the component.
                var mass = _tipObj.GetFlueGasMass(flxCombResMass[e.Row, 0].ToString());
                grids.UpdateValue(flxCombResMass, e.Row, 2, mass, flxCombResMass[e.Row, 1].ToString(), "sigfig");
            }
            // Only the last grid row is redrawn from the stored total.
            if (e.Row == flxCombResMass.Rows.Count - 1)
            {
                grids.UpdateValue(flxCombResMass, e.Row, 2, _tipObj.TotalCombustionGasMass, flxCombResMass[e.Row, 1].ToString(), "sigfig");
            }
        }
        private void flxCombResMole_BeforeSelChange(object sender, RangeEventArgs e)
        {
            var rng = e.NewRange;
            if (!rng.ContainsCol(1))
            {
                e.Cancel = true;
            }
            rng = e.NewRange;
            if (rng.ContainsRow(0))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Every data row, the total row included, uses the mole flow unit list.
        /// </summary>
        private void flxCombResMole_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1 && e.Row > 0)
            {
                flxCombResMole.Cols[1].ComboList = fswFlaresim.UnitMgr.MoleFlow.FlexGridText;
            }
            else
            {
                e.Cancel = true;
                flxCombResMole.Cols[1].ComboList = "";
            }
        }
        private void flxCombResMole_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxCombResMole;

            // This uses the same row rule as the mass grid: data rows are found by component name,
            // and only the last grid row is treated as the total.
            if (e.Row > 0 && e.Row < flxCombResMole.Rows.Count - 1)
            {
                // Looks up the component by the name in column 0, the same as the mass grid, then
                // redraws it in the unit just chosen.
                var mol = _tipObj.GetFlueGasMole(flxCombResMole[e.Row, 0].ToString());
                grids.UpdateValue(flxCombResMole, e.Row, 2, mol, flxCombResMole[e.Row, 1].ToString(), "sigfig");
            }
            if (e.Row == flxCombResMole.Rows.Count - 1)
            {
                grids.UpdateValue(flxCombResMole, e.Row, 2, _tipObj.TotalCombustionGasMole,
                    flxCombResMole[e.Row, 1].ToString(), "sigfig");
            }
        }
        /// <summary>
        /// Writes both flame temperatures, then rebuilds the mass and mole gas grids from the tip
        /// object's flue gas list. Components whose names contain "vmg_" are first folded into a
        /// matching component; then one row is written per reported component, and a Total row
        /// closes each grid. The folding changes the stored Mass and Mole values in place.
        /// </summary>
        private void UpdateResults_CombRes()
        {
            unitmanagermain unitMgr = fswFlaresim.UnitMgr;

            // Flame temperatures
            flxFlameTemp[1, 1] = unitMgr.Temperature.InterfaceUnit.Symbol;
            flxFlameTemp[2, 1] = unitMgr.Temperature.InterfaceUnit.Symbol;
            grids.UpdateValue(flxFlameTemp, 1, 2, _tipObj.AdiabaticFlameTemperature, flxFlameTemp[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxFlameTemp, 2, 2, _tipObj.FlameTemperatureCalc, flxFlameTemp[2, 1].ToString(), "sigfig");

            // First, combine flue gas components that are displayed on an element basis rather than an atom basis
            int rows = 0;
            // A component whose name contains "vmg_" is added into the first component without
            // that text whose VMGName value matches, and its Report flag is cleared so it is not
            // shown. Because the flag stays cleared, a later refresh skips it at the continue and
            // does not add it twice. An unmatched one keeps its own row. Example: A, a vmg_ entry
            // matching A, and B give A the summed flows and rows = 2.
            foreach (var gasComp in _tipObj.FlueGases)
            {
                if (gasComp.Component.Name.Contains("vmg_"))
                {
                    if (!gasComp.Report)
                    {
                        continue;
                    }
                    bool found = false;
                    foreach (var gasCompAtom in _tipObj.FlueGases)
                    {
                        if (!gasCompAtom.Component.Name.Contains("vmg_") &&
                            gasCompAtom.Component.VMGName.Value == gasComp.Component.VMGName.Value)
                        {
                            found = true;
                            gasCompAtom.Mass.Value += gasComp.Mass.Value;
                            gasCompAtom.Mole.Value += gasComp.Mole.Value;
                            gasComp.Report = false;
                            break;
                        }
                    }
                    if (!found)
                    {
                        rows += 1;
                    }
                }
                else
                {
                    rows += 1;
                }
            }

            // Now setup the number of rows in the flow grids
            flxCombResMass.Rows.Count = rows + 2;
            flxCombResMole.Rows.Count = rows + 2;

            // Rows start at 1, below the title; after the loop, row points just past the last
            // component, which is where the totals go.
            int row = 1;   // Current row we're updating

            // Now display the flue gas components
            foreach (var gasComp in _tipObj.FlueGases)
            {
                if (gasComp.Report)
                {
                    flxCombResMass[row, 0] = gasComp.Component.Name;
                    flxCombResMass[row, 1] = unitMgr.MassFlow.InterfaceUnit.Symbol;
                    grids.UpdateValue(flxCombResMass, row, 2, gasComp.Mass, flxCombResMass[row, 1].ToString(), "sigfig");
                    flxCombResMole[row, 0] = gasComp.Component.Name;
                    flxCombResMole[row, 1] = unitMgr.MoleFlow.InterfaceUnit.Symbol;
                    grids.UpdateValue(flxCombResMole, row, 2, gasComp.Mole, flxCombResMole[row, 1].ToString(), "sigfig");
                    row += 1;
                }
            }

            // The totals
            flxCombResMass[row, 0] = "Total";
            flxCombResMass[row, 1] = unitMgr.MassFlow.InterfaceUnit.Symbol;
            grids.UpdateValue(flxCombResMass, row, 2, _tipObj.TotalCombustionGasMass, flxCombResMass[row, 1].ToString(), "sigfig");
            flxCombResMole[row, 0] = "Total";
            flxCombResMole[row, 1] = unitMgr.MoleFlow.InterfaceUnit.Symbol;
            grids.UpdateValue(flxCombResMole, row, 2, _tipObj.TotalCombustionGasMole, flxCombResMole[row, 1].ToString(), "sigfig");
        }

        #endregion

        #region "Purge Gas tab"
        /// <summary>
        /// Lays out the purge gas input and result grids with labels only; no values are written
        /// here.
        /// </summary>
        public void InitialisePurgeGasTab()
        {

            // Purge Input fluxgrid
            grids.UpdateSize(flxPurgeInput, false);
            flxPurgeInput.Rows[0].AllowMerging = true;
            var rng = flxPurgeInput.GetCellRange(0, 0, 0, 2);
            flxPurgeInput.Rows[0].Style = grids.HeaderStyle;
            rng.Data = "Purge Gas Input";
            flxPurgeInput[1, 0] = "Purge Fluid";
            // Rows 1 and 2 merge columns 1 and 2 into one value cell styled as a specified input,
            // so the fluid and the diameter basis each show as a single wide entry.
            flxPurgeInput.Rows[1].AllowMerging = true;
            rng = flxPurgeInput.GetCellRange(1, 1, 1, 2);
            rng.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);

            flxPurgeInput[2, 0] = "Diameter Basis";
            flxPurgeInput.Rows[2].AllowMerging = true;
            rng = flxPurgeInput.GetCellRange(2, 1, 2, 2);
            rng.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);


            flxPurgeInput[3, 0] = "Fixed Velocity";
            flxPurgeInput[4, 0] = "Fixed Flow";
            flxPurgeInput[5, 0] = "HUSA O2";
            flxPurgeInput[6, 0] = "HUSA Height";

            // Purge result Flexgrid
            grids.UpdateSize(flxPurgeResults, false);
            // Row 0 names the value columns, rows 0 and 1 both get the header style, and rows 2 to
            // 5 are labelled with the result cases.
            flxPurgeResults[0, 0] = "";
            flxPurgeResults[0, 1] = "Velocity";
            flxPurgeResults[0, 2] = "Mass Flow";
            flxPurgeResults[2, 0] = "Defined Velocity";
            flxPurgeResults[3, 0] = "Defined Flow";
            flxPurgeResults[4, 0] = "HUSA";
            flxPurgeResults[5, 0] = "Reduced HUSA";

            flxPurgeResults.Rows[0].Style = grids.HeaderStyle;
            flxPurgeResults.Rows[1].Style = grids.HeaderStyle;
        }

        #endregion
        /// <summary>
        /// Blocks selections that include the label column 0; unlike the other grids, columns 1 and
        /// 2 both stay selectable.
        /// </summary>
        private void flxPurgeInput_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Only column 1 is editable
            var rng = e.NewRange;
            if (rng.ContainsCol(0))
            {
                e.Cancel = true;
            }
        }

    }
}
