using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimImage;

namespace Flaresim
{
    /// <summary>
    /// Editor of one seal drum: fluid, composition, vessel, nozzles, results and report tabs. The
    /// grid rows of each tab map to the drum's values through the *At functions below, which must
    /// match the layouts written by the UpdateData_* and UpdateResults_* methods.
    /// </summary>
    public partial class viewSealDrum : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set while the form writes values into its controls, so change handlers that would write
        /// back to the drum skip those writes.
        /// </summary>
        private fswSealDrum _sealObj;
        private bool _inupdate;
        private viewComposition _compView;
        private Control _drumThermoView;
        private viewColorPicker _colorDlg;
        private FormWindowState _windowState;

        /// <summary>
        /// The drum is kept for the life of the form. Grids and tabs are filled on Load, not here.
        /// </summary>
        public viewSealDrum(fswSealDrum TheSealDrum)
        {
            InitializeComponent();

            _sealObj = TheSealDrum;
            // One dialog serves all three colour rows. SelectedColor is set from the row before
            // each ShowDialog.
            _colorDlg = new viewColorPicker();
            _drumThermoView = null;

            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            // With the TopicId navigator, the help keyword is read as a topic id.
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1902");
        }

        private void viewSealDrum_Load(object sender, EventArgs e)
        {
            // The Initialise methods lay out rows and labels that the Update methods write into,
            // so they must run first. InitialiseComposition must also run before any call to
            // UpdateThermoView, which positions its view under _compView.
            InitialiseFluids();
            InitialiseComposition();
            InitialiseVessel();
            InitialiseNozzle();
            InitialiseResults();
            InitialiseReport();

            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        #region Update of the whole form

        /// <summary>
        /// Refreshes the name and only the tab on screen; changing tabs calls this again.
        /// </summary>
        public void UpdateData()
        {
            _inupdate = true;
            tbSealDrumName.Text = _sealObj.Name;
            // The switch goes by the page Name, so renaming a tab page in the designer silently
            // drops that tab from this refresh. A tab must be selected, because the page is looked
            // up by SelectedIndex.
            switch (tcSealDrum.TabPages[tcSealDrum.SelectedIndex].Name)
            {
                case "tcpFluid":
                    UpdateData_Fluid();
                    break;
                case "tcpComp":
                    UpdateData_Composition();
                    break;
                case "tcpVessel":
                    UpdateData_Vessel();
                    break;
                case "tcpNozzle":
                    UpdateData_Nozzle();
                    break;
                case "tcpResults":
                    UpdateData_Results();
                    break;
                case "tcpReport":
                    UpdateData_Report();
                    break;
            }
            _inupdate = false;
        }

        /// <summary>
        /// The fluid tab shows the calculated properties and flows, so it is redrawn in full.
        /// </summary>
        public void UpdateResults()
        {
            switch (tcSealDrum.TabPages[tcSealDrum.SelectedIndex].Name)
            {
                case "tcpFluid":
                    UpdateData_Fluid();
                    break;
                case "tcpVessel":
                    UpdateResults_Vessel();
                    break;
                case "tcpNozzle":
                    UpdateResults_Nozzle();
                    break;
                case "tcpResults":
                    UpdateResults_Results();
                    break;
            }
        }

        /// <summary>
        /// Shows the drum as ignored, complete, or with its own status text when it is not ready.
        /// An ignored drum shows as ignored whatever its readiness.
        /// </summary>
        public void UpdateStatus()
        {
            // The check box is set while _inupdate is on, so its handler does not call Ignore or
            // Activate in return.
            _inupdate = true;
            if (!_sealObj.IsActive)
            {
                tbSealDrumStatus.Text = globals.IgnoredText;
                tbSealDrumStatus.BackColor = globals.IgnoreBackColour;
                chkIgnoreSealDrum.Checked = true;
            }
            else
            {
                chkIgnoreSealDrum.Checked = false;
                if (_sealObj.IsReady())
                {
                    tbSealDrumStatus.BackColor = globals.CompleteBackColour;
                    tbSealDrumStatus.Text = globals.CompleteText;
                }
                else
                {
                    tbSealDrumStatus.BackColor = globals.InCompleteBackColour;
                    tbSealDrumStatus.Text = _sealObj.Status;
                }
            }
            _inupdate = false;
        }

        /// <summary>
        /// Writes each row's value into column 2 in the unit shown in column 1. Rows that map to no
        /// value keep what they show.
        /// </summary>
        private void ShowValues(C1FlexGrid grid, Func<int, dimnumber> valueAt)
        {
            // Row 0 is the header, so the loop starts at row 1.
            for (int r = 1; r < grid.Rows.Count; r++)
            {
                grids.UpdateValue(grid, r, 2, valueAt(r), Convert.ToString(grid[r, 1]), "sigfig");
            }
        }

        #endregion

        #region Fluid Data tab

        private void InitialiseFluids()
        {
            // Row 1 is mass flow and row 2 is volume flow, the rows FlowAt maps.
            grids.UpdateSize(flxFlowData, false);
            flxFlowData.Rows[0].AllowMerging = true;
            flxFlowData.GetCellRange(0, 0, 0, 2).Data = "Gas Flow";
            flxFlowData.Rows[0].Style = grids.HeaderStyle;
            flxFlowData[1, 0] = "Mass Flow";
            flxFlowData[2, 0] = "Actual Volume Flow";

            grids.UpdateSize(flxProperties, false);
            flxProperties.Rows[0].AllowMerging = true;
            flxProperties.GetCellRange(0, 0, 0, 2).Data = "Fluid Properties";
            flxProperties.Rows[0].Style = grids.HeaderStyle;
            // The property source in row 1 spans the unit and value columns.
            flxProperties[1, 0] = "Property Source";
            flxProperties.Rows[1].AllowMerging = true;
        }

        private dimnumber FlowAt(int row)
        {
            switch (row)
            {
                case 1: return _sealObj.GasMassFlow;
                case 2: return _sealObj.GasVolumeFlow;
            }
            return null;
        }

        /// <summary>
        /// User specified: rows 2 to 4 are gas density, gas viscosity and seal liquid density.
        /// Calculated: rows 2 to 4 are temperature, pressure and seal liquid density, row 5 is a
        /// header and rows 6 to 8 are the calculated vapour fraction, gas density and viscosity.
        /// </summary>
        private dimnumber PropertyAt(int row)
        {
            // This literal must match the choice text of PropertyMethod exactly. The same literal
            // decides the layout at 218, the locked cells at 322 and the thermo view at 414, so
            // all four must change together.
            if (_sealObj.PropertyMethod.Value == "User Specified")
            {
                switch (row)
                {
                    case 2: return _sealObj.GasDensity;
                    case 3: return _sealObj.GasViscosity;
                    case 4: return _sealObj.SealLiquidDensity;
                }
            }
            else
            {
                switch (row)
                {
                    case 2: return _sealObj.Temperature;
                    case 3: return _sealObj.Pressure;
                    case 4: return _sealObj.SealLiquidDensity;
                    case 6: return _sealObj.VapourFraction;
                    case 7: return _sealObj.GasDensity;
                    case 8: return _sealObj.GasViscosity;
                }
            }
            return null;
        }

        private void UpdateData_Fluid()
        {
            _inupdate = true;

            flxFlowData[1, 1] = _sealObj.GasMassFlow.InterfaceUnitSymbol;
            flxFlowData[2, 1] = _sealObj.GasVolumeFlow.InterfaceUnitSymbol;
            ShowValues(flxFlowData, FlowAt);

            if (_sealObj.PropertyMethod.Value == "User Specified")
            {
                // There are 5 rows: header, property source and the three user inputs. Rows 5 and
                // up then do not exist, so the row > 5 tests in the handlers only apply to the
                // calculated layout.
                flxProperties.Rows.Count = 5;
                flxProperties[2, 0] = "Gas Density";
                flxProperties[3, 0] = "Gas Viscosity";
                flxProperties[4, 0] = "Seal Liquid Density";
            }
            else
            {
                // There are 9 rows: header, property source, three inputs, the "Calculated
                // Properties" header in row 5 and three calculated rows. These are the row numbers
                // that PropertyAt and the selection and edit handlers test for.
                flxProperties.Rows.Count = 9;
                flxProperties[2, 0] = "Temperature";
                flxProperties[3, 0] = "Pressure";
                flxProperties[4, 0] = "Seal Liquid Density";
                flxProperties.Rows[5].AllowMerging = true;
                flxProperties.GetCellRange(5, 0, 5, 2).Data = "Calculated Properties";
                flxProperties.Rows[5].Style = grids.HeaderStyle;
                flxProperties[6, 0] = "Vapour Fraction";
                flxProperties[7, 0] = "Gas Density";
                flxProperties[8, 0] = "Gas Viscosity";
            }
            // The method text is written over row 1 columns 1 to 2, which are merged.
            grids.UpdateString(flxProperties, 1, 1, 1, 2, _sealObj.PropertyMethod);
            // Only rows that map to a value get a unit. The row 5 header keeps its merged text.
            for (int r = 2; r < flxProperties.Rows.Count; r++)
            {
                dimnumber d = PropertyAt(r);
                if (d != null)
                {
                    flxProperties[r, 1] = d.InterfaceUnitSymbol;
                }
            }
            ShowValues(flxProperties, PropertyAt);

            // The recalculate button on this tab shows whether ResultsOK holds.
            if (_sealObj.ResultsOK())
            {
                btnRecalc2.BackColor = globals.CompleteBackColour;
            }
            else
            {
                btnRecalc2.BackColor = globals.TableHeaderBackColour;
            }

            _inupdate = false;
        }

        private void flxFlowData_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Row 0 is the header and column 0 holds the labels; neither can be selected.
            if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxFlowData_BeforeEdit(object sender, RowColEventArgs e)
        {
            dimnumber d = FlowAt(e.Row);
            if (d == null)
            {
                e.Cancel = true;
                // ComboList belongs to the whole column, not the cell, so every BeforeEdit sets it
                // for the row being edited. Clearing it here stops a unit list left from another
                // row from opening on a cancelled cell.
                flxFlowData.Cols[e.Col].ComboList = "";
            }
            else if (e.Col == 1)
            {
                // Column 1 offers the units of this row's quantity. Column 2 takes free typed
                // text.
                flxFlowData.Cols[1].ComboList = d.Quantity.FlexGridText;
            }
            else
            {
                flxFlowData.Cols[2].ComboList = "";
            }
        }

        private void flxFlowData_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxFlowData;
                dimnumber d = FlowAt(e.Row);
                if (d == null)
                {
                    return;
                }
                if (e.Col == 2)
                {
                    // The typed text is read in the unit shown in column 1 of the same row.
                    d.ValidateUnitValue(Convert.ToString(flxFlowData[e.Row, 2]), Convert.ToString(flxFlowData[e.Row, 1]), false);
                    // A new mass flow recalculates the volume flow and the other way round, so
                    // both rows are redrawn.
                    ShowValues(flxFlowData, FlowAt);
                }
                else if (e.Col == 1)
                {
                    // A unit change keeps the stored value and only shows it again, converted into
                    // the newly chosen unit.
                    grids.UpdateValue(flxFlowData, e.Row, 2, d, Convert.ToString(flxFlowData[e.Row, 1]), "sigfig");
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxFlowData_AfterEdit:", ex);
            }
        }

