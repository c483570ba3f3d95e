/*
 * Sets up and handles the two grids of the tip form's dimensions tab and DP curves tab. The
 * dimensions grid gets fixed labels and header rows, and its edit and selection events limit what
 * the user can pick. The DP curve table works together with a method-details grid. Both DP curves
 * entry points end in UpdateData_DPCurve: InitialiseDPCurvesTab calls it once, and
 * flxDPCurveData_AfterEdit calls it after each edit. Edits first write validated text into
 * _tipObj, so the grids are always rebuilt from the tip object. UpdateData_DPCurve resizes the
 * table through FormatDPCurveInputData, rewrites units and values, switches buttons on or off and
 * then calls UpdateResults_DPCurve.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using Flaresim.ErrorHandling;
using CalbeBex;


namespace Flaresim
{
    /// <summary>
    /// Form for displaying the details of a flare tip
    /// </summary>
    public partial class viewTip: Form
    {
        
        #region Dimension tab grid
        /// <summary>
        /// Perform intitial setup of the Dimensions grid
        /// </summary>
        public void InitialiseDimensionsTab()
        {
            sbOnStack.ForeColor = globals.TextColor.UserDefined;
            grids.UpdateSize(flxDimensions, false);
            // Row 0 is merged across columns 0 to 2 so that the section title spans the whole
            // grid; row 8 is treated the same way further down.
            flxDimensions.Rows[0].AllowMerging = true;
            CellRange cr = flxDimensions.GetCellRange(0, 0, 0, 2);
            cr.Data = "Tip Dimensions";
            flxDimensions.Rows[0].Style = grids.HeaderStyle;
            // These row numbers must match the case labels in flxDimensions_BeforeEdit, which
            // picks the unit list by row; moving a label means updating that switch too.
            flxDimensions[1, 0] = "Tip Length";
            flxDimensions[2, 0] = "Angle to Horizontal";
            flxDimensions[3, 0] = "Angle from North";
            flxDimensions[4, 0] = "Exit Diameter";
            flxDimensions[5, 0] = "Burner Opening";
            flxDimensions[6, 0] = "Riser Diameter";
            flxDimensions[7, 0] = "Roughness";
            flxDimensions.Rows[8].AllowMerging = true;
            cr = flxDimensions.GetCellRange(8, 0, 8, 2);
            cr.Data = "Tip Exit Settings";
            flxDimensions.Rows[8].Style = grids.HeaderStyle;
            flxDimensions[9, 0] = "Contraction Coefficient";
            flxDimensions[10, 0] = "Exit Loss Coefficient";
            flxDimensions[11, 0] = "Outlet Pressure";
        }


    

        /// <summary>
        /// Prevent selection that includes the label column
        /// </summary>
        private void flxDimensions_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Any new range that touches column 0 is rejected, so a drag that starts in the data
            // columns cannot spread into the labels.
            CellRange cr = e.NewRange;
            if (cr.ContainsCol(0))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Allow the user to choose from available units
        /// </summary>
        private void flxDimensions_BeforeEdit(object sender, RowColEventArgs e)
        {
            unitmanagermain um = fswFlaresim.UnitMgr;
            // Column 1 holds the unit, and its combo list is swapped before every edit to fit the
            // row's quantity; for example row 4, Exit Diameter, gets the SmallLength units.
            if (e.Col == 1)
            {

                switch (e.Row)
                {
                    case 1: //tip length
                        flxDimensions.Cols[1].ComboList = um.Length.FlexGridText;
                        break;
                    case 2:
                    case 3: //angle
                        flxDimensions.Cols[1].ComboList = um.PlaneAngle.FlexGridText;
                        break;
                    case 4:
                        flxDimensions.Cols[1].ComboList = um.SmallLength.FlexGridText;
                        break;
                    case 5:
                        flxDimensions.Cols[1].ComboList = um.Percent.FlexGridText;
                        break;
                    case 6:
                    case 7:
                        flxDimensions.Cols[1].ComboList = um.SmallLength.FlexGridText;
                        break;
                    case 9:
                    case 10:
                        flxDimensions.Cols[1].ComboList = um.UnitLess.FlexGridText;
                        break;
                    case 11:
                        flxDimensions.Cols[1].ComboList = um.Pressure.FlexGridText;
                        break;
                    // Rows with no unit, such as the header rows 0 and 8, get an empty list and
                    // the edit is cancelled.
                    default:
                        flxDimensions.Cols[1].ComboList = "";
                        e.Cancel = true;
                        break;

                }
            }
            else if (e.Col == 2 && e.Row == 5 && _tipObj.CalculateOpening.Value)
            {
                e.Cancel =true; //can't edit if calculated
            }

        }
        #endregion

        #region DP Curves tab grid

        /// <summary>
        /// process and validate information entered in the Data grid from DP Curves tab
        /// </summary>
        private void flxDPCurveData_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // In flxDPCurvesData, row 0 holds headers, row 1 holds the unit of each column,
                // and point i sits in row i + 2; column 1 is flow, column 2 is tip DP and column 3
                // is seal DP.
                fswFlaresim.LastFocus = flxDPCurvesData;
                if (e.Row < 1) { return; }
                if (e.Row == 1) //update the basis of the data table
                {
                    switch (e.Col)
                    {
                        case 1: //mass flow
                            // The new unit is validated only when it differs from the stored one;
                            // either way the cell is then rewritten from the object, so the cell
                            // shows what the object holds.
                            if (flxDPCurvesData[1, 1].ToString() != _tipObj.DPCurveMassFlowUnit.Value)
                            {
                                _tipObj.DPCurveMassFlowUnit.ValidateString(flxDPCurvesData[1,1].ToString(), false);
                            }
                            grids.UpdateString(flxDPCurvesData, 1, 1, _tipObj.DPCurveMassFlowUnit);
                            break;
                        case 2://dp
                            if (flxDPCurvesData[1, 2].ToString() != _tipObj.DPCurveDPUnit.Value)
                            {
                                _tipObj.DPCurveDPUnit.ValidateString(flxDPCurvesData[1, 2].ToString(),false);
                            }
                            // Tip DP and seal DP share the single DPCurveDPUnit, so changing the
                            // unit of either column rewrites both headers.
                            grids.UpdateString(flxDPCurvesData, 1, 2, _tipObj.DPCurveDPUnit);
                            grids.UpdateString(flxDPCurvesData, 1, 3, _tipObj.DPCurveDPUnit);
                            break;
                        case 3://dp
                            if (flxDPCurvesData[1, 3].ToString() != _tipObj.DPCurveDPUnit.Value)
                            {
                                _tipObj.DPCurveDPUnit.ValidateString(flxDPCurvesData[1, 3].ToString(), false);
                            }
                            grids.UpdateString(flxDPCurvesData, 1, 2, _tipObj.DPCurveDPUnit);
                            grids.UpdateString(flxDPCurvesData, 1, 3, _tipObj.DPCurveDPUnit);
                            break;
                    }

                    // A unit change needs a full refresh, because every stored value is redrawn in
                    // the new unit.
                    UpdateData_DPCurve();
                }
                else if (e.Col == 1)
                {
                    _tipObj.DPCurveDisplayedNotSaved.Value =true; 
                    // The point index is the row minus 2. Editing the blank row below the last
                    // point adds a point first: with 3 points, row 5 gives index 3 and Count 3 <=
                    // 3, so AddDpCurvePoint runs. The check uses the flow array even for the DP
                    // columns.
                    if (_tipObj.DPCurveFlowData == null || _tipObj.DPCurveFlowData.Count() <= e.Row - 2)
                    {
                        _tipObj.AddDpCurvePoint();
                    }
                    // The text is read against the unit shown in row 1 of the same column.
                    _tipObj.DPCurveFlowData[e.Row - 2].ValidateUnitValue(flxDPCurvesData[e.Row, 1].ToString(), flxDPCurvesData[1, 1].ToString(), false);
                    // The whole column is redrawn, not just the edited cell, so that every entry
                    // shows in the unit and significant-figure format that grids.UpdateValue
                    // applies.
                    for(int i=0;i<_tipObj.DPCurveFlowData.Count();i++)//do it in case it is a string eg blank
                    {
                        grids.UpdateValue(flxDPCurvesData, i + 2, 1, _tipObj.DPCurveFlowData[i], flxDPCurvesData[1, 1].ToString(), "sigfig");
                    }
                    UpdateData_DPCurve();
                }
                else if (e.Col == 2)
                {
                    _tipObj.DPCurveDisplayedNotSaved.Value = true; 
                    if (_tipObj.DPCurveFlowData == null || _tipObj.DPCurveFlowData.Count() <= e.Row - 2)
                    {
                        _tipObj.AddDpCurvePoint();
                    }
                    // The row-to-index mapping and the add-on-blank-row rule are the same as for
                    // the flow column.
                    _tipObj.DPCurveTipDPData[e.Row - 2].ValidateUnitValue(flxDPCurvesData[e.Row, 2].ToString(), flxDPCurvesData[1, 2].ToString(), false);
                    for (int i = 0; i < _tipObj.DPCurveTipDPData.Count(); i++)//do it in case it is a string eg blank
                    {
                        grids.UpdateValue(flxDPCurvesData, i + 2, 2, _tipObj.DPCurveTipDPData[i], flxDPCurvesData[1, 2].ToString(), "sigfig");
                    }
                    UpdateData_DPCurve();
                }
                else if (e.Col == 3)
                {
                    _tipObj.DPCurveDisplayedNotSaved.Value = true;
                    if (_tipObj.DPCurveFlowData == null || _tipObj.DPCurveFlowData.Count() <= e.Row - 2)
                    {
                        _tipObj.AddDpCurvePoint();
                    }
                    _tipObj.DPCurveSealDPData[e.Row - 2].ValidateUnitValue(flxDPCurvesData[e.Row, 3].ToString(), flxDPCurvesData[1, 3].ToString(), false);
                    for (int i = 0; i < _tipObj.DPCurveSealDPData.Count(); i++)//do it in case it is a string eg blank
                    {
                        grids.UpdateValue(flxDPCurvesData, i + 2, 3, _tipObj.DPCurveSealDPData[i], flxDPCurvesData[1, 3].ToString(), "sigfig");
                    }
                    UpdateData_DPCurve();
                }

               
            }
            catch (Exception ex)
            {
                // Any failure is wrapped with the handler's name and thrown again, not swallowed.
                throw new fsexFlaresimException("flxDPCurveData_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Export the data table or the chart, depending on the current display
        /// </summary>
        private void btnDPCurveExport_Click(object sender, EventArgs e)
        {
            // The choice depends only on the stored display setting: the exact string "Table"
            // exports the grid, and any other value exports the chart.
            if(_tipObj.DPCurveDisplay.Value=="Table")
            {
                grids.SaveGrid(flxDPCurvesData);
                return;
            }
            grids.SaveChart(ch2dDPCurvePlot);
        }

        /// <summary>
        /// Perform intitial setup of the DP Curves grid
        /// </summary>
        public void InitialiseDPCurvesTab()
        {
            // In the method grid, column 0 is hidden, column 1 holds labels, column 2 holds a unit
            // where one applies and column 3 holds the value, as UpdateData_DPCurve writes them.
            grids.UpdateSize(flxDPCurvesMethod, true);
            CellRange cr = flxDPCurvesMethod.GetCellRange(0, 0, 0, 2);
            cr.Data = "DP Curve Method Details";
            flxDPCurvesMethod.Rows[0].Style = grids.HeaderStyle;
            cr = flxDPCurvesMethod.GetCellRange(1, 2, 1, 3);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxDPCurvesMethod[1, 1] = "Reference Type";
            flxDPCurvesMethod.Cols[0].Visible =false;  // hide the first column
            flxDPCurvesMethod.Rows[0].AllowMerging = true;
            cr = flxDPCurvesMethod.GetCellRange(1, 2, 1, 3);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxDPCurvesMethod[2, 1] = "Curve Used";
            flxDPCurvesMethod.Rows[1].AllowMerging = true;
            cr = flxDPCurvesMethod.GetCellRange(2, 2, 2, 3);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxDPCurvesMethod[3, 1] = "Reference MW";
            flxDPCurvesMethod[4, 1] = "Reference T";
            flxDPCurvesMethod[5, 1] = "Flow Basis";
            flxDPCurvesMethod.Rows[5].AllowMerging = true;
            cr = flxDPCurvesMethod.GetCellRange(5, 2, 5, 3);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxDPCurvesMethod[6, 1] = "Interpolation Basis";
            flxDPCurvesMethod.Rows[6].AllowMerging = true;
            cr = flxDPCurvesMethod.GetCellRange(6, 2, 6, 3);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);

            // The two top rows of the data table use the centred header style, since they hold
            // column titles and units and not data.
            flxDPCurvesData.Rows[0].Style = grids.CentredHeaderStyle;
            flxDPCurvesData.Rows[1].Style = grids.CentredHeaderStyle;

            // The row and column counts are set before the header texts are written, so that the
            // cells being written exist.
            FormatDPCurveInputData();
            grids.UpdateSize(flxDPCurvesData, false);
            flxDPCurvesData[0, 2] = "Tip DP";
            flxDPCurvesData[0, 3] = "Seal DP";
            // The display starts on the table view, which btnDPCurveExport_Click also reads to
            // choose between grid and chart.
            cbDPCurveDisplay.SelectedItem = "Table";
            // The first fill of units, values and button states uses the same path as later
            // refreshes.
            UpdateData_DPCurve();
        }

      

        /// <summary>
        /// Update the values that are on the DP curves form that are dependent on the data
        /// </summary>
        private void UpdateData_DPCurve()
        {
            FormatDPCurveInputData();
            // The column layout is reset on every refresh, with column 0 shrunk to one pixel so
            // that the visible data starts at column 1.
            flxDPCurvesMethod.Cols.Count = 4;
            flxDPCurvesMethod.Cols[0].Width = 1;
            flxDPCurvesMethod.Cols[1].Width = 110;
            flxDPCurvesMethod.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            flxDPCurvesMethod.Cols[2].Width = 50;
            flxDPCurvesMethod.Cols[2].TextAlign = TextAlignEnum.LeftCenter;
            flxDPCurvesMethod.Cols[3].Width = 90;
            flxDPCurvesMethod.Cols[3].TextAlign = TextAlignEnum.LeftCenter;
            grids.UpdateSize(flxDPCurvesMethod, false);
            grids.UpdateSize(flxDPCurvesData, true);
            grids.UpdateString(flxDPCurvesMethod, 1, 3, _tipObj.DPCurveTypeUsedString);
            grids.UpdateString(flxDPCurvesMethod, 2, 3, _tipObj.DPCurveMethodString);
            // The reference MW is written without a unit string, unlike the reference temperature
            // below.
            grids.UpdateValue(flxDPCurvesMethod, 3, 3, _tipObj.DPCurveReferenceMw, "", "sigfig");
            grids.UpdateString(flxDPCurvesMethod, 4, 2, _tipObj.DPCurveRefTUnit);
            // The reference temperature is formatted in the unit that was just written into cell
            // (4, 2), so the unit must be written first.
            grids.UpdateValue(flxDPCurvesMethod, 4, 3, _tipObj.DPCurveReferenceT, flxDPCurvesMethod[4,2].ToString(), "sigfig");
            grids.UpdateString(flxDPCurvesMethod, 5, 3, _tipObj.DPCurveFlowBasis);
            grids.UpdateString(flxDPCurvesMethod, 6, 3, _tipObj.DPCurveInterpolationBasis);
            // The flow basis doubles as the title of the flow column in the data table.
            grids.UpdateString(flxDPCurvesData, 0, 1, _tipObj.DPCurveFlowBasis);
            grids.UpdateString(flxDPCurvesData, 1, 1, _tipObj.DPCurveMassFlowUnit);
            grids.UpdateString(flxDPCurvesData, 1, 2, _tipObj.DPCurveDPUnit);
            grids.UpdateString(flxDPCurvesData, 1, 3, _tipObj.DPCurveDPUnit);
            if (_tipObj.DPCurveFlowData != null)
            {
                // The tip and seal DP arrays are indexed with the flow array's count, so each must
                // have at least as many entries as the flow data.
                for (int i = 0; i < _tipObj.DPCurveFlowData.Count(); i++)
                {
                    grids.UpdateValue(flxDPCurvesData, i + 2, 1, _tipObj.DPCurveFlowData[i], flxDPCurvesData[1, 1].ToString(), "sigfig");
                    grids.UpdateValue(flxDPCurvesData, i + 2, 2, _tipObj.DPCurveTipDPData[i], flxDPCurvesData[1, 2].ToString(), "sigfig");
                    grids.UpdateValue(flxDPCurvesData, i + 2, 3, _tipObj.DPCurveSealDPData[i], flxDPCurvesData[1, 3].ToString(), "sigfig");
                }
                if (flxDPCurvesData.Rows.Count - 2 == 0 || _tipObj.DPCurveFlowData.Count() == flxDPCurvesData.Rows.Count - 2)
                {
                    flxDPCurvesData.Rows.Add(1);
                }
            }
            // Export, save and both clear buttons are only usable when at least one point exists;
            // a null or empty flow array disables all four.
            if (_tipObj.DPCurveFlowData != null && _tipObj.DPCurveFlowData.Count() > 0)
            {
                btnDPCurveExport.Enabled = true;
                btnSaveDPCurve.Enabled = true;
                btnClearDPCurveData.Enabled = true;
                btnClearDPCurveSelected.Enabled = true;
            }
            else
            {
                btnDPCurveExport.Enabled = false;
                btnSaveDPCurve.Enabled = false;
                btnClearDPCurveData.Enabled = false;
                btnClearDPCurveSelected.Enabled = false;
            }
            // The results are refreshed last, after the input grids show the current data.
            UpdateResults_DPCurve();
        }

        /// <summary>
        /// Prepare the data on the DP Curves form for displaying to the user
        /// </summary>
        /// <remarks>Only visible columns and rows with data are left, can then be written to the chart or flex grid. No formatting.</remarks>
        private void FormatDPCurveInputData()
        {
            // The row count comes from the flow array alone, and a null array counts as zero
            // points.
            int numPoints = 0;
            if (_tipObj.DPCurveFlowData!=null) { numPoints = _tipObj.DPCurveFlowData.Count(); }
            // There are two header rows, one row per point and one trailing blank row for entering
            // a new point; for example, 4 points give 7 rows, and row 6 maps to index 4.
            flxDPCurvesData.Rows.Count = 3 + numPoints; 
            flxDPCurvesData.Cols.Count = 4;
            flxDPCurvesData.Cols[0].Width = 1;
            flxDPCurvesData.Cols[0].Visible = false;
            flxDPCurvesData.Cols[1].Width = 95;
            flxDPCurvesData.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            flxDPCurvesData.Cols[2].Width = 60;
            flxDPCurvesData.Cols[2].TextAlign = TextAlignEnum.LeftCenter;
            flxDPCurvesData.Cols[3].Width = 60;
            flxDPCurvesData.Cols[3].TextAlign = TextAlignEnum.LeftCenter;
            // Both DP columns start hidden and are shown only when the curve type text contains
            // "Seal" or "Tip"; a text that contains both shows both columns, and one that contains
            // neither leaves only the flow column.
            flxDPCurvesData.Cols[2].Visible = false;
            flxDPCurvesData.Cols[3].Visible = false;
            if (_tipObj.DPCurveTypeUsedString.Value.Contains("Seal"))
            {
                
                flxDPCurvesData.Cols[3].Visible = true;
                
            }
            if (_tipObj.DPCurveTypeUsedString.Value.Contains("Tip"))
            {
                
                flxDPCurvesData.Cols[2].Visible = true;
                
            }
        }

        #endregion
    }
}
