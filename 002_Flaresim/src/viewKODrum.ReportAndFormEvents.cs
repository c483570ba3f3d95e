using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimImage;

namespace Flaresim
{
    public partial class viewKODrum : Form
    {
        // Updates are skipped while the form is minimised, so a change of window state refreshes it.
        private FormWindowState _windowState = FormWindowState.Normal;

        #region Results tab

        /// <summary>
        /// Units and values of the results grid. Each row shows the same drum property, in the same
        /// unit family, as flxResults_BeforeEdit and flxResults_AfterEdit.
        /// </summary>
        private void UpdateResults_Results()
        {
            // Controls written below are filled under _inupdate, so handlers that test it do not
            // treat these writes as user input.
            _inupdate = true;
            unitmanagermain um = fswFlaresim.UnitMgr;

            flxResults[1, 1] = um.Length.InterfaceUnit.Symbol;
            flxResults[2, 1] = um.Length.InterfaceUnit.Symbol;
            flxResults[3, 1] = "";
            flxResults[4, 1] = um.Volume.InterfaceUnit.Symbol;
            flxResults[5, 1] = um.SmallLength.InterfaceUnit.Symbol;
            flxResults[6, 1] = um.SmallLength.InterfaceUnit.Symbol;
            flxResults[8, 1] = "";
            flxResults[9, 1] = um.Time.InterfaceUnit.Symbol;
            flxResults[10, 1] = um.Time.InterfaceUnit.Symbol;
            flxResults[11, 1] = um.Percent.InterfaceUnit.Symbol;
            flxResults[12, 1] = um.Volume.InterfaceUnit.Symbol;
            flxResults[13, 1] = um.Volume.InterfaceUnit.Symbol;
            flxResults[14, 1] = um.Volume.InterfaceUnit.Symbol;
            flxResults[15, 1] = um.Volume.InterfaceUnit.Symbol;
            flxResults[16, 1] = um.Area.InterfaceUnit.Symbol;
            flxResults[17, 1] = um.Area.InterfaceUnit.Symbol;
            flxResults[18, 1] = um.Area.InterfaceUnit.Symbol;
            flxResults[19, 1] = um.Velocity.InterfaceUnit.Symbol;
            flxResults[20, 1] = um.Velocity.InterfaceUnit.Symbol;
            flxResults[22, 1] = um.SmallLength.InterfaceUnit.Symbol;
            flxResults[23, 1] = um.Length.InterfaceUnit.Symbol;
            flxResults[24, 1] = um.Length.InterfaceUnit.Symbol;
            flxResults[25, 1] = um.Velocity.InterfaceUnit.Symbol;
            flxResults[26, 1] = um.Length.InterfaceUnit.Symbol;
            flxResults[27, 1] = um.Velocity.InterfaceUnit.Symbol;
            flxResults[28, 1] = um.Time.InterfaceUnit.Symbol;
            flxResults[29, 1] = um.Velocity.InterfaceUnit.Symbol;

            // The unit symbols written above are read back from column 1 here, so each row's unit
            // must be set before its value. A unit change on the unit manager changes both columns
            // together.
            grids.UpdateValue(flxResults, 1, 2, _drumObj.CalcLengthTanTan, flxResults[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 2, 2, _drumObj.CalcDiameter, flxResults[2, 1].ToString(), "sigfig");
            // The length to diameter ratio has no unit, so an empty unit string is passed and
            // column 1 is blank for this row.
            grids.UpdateValue(flxResults, 3, 2, _drumObj.CalcLDRatio, "", "sigfig");
            grids.UpdateValue(flxResults, 4, 2, _drumObj.VesselVolume, flxResults[4, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 5, 2, _drumObj.InNozzleIntDiameter, flxResults[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 6, 2, _drumObj.OutNozzleIntDiameter, flxResults[6, 1].ToString(), "sigfig");
            // This row holds text rather than a number, so it goes through UpdateString and has no
            // unit.
            grids.UpdateString(flxResults, 8, 2, _drumObj.SufficientCapacity);
            grids.UpdateValue(flxResults, 9, 2, _drumObj.CalcHoldUpTime, flxResults[9, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 10, 2, _drumObj.AdditionalHoldupTime, flxResults[10, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 11, 2, _drumObj.CalcLiquidLevel, flxResults[11, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 12, 2, _drumObj.TotalLiquidVolume, flxResults[12, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 13, 2, _drumObj.HoldupLiquidVolume, flxResults[13, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 14, 2, _drumObj.SlopLiquidVolume, flxResults[14, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 15, 2, _drumObj.PumpOutLiquidVolume, flxResults[15, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 16, 2, _drumObj.TotalXSectionArea, flxResults[16, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 17, 2, _drumObj.LiqXSectionArea, flxResults[17, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 18, 2, _drumObj.GasXSectionArea, flxResults[18, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 19, 2, _drumObj.InNozzleCalcVelocity, flxResults[19, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 20, 2, _drumObj.OutNozzleCalcVelocity, flxResults[20, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 22, 2, _drumObj.CalcDropDiameter, flxResults[22, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 23, 2, _drumObj.GasActFlowPath, flxResults[23, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 24, 2, _drumObj.GasMinFlowPath, flxResults[24, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 25, 2, _drumObj.GasSuperficialVelocity, flxResults[25, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 26, 2, _drumObj.DropletSettlingHeight, flxResults[26, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 27, 2, _drumObj.DropletSettlingVelocity, flxResults[27, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 28, 2, _drumObj.DropletSettlingTime, flxResults[28, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 29, 2, _drumObj.ReentrainVelocity, flxResults[29, 1].ToString(), "sigfig");

            _inupdate = false;
        }

        #endregion

        #region Report tab

        /// <summary>
        /// flxSettings: rows 1-5 are the vessel, dimension lines and the min, normal and max liquid
        /// levels; columns are display, colour and thickness. flxPlotText: rows 1-3 are the title,
        /// dimension and label text; columns are display and a font sample. Vessel and dimensions
        /// are always drawn, so their display cells stay ticked.
        /// </summary>
        private void InitialiseReport()
        {
            grids.UpdateSize(flxSettings, false);
            // Header row spans the label column and the three setting columns.
            CellRange cr = flxSettings.GetCellRange(0, 0, 0, 3);
            cr.Style = grids.HeaderStyle;
            flxSettings[0, 1] = "Display";
            flxSettings[0, 2] = "Colour";
            flxSettings[0, 3] = "Thickness";
            flxSettings[1, 0] = "Vessel";
            flxSettings[2, 0] = "Dimensions";
            flxSettings[3, 0] = "Min. Liquid Level";
            flxSettings[4, 0] = "Normal Liquid Level";
            flxSettings[5, 0] = "Max. Liquid Level";
            // Colours and fonts change only through the double-click dialogs.
            flxSettings.Cols[2].AllowEditing = false;

            grids.UpdateSize(flxPlotText, false);
            // Header row spans the label column and the two text setting columns.
            cr = flxPlotText.GetCellRange(0, 0, 0, 2);
            cr.Style = grids.HeaderStyle;
            flxPlotText[0, 1] = "Display";
            flxPlotText[0, 2] = "Font";
            flxPlotText[1, 0] = "Title";
            flxPlotText[2, 0] = "Dimensions";
            flxPlotText[3, 0] = "Labels";
            flxPlotText.Cols[2].AllowEditing = false;
        }

        private void UpdateData_Report()
        {
            // Checked and cell writes below raise change events. _inupdate stops the handlers from
            // writing back to the drum.
            _inupdate = true;
            drumLayoutOpt lo = _drumObj.LayoutOpt;

            tbLayoutFile.Text = _drumObj.LayoutFile.Value;
            tbDesc.Text = _drumObj.Description;
            chkUseLayoutFile.Checked = _drumObj.UseLayoutFile.Value;

            flxSettings[1, 1] = true;
            flxSettings[2, 1] = true;
            flxSettings[3, 1] = lo.MinLLDisplay;
            flxSettings[4, 1] = lo.NormLLDisplay;
            flxSettings[5, 1] = lo.MaxLLDisplay;

            // The colour shows as the cell background; the text is blanked so no editor text shows.
            Color[] colours = { lo.VesselColour, lo.DimensionColour, lo.MinLLColour, lo.NormLLColour, lo.MaxLLColour };
            float[] thicks = { lo.VesselThick, lo.DimensionThick, lo.MinLLThick, lo.NormLLThick, lo.MaxLLThick };
            // Index i maps to grid row i + 1. The order of both arrays must match the row labels
            // set in InitialiseReport: vessel, dimensions, min, normal and max level.
            for (int i = 0; i < 5; i++)
            {
                flxSettings.GetCellRange(i + 1, 2).StyleNew.BackColor = colours[i];
                flxSettings[i + 1, 2] = "";
                flxSettings[i + 1, 3] = generics.ExtendedFormatDbl(thicks[i], "sigfig");
                // Thickness cells always carry the specified status colour, since they have no
                // calculated value.
                grids.SetStatusColour(flxSettings, i + 1, 3, globals.StatusEnum.dnsSpecified);
            }

            flxPlotText[1, 1] = lo.TitleDisplay;
            flxPlotText[2, 1] = true;
            flxPlotText[3, 1] = lo.LabelDisplay;
            // Stored sizes are whole points and are cast to float for Font. The cell shows the
            // font itself on sample text.
            flxPlotText.GetCellRange(1, 2).StyleNew.Font = new Font(lo.TitleTextFont, (float)lo.TitleTextFontSize, generics.GetFontStyle(lo.TitleTextFontStyle));
            flxPlotText[1, 2] = "Sample Text";
            flxPlotText.GetCellRange(2, 2).StyleNew.Font = new Font(lo.DimensionFont, (float)lo.DimensionFontSize, generics.GetFontStyle(lo.DimensionFontStyle));
            flxPlotText[2, 2] = "Sample Text";
            flxPlotText.GetCellRange(3, 2).StyleNew.Font = new Font(lo.LabelFont, (float)lo.LabelFontSize, generics.GetFontStyle(lo.LabelFontStyle));
            flxPlotText[3, 2] = "Sample Text";

            _inupdate = false;
        }

        /// <summary>
        /// Report settings do not clear results, so an open drum report is redrawn through the
        /// drum's results update.
        /// </summary>
        private void RefreshReport()
        {
            // Marks the case changed before the view update, since no result is cleared by these
            // settings.
            _drumObj.GetCase().IsDirty = true;
            _drumObj.UpdateView(_drumObj, globals.fswUpdateViewEnum.uvResults);
        }

        private void flxSettings_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Header row and label column cannot be selected, so edits and double-clicks reach
            // only data cells.
            if (e.NewRange.r1 == 0) { e.Cancel = true; }
            if (e.NewRange.c1 == 0) { e.Cancel = true; }
        }

        private void flxSettings_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxSettings;
                drumLayoutOpt lo = _drumObj.LayoutOpt;

                // Rows 1 and 2 have no case, so untick them and nothing is stored. The reload
                // below then ticks them again.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 3:
                            lo.MinLLDisplay = (bool)flxSettings[3, 1];
                            break;
                        case 4:
                            lo.NormLLDisplay = (bool)flxSettings[4, 1];
                            break;
                        case 5:
                            lo.MaxLLDisplay = (bool)flxSettings[5, 1];
                            break;
                    }
                }
                else if (e.Col == 3)
                {
                    // The edited text is parsed for any row, so a parse failure on any row reaches
                    // the catch below. Rows outside 1-5 are parsed but stored nowhere.
                    float thick = (float)generics.ExtendedExtractDbl(flxSettings[e.Row, 3].ToString());
                    switch (e.Row)
                    {
                        case 1:
                            lo.VesselThick = thick;
                            break;
                        case 2:
                            lo.DimensionThick = thick;
                            break;
                        case 3:
                            lo.MinLLThick = thick;
                            break;
                        case 4:
                            lo.NormLLThick = thick;
                            break;
                        case 5:
                            lo.MaxLLThick = thick;
                            break;
                    }
                }

                // Rows 1-2 keep their tick.
                UpdateData_Report();
                // The reload comes first so the grid shows stored values before the report is
                // redrawn.
                RefreshReport();
            }
            catch (Exception ex)
            {
                // Wraps the failure with the handler name as a prefix, so the source of the error
                // survives in the message.
                throw new fsexFlaresimException("flxSettings_AfterEdit:", ex);
            }
        }

        private void flxSettings_DoubleClick(object sender, EventArgs e)
        {
            if (flxSettings.ColSel == 2 && flxSettings.RowSel > 0)
            {
                drumLayoutOpt lo = _drumObj.LayoutOpt;
                int row = flxSettings.RowSel;
                switch (row)
                {
                    // The dialog opens on the current colour. Rows beyond 5 return before it is
                    // shown.
                    case 1: _colorDlg.SelectedColor = lo.VesselColour; break;
                    case 2: _colorDlg.SelectedColor = lo.DimensionColour; break;
                    case 3: _colorDlg.SelectedColor = lo.MinLLColour; break;
                    case 4: _colorDlg.SelectedColor = lo.NormLLColour; break;
                    case 5: _colorDlg.SelectedColor = lo.MaxLLColour; break;
                    default: return;
                }
                if (_colorDlg.ShowDialog() == DialogResult.OK)
                {
                    // This mapping must match the one used to preload the dialog, or a colour is
                    // saved to a different line than the one shown.
                    switch (row)
                    {
                        case 1: lo.VesselColour = _colorDlg.SelectedColor; break;
                        case 2: lo.DimensionColour = _colorDlg.SelectedColor; break;
                        case 3: lo.MinLLColour = _colorDlg.SelectedColor; break;
                        case 4: lo.NormLLColour = _colorDlg.SelectedColor; break;
                        case 5: lo.MaxLLColour = _colorDlg.SelectedColor; break;
                    }
                    // Ends any open cell editor before UpdateData_Report rewrites the grid and the
                    // report is redrawn.
                    flxSettings.FinishEditing(true);
                    UpdateData_Report();
                    RefreshReport();
                }
            }
        }

        private void flxPlotText_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Header row and label column cannot be selected, so a font or display cell is always
            // the target.
            if (e.NewRange.r1 == 0) { e.Cancel = true; }
            if (e.NewRange.c1 == 0) { e.Cancel = true; }
        }

        private void flxPlotText_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxPlotText;
                drumLayoutOpt lo = _drumObj.LayoutOpt;

                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            lo.TitleDisplay = (bool)flxPlotText[1, 1];
                            break;
                        case 3:
                            lo.LabelDisplay = (bool)flxPlotText[3, 1];
                            break;
                    }
                }

                // Row 2 keeps its tick.
                UpdateData_Report();
                RefreshReport();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxPlotText_AfterEdit:", ex);
            }
        }

        private void flxPlotText_DoubleClick(object sender, EventArgs e)
        {
            // Only the font column of rows 1-3 opens the dialog. Headers and the display ticks do
            // not.
            if (flxPlotText.ColSel == 2 && flxPlotText.RowSel > 0 && flxPlotText.RowSel < 4)
            {
                drumLayoutOpt lo = _drumObj.LayoutOpt;
                int row = flxPlotText.RowSel;
                FontDialog fontDlg = new FontDialog();
                switch (row)
                {
                    case 1:
                        // The dialog opens on the stored font, so cancelling it leaves the layout
                        // options unchanged.
                        fontDlg.Font = new Font(lo.TitleTextFont, (float)lo.TitleTextFontSize, generics.GetFontStyle(lo.TitleTextFontStyle));
                        break;
                    case 2:
                        fontDlg.Font = new Font(lo.DimensionFont, (float)lo.DimensionFontSize, generics.GetFontStyle(lo.DimensionFontStyle));
                        break;
                    case 3:
                        fontDlg.Font = new Font(lo.LabelFont, (float)lo.LabelFontSize, generics.GetFontStyle(lo.LabelFontStyle));
                        break;
                }
                if (fontDlg.ShowDialog() == DialogResult.OK)
                {
                    // Sizes are kept in whole points.
                    switch (row)
                    {
                        case 1:
                            lo.TitleTextFont = fontDlg.Font.Name;
                            // The size is truncated, not rounded, so a 10.5 point choice is stored
                            // as 10 and the sample cell then shows 10 point.
                            lo.TitleTextFontSize = (int)fontDlg.Font.SizeInPoints;
                            lo.TitleTextFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                        case 2:
                            lo.DimensionFont = fontDlg.Font.Name;
                            lo.DimensionFontSize = (int)fontDlg.Font.SizeInPoints;
                            lo.DimensionFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                        case 3:
                            lo.LabelFont = fontDlg.Font.Name;
                            lo.LabelFontSize = (int)fontDlg.Font.SizeInPoints;
                            lo.LabelFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                    }
                    flxPlotText.FinishEditing(true);
                    UpdateData_Report();
                    RefreshReport();
                }
            }
        }

        private void chkUseLayoutFile_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateData_Report sets Checked under _inupdate. Without this test, every reload
            // would write the value back and redraw the report.
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkUseLayoutFile;
                // The user choice is written as the specified value. UpdateData_Report reads Value
                // back when it fills the box.
                _drumObj.UseLayoutFile.SpecifiedValue = chkUseLayoutFile.Checked;
                RefreshReport();
            }
        }

        /// <summary>
        /// A name without a folder is looked for in the application folder (LayoutFileFull).
        /// Changing the layout file clears the drum's results.
        /// </summary>
        private void tbLayoutFile_Leave(object sender, EventArgs e)
        {
            // Leaving the box without a change does nothing, so focus moves alone do not clear the
            // drum's results.
            if (!_inupdate && tbLayoutFile.Text != _drumObj.LayoutFile.Value)
            {
                fswFlaresim.LastFocus = tbLayoutFile;
                _drumObj.LayoutFile.ValidateString(tbLayoutFile.Text, false);
                // The box is refilled from the drum, so it shows the value the drum holds after
                // validation.
                UpdateData_Report();
            }
        }

        private void btnBrowseLayout_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select KO Drum Report Layout";
            // Starts in the same application folder that LayoutFileFull uses for a name without a
            // folder.
            dlg.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            dlg.RestoreDirectory = true;
            dlg.Filter = "KO Drum Report Layout Files(*.dly)|*.dly";
            // The dialog opens with the current layout file selected.
            dlg.FileName = _drumObj.LayoutFile.Value;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The file dialog returns a full path, so a browsed file is stored with its
                // folder.
                _drumObj.LayoutFile.ValidateString(dlg.FileName, false);
                UpdateData_Report();
            }
        }

        /// <summary>
        /// A rejected description puts the stored one back.
        /// </summary>
        private void tbDesc_Leave(object sender, EventArgs e)
        {
            if (!_inupdate && tbDesc.Text != _drumObj.Description)
            {
                // The description is checked before anything on the drum or focus changes, so a
                // rejected entry changes nothing.
                if (!generics.ValidateUserInput(tbDesc.Text, "<>'\"&%;={}()@!|\\/?#:", 10000))
                {
                    tbDesc.Text = _drumObj.Description;
                    return;
                }
                fswFlaresim.LastFocus = tbDesc;
                _drumObj.Description = tbDesc.Text;
                RefreshReport();
            }
        }

        private void btnViewDrumReport_Click(object sender, EventArgs e)
        {
            _drumObj.ShowDrumReport();
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Refreshes the name and only the tab on screen; changing tabs calls this again.
        /// </summary>
        public void UpdateData()
        {
            _inupdate = true;
            tbKODrumName.Text = _drumObj.Name;
            // The tab is chosen by page Name. A renamed page falls through every case and is no
            // longer refreshed. The results tab has no case here and is filled by UpdateResults.
            switch (tcKODrum.TabPages[tcKODrum.SelectedIndex].Name)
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
                case "tcpReport":
                    UpdateData_Report();
                    break;
            }
            _inupdate = false;
        }

        /// <summary>
        /// The fluid tab shows the calculated properties, so it is redrawn in full.
        /// </summary>
        public void UpdateResults()
        {
            // Composition and report tabs have no case here, since they hold no calculated values.
            switch (tcKODrum.TabPages[tcKODrum.SelectedIndex].Name)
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

        public void UpdateStatus()
        {
            _inupdate = true;

            // The box is set under _inupdate so its handler does not call Ignore or Activate back.
            if (!_drumObj.IsActive)
            {
                tbKODrumStatus.Text = globals.IgnoredText;
                tbKODrumStatus.BackColor = globals.IgnoreBackColour;
                chkIgnoreKODrum.Checked = true;
            }
            else
            {
                chkIgnoreKODrum.Checked = false;
                // An active drum shows the complete text only when IsReady holds. Otherwise its
                // own status text explains what is missing.
                if (_drumObj.IsReady())
                {
                    tbKODrumStatus.BackColor = globals.CompleteBackColour;
                    tbKODrumStatus.Text = globals.CompleteText;
                }
                else
                {
                    tbKODrumStatus.BackColor = globals.InCompleteBackColour;
                    tbKODrumStatus.Text = _drumObj.Status;
                }
            }

            _inupdate = false;
        }

        #endregion

        #region Form and control events

        private void tcKODrum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab change refreshes both inputs and results of the newly shown tab.
            UpdateData();
            UpdateResults();
        }

        private void btnRecalc_Click(object sender, EventArgs e)
        {
            fswFlaresim.LastFocus = (Control)sender;
            _drumObj.CalculateLocal();
        }

        private void tbKODrumName_Leave(object sender, EventArgs e)
        {
            if (!_inupdate && tbKODrumName.Text != _drumObj.Name)
            {
                // The form is refilled, so the box shows the name the drum kept after SetName.
                _drumObj.SetName(tbKODrumName.Text);
                UpdateData();
            }
        }

        private void chkIgnoreKODrum_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkIgnoreKODrum;
                // Ticked on an active drum ignores it, and unticked on an ignored drum activates
                // it. The other two cases change nothing, so re-asserting the current state is
                // harmless.
                if (chkIgnoreKODrum.Checked && _drumObj.IsActive)
                {
                    _drumObj.Ignore();
                }
                else if (!_drumObj.IsActive)
                {
                    _drumObj.Activate();
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            fswFlaresim.LastFocus = null;
            _drumObj.Delete();
        }

        /// <summary>
        /// A user close only hides the form, so the drum shows the same window again.
        /// </summary>
        private void viewKODrum_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide. Closes for other reasons still
            // dispose the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void viewKODrum_ResizeEnd(object sender, EventArgs e)
        {
            UpdateData();
            UpdateResults();
        }

        /// <summary>
        /// Maximise and restore raise no ResizeEnd. The drum skips updates while the form is
        /// minimised, so a restored form is refreshed in full.
        /// </summary>
        private void viewKODrum_Resize(object sender, EventArgs e)
        {
            // Only a change of window state counts here. Plain resizes within one state are left
            // to ResizeEnd.
            if (WindowState != _windowState)
            {
                _windowState = WindowState;
                if (_windowState != FormWindowState.Minimized)
                {
                    UpdateData();
                    UpdateResults();
                    // Status is refreshed too, since it may have changed while the form was
                    // minimised.
                    UpdateStatus();
                }
            }
        }

        #endregion
    }
}