        private void flxProperties_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
            // Calculated properties: the header row and the calculated values cannot be selected.
            if (_sealObj.PropertyMethod.Value != "User Specified")
            {
                if (e.NewRange.r1 == 5 || (e.NewRange.c1 == 2 && e.NewRange.r1 > 5))
                {
                    e.Cancel = true;
                }
            }
        }

        private void flxProperties_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row == 1)
            {
                // Row 1 is merged over both columns, so both get the property source choices.
                flxProperties.Cols[1].ComboList = _sealObj.PropertyMethod.ChoiceText;
                flxProperties.Cols[2].ComboList = _sealObj.PropertyMethod.ChoiceText;
                return;
            }
            dimnumber d = PropertyAt(e.Row);
            // Rows above 5 exist only in the calculated layout. Their values are locked, but
            // column 1 stays editable so their display unit can still be changed.
            if (d == null || (e.Col == 2 && e.Row > 5))
            {
                e.Cancel = true;
                flxProperties.Cols[e.Col].ComboList = "";
            }
            else if (e.Col == 1)
            {
                flxProperties.Cols[1].ComboList = d.Quantity.FlexGridText;
            }
            else
            {
                flxProperties.Cols[2].ComboList = "";
            }
        }

        private void flxProperties_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxProperties;
                if (e.Row == 1)
                {
                    // The method is applied only when it differs, because UpdateData_Fluid
                    // rebuilds the grid and changes its row count.
                    string method = Convert.ToString(flxProperties[1, e.Col]);
                    if (_sealObj.PropertyMethod.Value != method)
                    {
                        _sealObj.PropertyMethod.ValidateString(method);
                        UpdateData_Fluid();
                    }
                    return;
                }
                dimnumber d = PropertyAt(e.Row);
                if (d == null)
                {
                    return;
                }
                if (e.Col == 2)
                {
                    d.ValidateUnitValue(Convert.ToString(flxProperties[e.Row, 2]), Convert.ToString(flxProperties[e.Row, 1]), false);
                }
                // After a value or a unit edit, the row is redrawn in the unit now in column 1.
                grids.UpdateValue(flxProperties, e.Row, 2, d, Convert.ToString(flxProperties[e.Row, 1]), "sigfig");
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxProperties_AfterEdit:", ex);
            }
        }

        #endregion

        #region Fluid Composition tab

        private void InitialiseComposition()
        {
            // The cast throws if ViewData returns any control other than a viewComposition.
            // UpdateThermoView below reads this view's position, so it must be set first.
            _compView = (viewComposition)_sealObj.Composition.ViewData();
            _compView.Location = new Point(3, 3);
            tcpComp.Controls.Add(_compView);
            _compView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // This builds the thermo view once on load. Later property method changes must call
            // UpdateThermoView again.
            UpdateThermoView();
        }

        /// <summary>
        /// Called when the property method changes and when the form loads. The thermo view is
        /// rebuilt each time, and only calculated properties have one.
        /// </summary>
        public void UpdateThermoView()
        {
            if (_drumThermoView != null)
            {
                tcpComp.Controls.Remove(_drumThermoView);
                _drumThermoView = null;
            }
            // Both conditions must hold for a thermo view; otherwise the tab title shows the
            // composition as not applicable.
            if (_sealObj.PropertyMethod.Value != "User Specified" && _sealObj.ThermoObject != null)
            {
                _drumThermoView = _sealObj.ThermoObject.ViewDrumData();
                // The thermo view is placed 3 pixels below the composition view. For example, a
                // composition view at Y 3 that is 200 high puts it at Y 206. Its anchors leave out
                // the top, so it stays at the bottom edge when the tab is resized.
                _drumThermoView.Location = new Point(3, _compView.Location.Y + _compView.Size.Height + 3);
                tcpComp.Controls.Add(_drumThermoView);
                _drumThermoView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                tcpComp.Text = "Fluid Composition";
            }
            else
            {
                tcpComp.Text = "Composition N/A";
            }
        }

        private void UpdateData_Composition()
        {
            _inupdate = true;
            fswComposition comp = _sealObj.Composition;
            comp.UpdateView(comp, globals.fswUpdateViewEnum.uvData);
            if (_sealObj.ThermoObject != null)
            {
                _sealObj.ThermoObject.UpdateView(globals.fswUpdateViewEnum.uvData);
            }
            _inupdate = false;
        }

        #endregion

        #region Seal Drum Data tab

        private void InitialiseVessel()
        {
            grids.UpdateSize(flxOptions, false);
            flxOptions.Rows[0].AllowMerging = true;
            // The header spans only columns 0 and 1, because option choices sit in column 1 and
            // there is no unit column.
            flxOptions.GetCellRange(0, 0, 0, 1).Data = "Calculation Options";
            flxOptions.Rows[0].Style = grids.HeaderStyle;
            flxOptions[1, 0] = "Calculation Type";
            flxOptions[2, 0] = "Seal Drum Type";
            flxOptions[3, 0] = "Vessel End Type";
            flxOptions[4, 0] = "Settling Velocity Method";

            // The header text of the vessel grid is written by UpdateData_Vessel.
            grids.UpdateSize(flxVesselData, false);
            flxVesselData.Rows[0].AllowMerging = true;
            flxVesselData.Rows[0].Style = grids.HeaderStyle;

            grids.UpdateSize(flxResSumm, false);
            flxResSumm.Rows[0].AllowMerging = true;
            flxResSumm.GetCellRange(0, 0, 0, 2).Data = "Calculated Seal Drum Results";
            flxResSumm.Rows[0].Style = grids.HeaderStyle;
        }

        private stringvalue OptionAt(int row)
        {
            switch (row)
            {
                case 1: return _sealObj.CalculationType;
                case 2: return _sealObj.SealDrumType;
                case 3: return _sealObj.EndType;
                case 4: return _sealObj.SettlingVelocityMethod;
            }
            return null;
        }

        /// <summary>
        /// The rows as UpdateData_Vessel lays them out; rows it leaves blank map to null.
        /// </summary>
        private dimnumber VesselAt(int row)
        {
            // Any calculation type other than "Sizing" is laid out as rating here. ResSummAt
            // instead tests for "Rating" explicitly and maps nothing for any other type.
            bool sizing = _sealObj.CalculationType.Value == "Sizing";
            switch (row)
            {
                // Sizing takes the allowed positive and negative pressure drops in rows 1 and 2.
                // Rating takes the diameter and length there instead.
                case 1: return sizing ? _sealObj.PositiveDeltaPSize : _sealObj.Diameter;
                case 2: return sizing ? _sealObj.NegativeDeltaPSize : _sealObj.Length;
                case 3: return _sealObj.DiplegHeightFromBase;
                // A horizontal drum has an L/D ratio input only when sizing, and row 4 is blank
                // when rating. Any other drum type always shows the vapour disengagement
                // multiplier here.
                case 4:
                    if (_sealObj.SealDrumType.Value == "Horizontal")
                    {
                        return sizing ? _sealObj.LDRatio : null;
                    }
                    return _sealObj.VapourDisengagementMultipler;
                case 5:
                    // When sizing, the droplet diameter only applies if the settling velocity is
                    // used; otherwise row 5 is blank and cannot be selected.
                    if (sizing)
                    {
                        return _sealObj.UseSettlingVelocity ? _sealObj.DropletDiameter : null;
                    }
                    return _sealObj.DiplegHeight;
                case 6: return sizing ? null : _sealObj.SealDepth;
                case 7: return sizing ? null : _sealObj.LiquidHeight;
            }
            return null;
        }

        /// <summary>
        /// The rows as UpdateResults_Vessel lays them out.
        /// </summary>
        private dimnumber ResSummAt(int row)
        {
            if (_sealObj.CalculationType.Value == "Sizing")
            {
                switch (row)
                {
                    case 1: return _sealObj.CalcDiameter;
                    case 2: return _sealObj.CalcLengthTanTan;
                    case 3: return _sealObj.CalcSealDepth;
                    case 4: return _sealObj.CalcDiplegHeight;
                }
            }
            else if (_sealObj.CalculationType.Value == "Rating")
            {
                switch (row)
                {
                    case 1: return _sealObj.CalcPositiveDeltaP;
                    case 2: return _sealObj.CalcNegativeDeltaP;
                    case 3: return _sealObj.CalcDropDiameter;
                }
            }
            return null;
        }

        private void flxOptions_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxOptions_BeforeEdit(object sender, RowColEventArgs e)
        {
            stringvalue option = OptionAt(e.Row);
            if (e.Col == 1 && option != null)
            {
                flxOptions.Cols[1].ComboList = option.ChoiceText;
            }
            else
            {
                e.Cancel = true;
                flxOptions.Cols[e.Col].ComboList = "";
            }
        }

        private void flxOptions_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxOptions;
                stringvalue option = OptionAt(e.Row);
                if (e.Col == 1 && option != null)
                {
                    option.ValidateString(Convert.ToString(flxOptions[e.Row, 1]));
                    // An option changes which vessel inputs apply and what each row means.
                    UpdateData_Vessel();
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxOptions_AfterEdit:", ex);
            }
        }

        private void flxVesselData_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Header, labels and the rows left blank for this calculation type cannot be selected.
            if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0 || VesselAt(e.NewRange.r1) == null)
            {
                e.Cancel = true;
            }
        }

        private void flxVesselData_BeforeEdit(object sender, RowColEventArgs e)
        {
            dimnumber d = VesselAt(e.Row);
            // Rows without a unit (the ratios) have nothing to pick in column 1.
            if (d == null || (e.Col == 1 && Convert.ToString(flxVesselData[e.Row, 1]) == ""))
            {
                e.Cancel = true;
                flxVesselData.Cols[e.Col].ComboList = "";
            }
            else if (e.Col == 1)
            {
                flxVesselData.Cols[1].ComboList = d.Quantity.FlexGridText;
            }
            else
            {
                flxVesselData.Cols[2].ComboList = "";
            }
        }

        private void flxVesselData_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxVesselData;
                dimnumber d = VesselAt(e.Row);
                if (d == null)
                {
                    return;
                }
                // A unit change only shows this row's value again in the new unit; the value is
                // kept.
                if (e.Col == 1)
                {
                    grids.UpdateValue(flxVesselData, e.Row, 2, d, Convert.ToString(flxVesselData[e.Row, 1]), "sigfig");
                }
                else if (e.Col == 2)
                {
                    d.ValidateUnitValue(Convert.ToString(flxVesselData[e.Row, 2]), Convert.ToString(flxVesselData[e.Row, 1]), false);
                    // Seal depth and liquid height replace each other, so every row is redrawn.
                    ShowValues(flxVesselData, VesselAt);
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxVesselData_AfterEdit:", ex);
            }
        }

        private void flxResSumm_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Results can only have their display unit changed.
            if (e.NewRange.r1 == 0 || e.NewRange.c1 != 1)
            {
                e.Cancel = true;
            }
        }

        private void flxResSumm_BeforeEdit(object sender, RowColEventArgs e)
        {
            dimnumber d = ResSummAt(e.Row);
            if (e.Col == 1 && d != null)
            {
                flxResSumm.Cols[1].ComboList = d.Quantity.FlexGridText;
            }
            else
            {
                e.Cancel = true;
                flxResSumm.Cols[e.Col].ComboList = "";
            }
        }

        private void flxResSumm_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxResSumm;
                if (e.Col == 1)
                {
                    // BeforeEdit cancels rows with no result, so a unit edit only arrives here for
                    // a row that ResSummAt maps.
                    grids.UpdateValue(flxResSumm, e.Row, 2, ResSummAt(e.Row), Convert.ToString(flxResSumm[e.Row, 1]), "sigfig");
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxResSumm_AfterEdit:", ex);
            }
        }

        private void btnRecalc_Click(object sender, EventArgs e)
        {
            fswFlaresim.LastFocus = (Control)sender;
            _sealObj.CalculateLocal();
        }

        #endregion

        #region Results tab

        /// <summary>
        /// The rows as InitialiseResults labels them and flxResults_AfterEdit converts them; row 8
        /// (capacity ok) is a string and is written by UpdateResults_Results.
        /// </summary>
        private dimnumber ResultAt(int row)
        {
            switch (row)
            {
                case 1: return _sealObj.CalcLengthTanTan;
                case 2: return _sealObj.CalcDiameter;
                case 3: return _sealObj.CalcLDRatio;
                case 4: return _sealObj.InNozzleIntDiameter;
                case 5: return _sealObj.OutNozzleIntDiameter;
                case 6: return _sealObj.CalcDiplegHeight;
                case 9: return _sealObj.CalcSealDepth;
                case 10: return _sealObj.CalcPositiveDeltaP;
                case 11: return _sealObj.CalcNegativeDeltaP;
                case 12: return _sealObj.CalcLiquidHeight;
                case 13: return _sealObj.CalcLiquidVolume;
                case 14: return _sealObj.CalcDiplegLiquidHeight;
                case 15: return _sealObj.MinXSectionArea;
                case 16: return _sealObj.CalcXSectionArea;
                case 17: return _sealObj.MinGasDisengagementHeight;
                case 18: return _sealObj.CalcGasDisengagementHeight;
                case 19: return _sealObj.InNozzleCalcVelocity;
                case 20: return _sealObj.OutNozzleCalcVelocity;
                case 22: return _sealObj.CalcDropDiameter;
                case 23: return _sealObj.GasMinFlowPath;
                case 24: return _sealObj.GasActFlowPath;
                case 25: return _sealObj.GasSuperficialVelocity;
                case 26: return _sealObj.DropletSettlingHeight;
                case 27: return _sealObj.DropletSettlingVelocity;
                case 28: return _sealObj.DropletSettlingTime;
            }
            return null;
        }

        /// <summary>
        /// Resets the unit column to the interface units; UpdateResults_Results keeps whatever
        /// unit column 1 then holds.
        /// </summary>
        private void UpdateData_Results()
        {
            _inupdate = true;
            // Every UpdateData on this tab rewrites the units, including tab changes, renames and
            // resize ends. Units the user picked in the results grid therefore go back to the
            // interface units.
            for (int r = 1; r < flxResults.Rows.Count; r++)
            {
                dimnumber d = ResultAt(r);
                if (d != null)
                {
                    flxResults[r, 1] = d.InterfaceUnitSymbol;
                }
            }
            _inupdate = false;
        }

        private void UpdateResults_Results()
        {
            _inupdate = true;
            ShowValues(flxResults, ResultAt);
            // ResultAt maps nothing to row 8, so ShowValues leaves it alone and the capacity text
            // is written here instead.
            grids.UpdateString(flxResults, 8, 2, _sealObj.SufficientCapacity);
            _inupdate = false;
        }

        #endregion

        #region Vessel Report tab

        private void InitialiseReport()
        {
            grids.UpdateSize(flxSettings, false);
            // This header row is not merged; each column has its own title.
            flxSettings.Rows[0].Style = grids.HeaderStyle;
            flxSettings[0, 0] = "Line";
            flxSettings[0, 1] = "Colour";
            flxSettings[0, 2] = "Thickness";
            flxSettings[1, 0] = "Vessel";
            flxSettings[2, 0] = "Dimensions";
            flxSettings[3, 0] = "Liquid Level";
            // Colours change only through the double-click colour dialog.
            flxSettings.Cols[1].AllowEditing = false;

            grids.UpdateSize(flxPlotText, false);
            flxPlotText.Rows[0].Style = grids.HeaderStyle;
            flxPlotText[0, 0] = "Text";
            flxPlotText[0, 1] = "Display";
            flxPlotText[0, 2] = "Font";
            flxPlotText[1, 0] = "Title";
            flxPlotText[2, 0] = "Dimensions";
            flxPlotText[3, 0] = "Labels";
            // Fonts change only through the double-click font dialog.
            flxPlotText.Cols[2].AllowEditing = false;
        }

        private void UpdateData_Report()
        {
            _inupdate = true;
            drumLayoutOpt opt = _sealObj.LayoutOpt;

            tbLayoutFile.Text = _sealObj.LayoutFile.Value;
            tbDesc.Text = _sealObj.Description;
            chkUseLayoutFile.Checked = _sealObj.UseLayoutFile.Value;

            SetColourCell(1, opt.VesselColour);
            SetColourCell(2, opt.DimensionColour);
            SetColourCell(3, opt.NormLLColour);
            // The array order follows grid rows 1 to 3 (vessel, dimensions, liquid level), so row
            // r reads thicks[r - 1].
            float[] thicks = { opt.VesselThick, opt.DimensionThick, opt.NormLLThick };
            for (int r = 1; r <= 3; r++)
            {
                flxSettings[r, 2] = generics.ExtendedFormatDbl(thicks[r - 1], "sigfig");
                // Every thickness is shown as a specified input.
                grids.SetStatusColour(flxSettings, r, 2, globals.StatusEnum.dnsSpecified);
            }

            // Dimensions are always drawn, so their display tick stays on.
            flxPlotText[1, 1] = opt.TitleDisplay;
            flxPlotText[2, 1] = true;
            flxPlotText[3, 1] = opt.LabelDisplay;
            SetFontCell(1, opt.TitleTextFont, opt.TitleTextFontSize, opt.TitleTextFontStyle);
            SetFontCell(2, opt.DimensionFont, opt.DimensionFontSize, opt.DimensionFontStyle);
            SetFontCell(3, opt.LabelFont, opt.LabelFontSize, opt.LabelFontStyle);

            _inupdate = false;
        }

        private void SetColourCell(int row, Color colour)
        {
            // StyleNew gives each colour cell a style of its own, so the three rows keep different
            // back colours. The cell text is cleared so only the colour shows.
            flxSettings.GetCellRange(row, 1).StyleNew.BackColor = colour;
            flxSettings[row, 1] = "";
        }

        private void SetFontCell(int row, string font, int size, string style)
        {
            flxPlotText.GetCellRange(row, 2).StyleNew.Font = new Font(font, (float)size, generics.GetFontStyle(style));
            flxPlotText[row, 2] = "Sample Text";
        }

        /// <summary>
        /// An open seal report is redrawn with the changed settings.
        /// </summary>
        private void RefreshReport()
        {
            // Marking the case changed comes before the view update, so the edit counts as unsaved
            // even if no report is open.
            _sealObj.GetCase().IsDirty = true;
            _sealObj.UpdateView(_sealObj, globals.fswUpdateViewEnum.uvResults);
        }

        private void flxSettings_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxSettings_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxSettings;
                if (e.Col == 2)
                {
                    // Rows other than 1 to 3 do not exist in this grid.
                    float thick = (float)generics.ExtendedExtractDbl(Convert.ToString(flxSettings[e.Row, 2]));
                    switch (e.Row)
                    {
                        case 1:
                            _sealObj.LayoutOpt.VesselThick = thick;
                            break;
                        case 2:
                            _sealObj.LayoutOpt.DimensionThick = thick;
                            break;
                        case 3:
                            _sealObj.LayoutOpt.NormLLThick = thick;
                            break;
                    }
                    RefreshReport();
                }
                // The grid is redrawn after any edit, so thicknesses come back formatted to
                // significant figures.
                UpdateData_Report();
            }
            catch (Exception ex)
            {
                // Redrawing from the stored options puts back the last valid thickness before the
                // error is passed on. For example, text that cannot be read as a number is
                // replaced by the old value.
                UpdateData_Report();
                throw new fsexFlaresimException("flxSettings_AfterEdit:", ex);
            }
        }

        private void flxSettings_DoubleClick(object sender, EventArgs e)
        {
            // Only the colour cells of rows 1 to 3 open the dialog.
            if (flxSettings.ColSel != 1 || flxSettings.RowSel < 1 || flxSettings.RowSel > 3)
            {
                return;
            }
            drumLayoutOpt opt = _sealObj.LayoutOpt;
            switch (flxSettings.RowSel)
            {
                case 1:
                    _colorDlg.SelectedColor = opt.VesselColour;
                    break;
                case 2:
                    _colorDlg.SelectedColor = opt.DimensionColour;
                    break;
                case 3:
                    _colorDlg.SelectedColor = opt.NormLLColour;
                    break;
            }
            if (_colorDlg.ShowDialog() == DialogResult.OK)
            {
                switch (flxSettings.RowSel)
                {
                    case 1:
                        opt.VesselColour = _colorDlg.SelectedColor;
                        break;
                    case 2:
                        opt.DimensionColour = _colorDlg.SelectedColor;
                        break;
                    case 3:
                        opt.NormLLColour = _colorDlg.SelectedColor;
                        break;
                }
                // Ends any edit the double-click opened before the grid is rewritten.
                flxSettings.FinishEditing(true);
                RefreshReport();
                UpdateData_Report();
            }
        }

        private void flxPlotText_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxPlotText_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxPlotText;
                if (e.Col == 1)
                {
                    // Row 2 has no case because dimensions are always drawn. The redraw below
                    // ticks its box again if the user clears it.
                    bool display = Convert.ToBoolean(flxPlotText[e.Row, 1]);
                    switch (e.Row)
                    {
                        case 1:
                            _sealObj.LayoutOpt.TitleDisplay = display;
                            break;
                        case 3:
                            _sealObj.LayoutOpt.LabelDisplay = display;
                            break;
                    }
                    RefreshReport();
                }
                UpdateData_Report();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxPlotText_AfterEdit:", ex);
            }
        }

        private void flxPlotText_DoubleClick(object sender, EventArgs e)
        {
            if (flxPlotText.ColSel != 2 || flxPlotText.RowSel < 1 || flxPlotText.RowSel > 3)
            {
                return;
            }
            drumLayoutOpt opt = _sealObj.LayoutOpt;
            FontDialog fontDlg = new FontDialog();
            // The dialog opens on the current font, so cancelling changes nothing.
            fontDlg.Font = flxPlotText.GetCellRange(flxPlotText.RowSel, 2).Style.Font;
            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                string name = fontDlg.Font.Name;
                // The size is cut to whole points, so a 10.5 pt choice is stored and redrawn as 10
                // pt.
                int size = (int)fontDlg.Font.SizeInPoints;
                string style = generics.GetFontStyleString(fontDlg.Font.Style);
                switch (flxPlotText.RowSel)
                {
                    case 1:
                        opt.TitleTextFont = name;
                        opt.TitleTextFontSize = size;
                        opt.TitleTextFontStyle = style;
                        break;
                    case 2:
                        opt.DimensionFont = name;
                        opt.DimensionFontSize = size;
                        opt.DimensionFontStyle = style;
                        break;
                    case 3:
                        opt.LabelFont = name;
                        opt.LabelFontSize = size;
                        opt.LabelFontStyle = style;
                        break;
                }
                flxPlotText.FinishEditing(true);
                RefreshReport();
                UpdateData_Report();
            }
        }

        private void chkUseLayoutFile_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateData_Report sets this box while _inupdate is on, so only a user click writes
            // the option back.
            if (!_inupdate)
            {
                _sealObj.UseLayoutFile.SpecifiedValue = chkUseLayoutFile.Checked;
                RefreshReport();
                UpdateData_Report();
            }
        }

        private void btnBrowseLayout_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select Seal Drum Report Layout";
            openFileDialog.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Filter = "Seal Drum Report Layout Files(*.sly)|*.sly";
            // The dialog starts on the current layout file and accepts only files that exist.
            openFileDialog.FileName = _sealObj.LayoutFile.Value;
            openFileDialog.CheckFileExists = true;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                _sealObj.LayoutFile.ValidateString(openFileDialog.FileName, false);
                RefreshReport();
                UpdateData_Report();
            }
        }

        private void tbDesc_Leave(object sender, EventArgs e)
        {
            // The description is applied only when it differs, so leaving the box unchanged does
            // not mark the case changed or redraw the report.
            if (!_inupdate && tbDesc.Text != _sealObj.Description)
            {
                _sealObj.Description = tbDesc.Text;
                RefreshReport();
            }
        }

        private void btnViewSealReport_Click(object sender, EventArgs e)
        {
            _sealObj.ShowSealReport();
        }

        #endregion

        #region Form events

        /// <summary>
        /// Only the visible tab is kept current, so the new tab is filled with data first, then
        /// results.
        /// </summary>
        private void tcSealDrum_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateData();
            UpdateResults();
        }

        private void tbSealDrumName_Leave(object sender, EventArgs e)
        {
            // The name is applied only when it differs, and UpdateData then shows the name as
            // SetName stored it.
            if (!_inupdate && tbSealDrumName.Text != _sealObj.Name)
            {
                _sealObj.SetName(tbSealDrumName.Text);
                UpdateData();
            }
        }

        /// <summary>
        /// Checking the box ignores an active drum; unchecking it activates an ignored one.
        /// </summary>
        private void chkIgnoreSealDrum_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkIgnoreSealDrum;
                if (chkIgnoreSealDrum.Checked && _sealObj.IsActive)
                {
                    _sealObj.Ignore();
                }
                else if (!_sealObj.IsActive)
                {
                    _sealObj.Activate();
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // LastFocus is cleared before the delete, so it does not point at a control of this
            // drum's form.
            fswFlaresim.LastFocus = null;
            _sealObj.Delete();
        }

        private void viewSealDrum_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form, so the drum shows the same window again later.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// The drum does not refresh a minimised window, so the form is refreshed when it is
        /// maximised or restored (which raise no ResizeEnd).
        /// </summary>
        private void viewSealDrum_Resize(object sender, EventArgs e)
        {
            // Only a change of window state gets here. A plain size or move drag is refreshed by
            // ResizeEnd instead. _windowState starts at Normal, its default value.
            if (WindowState != _windowState)
            {
                _windowState = WindowState;
                if (_windowState != FormWindowState.Minimized)
                {
                    UpdateData();
                    UpdateResults();
                    UpdateStatus();
                }
            }
        }

        private void viewSealDrum_ResizeEnd(object sender, EventArgs e)
        {
            // This refreshes data and results but not the status, which only Load, window state
            // changes and the drum itself refresh.
            UpdateData();
            UpdateResults();
        }

        #endregion
    }
}
