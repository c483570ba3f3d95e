/*
 * Shows one shield object in a two-tab form and edits it in place: a details grid for screen and
 * noise settings, and a section list with a vertex grid for each section's 3-D polygon. Both grids
 * follow one pattern: BeforeSelChange blocks header and label cells, BeforeEdit sets the cell's
 * drop-down list (or cancels the edit) from the current screen method, and AfterEdit validates the
 * typed text into the shield and redraws. The Update* methods copy the shield into the controls
 * while _inupdate is set, so the Leave and CheckedChanged handlers do not write those changes
 * back. Closing by the user hides the form, so the same instance is shown again later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

namespace Flaresim
{
    public partial class viewShield : Form
    {
        /// <summary>
        /// The shield being edited. Every handler reads and writes it directly, so grid edits take
        /// effect at once with no separate apply step.
        /// </summary>
        private fswShield _shldObj;
        /// <summary>
        /// True while an Update* method is filling controls. tbShieldName_Leave,
        /// tbSectionName_Leave and chkIgnoreShield_CheckedChanged check it so that filling a
        /// control does not count as a user edit.
        /// </summary>
        private bool _inupdate = false;

        /// <summary>
        /// Builds the designer controls first, because the help provider set up next only exists
        /// after InitializeComponent.
        /// </summary>
        public viewShield(fswShield TheShield)
        {
            InitializeComponent();

            _shldObj = TheShield;

            // The help namespace comes from the application-wide help file. The keyword on the
            // form is set again here, and UpdateData later swaps it for the tab-specific keyword.
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;

            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "2300");
        }

        /// <summary>
        /// Fills the fixed text of both grids once, then loads the shield. The details grid uses
        /// row 0 as the radiation header, row 1 for Screen Type, rows 2 to 7 for fields that depend
        /// on the method, row 8 as the noise header and row 9 for noise transmissivity. Column 0
        /// holds labels, column 1 the unit (or a merged choice) and column 2 the value.
        /// </summary>
        private void viewShield_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxDetails, false);

            // Row merging is turned on per row, so the header text set on the range spans columns
            // 0 to 2.
            flxDetails.Rows[0].AllowMerging = true;
            CellRange rngRow0 = flxDetails.GetCellRange(0, 0, 0, 2);
            rngRow0.Data = "Details - Radiation";

            flxDetails.Rows[0].Style = grids.HeaderStyle;

            // Merging row 1 lets the screen-method choice fill both column 1 and column 2. That is
            // why the edit handlers treat row 1 the same way in either column.
            flxDetails.Rows[1].AllowMerging = true;

            flxDetails[1, 0] = "Screen Type";
            CellRange rng1 = flxDetails.GetCellRange(1, 1, 1, 2);
            rng1.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);

            flxDetails.Rows[8].AllowMerging = true;
            rngRow0 = flxDetails.GetCellRange(8, 0, 8, 2);
            rngRow0.Data = "Details - Noise";
            flxDetails.Rows[8].Style = grids.HeaderStyle;
            flxDetails[9, 0] = "Transmissivity";

            // Vertex grid layout: row 0 is the merged header, row 1 holds the column names, row 2
            // holds one editable length unit per column, and rows 3 and up hold one vertex each.
            grids.UpdateSize(flxVertices, 8, true);

            flxVertices.Rows[0].AllowMerging = true;
            rngRow0 = flxVertices.GetCellRange(0, 0, 0, 2);
            rngRow0.Data = "Vertex List";

            flxVertices.Rows[0].Style = grids.HeaderStyle;

            flxVertices[1, 0] = "Northing";
            flxVertices[1, 1] = "Easting";
            flxVertices[1, 2] = "Elevation";
            flxVertices.Rows[1].Style = grids.HeaderStyle;

            // Row 2 gets the header style but stays selectable (flxVertices_BeforeSelChange blocks
            // only rows 0 and 1), so the user can change each column's unit there.
            flxVertices.Rows[2].Style = grids.HeaderStyle;

            // Data first, then the calculated row 7, then the status bar. UpdateResults overwrites
            // row 7, which UpdateData_Details may also have filled.
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        /// <summary>
        /// Keeps the cursor off the two header rows (0 and 8) and the label column 0. A range that
        /// starts on any of these is rejected, whatever its other end.
        /// </summary>
        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 8)
            {
                e.Cancel = true;
            }

            if (e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs before an editor opens. It chooses what the editor offers: a choice list for method
        /// rows, a unit list for unit cells in column 1, an empty ComboList for free text, or a
        /// cancel for rows the current method does not use. Because choice rows are merged, it
        /// often sets the list on both columns.
        /// </summary>
        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Column 1 is the unit column, or the merged choice cell on rows 1 and 2 when those
            // rows show a choice.
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        {
                            flxDetails.Cols[1].ComboList = _shldObj.ScreenMethod.ChoiceText;
                            flxDetails.Cols[2].ComboList = _shldObj.ScreenMethod.ChoiceText;
                        }
                        break;

                    case 2:
                        {
                            // Row 2 means something different for each screen method: the
                            // layer-thickness method choice, the droplet diameter unit, the
                            // mesh-type choice, or, for any other method (such as User or Solid),
                            // the unit of the specified transmissivity.
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                            {
                                flxDetails.Cols[1].ComboList = _shldObj.WaterTransmissivityMethod.ChoiceText;
                                flxDetails.Cols[2].ComboList = _shldObj.WaterTransmissivityMethod.ChoiceText;
                            }
                            else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                            }
                            else if (_shldObj.ScreenMethod.Value == "Locker Mesh Heat Shield")
                            {
                                flxDetails.Cols[1].ComboList = _shldObj.LockerMeshType.ChoiceText;
                                flxDetails.Cols[2].ComboList = _shldObj.LockerMeshType.ChoiceText;
                            }
                            else
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
                            }
                        }
                        break;

                    case 3:
                        {
                            // Row 3 holds the layer thickness (Long Water Screen with the User
                            // method), the water flow (Long Water Screen with the Long method) or
                            // the droplet concentration (DOM). Other methods leave the row blank,
                            // so the edit is cancelled.
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                            {
                                if (_shldObj.WaterTransmissivityMethod.Value == "User")
                                {
                                    flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                                }
                                else if (_shldObj.WaterTransmissivityMethod.Value == "Long")
                                {
                                    flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText;
                                }
                            }
                            else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.MassConc.FlexGridText;
                            }
                            else
                            {
                                flxDetails.Cols[1].ComboList = "";
                                e.Cancel = true;
                            }
                        }
                        break;

                    // Row 4 holds the nozzle diameter in Long/Long mode or the screen thickness in
                    // DOM mode. Both use the small-length unit list.
                    case 4:
                        {
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                            }
                            else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                            }
                            else
                            {
                                flxDetails.Cols[1].ComboList = "";
                                e.Cancel = true;
                            }
                        }
                        break;

                    // Rows 5 to 7 (nozzle count, droplet velocity, calculated thickness) exist
                    // only in Long Water Screen mode with the Long method.
                    case 5:
                        {
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.UnitLess.FlexGridText;
                            }
                            else
                            {
                                flxDetails.Cols[1].ComboList = "";
                                e.Cancel = true;
                            }
                        }
                        break;

                    case 6:
                        {
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                            }
                            else
                            {
                                flxDetails.Cols[1].ComboList = "";
                                e.Cancel = true;
                            }
                        }
                        break;

                    case 7:
                        {
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long")
                            {
                                flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                            }
                            else
                            {
                                flxDetails.Cols[1].ComboList = "";
                                e.Cancel = true;
                            }
                        }
                        break;

                    // Row 9, the noise transmissivity unit, can be edited under every screen
                    // method.
                    case 9:
                        {
                            flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
                        }
                        break;

                    default:
                        {
                            e.Cancel = true;
                            flxDetails.Cols[1].ComboList = "";
                        }
                        break;
                };
            }
            else if (e.Col == 2)
            {
                switch (e.Row)
                {
                    case 1:
                        {
                            flxDetails.Cols[1].ComboList = _shldObj.ScreenMethod.ChoiceText;
                            flxDetails.Cols[2].ComboList = _shldObj.ScreenMethod.ChoiceText;
                        }
                        break;

                    case 2:
                        {
                            if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                            {
                                flxDetails.Cols[1].ComboList = _shldObj.WaterTransmissivityMethod.ChoiceText;
                                flxDetails.Cols[2].ComboList = _shldObj.WaterTransmissivityMethod.ChoiceText;
                            }
                            else if (_shldObj.ScreenMethod.Value == "Locker Mesh Heat Shield")
                            {
                                flxDetails.Cols[1].ComboList = _shldObj.LockerMeshType.ChoiceText;
                                flxDetails.Cols[2].ComboList = _shldObj.LockerMeshType.ChoiceText;
                            }
                            else
                            {
                                // User, Solid and DOM values on row 2 are typed numbers, so no
                                // drop-down list is shown.
                                flxDetails.Cols[2].ComboList = "";
                            }
                        }
                        break;

                    case 3:
                        {
                            flxDetails.Cols[2].ComboList = "";

                            // A substring test: both "Long Water Screen" and "DOM Water Screen"
                            // pass and may edit row 3. Every other method is blocked.
                            if (_shldObj.ScreenMethod.Value.IndexOf("Water Screen") < 0)
                            {
                                e.Cancel = true;
                            }
                        }
                        break;

                    case 4:
                        {
                            flxDetails.Cols[2].ComboList = "";

                            if ((_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long") || _shldObj.ScreenMethod.Value == "DOM Water Screen")
                            {
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                        break;

                    case 5:
                    case 6:
                        {
                            flxDetails.Cols[2].ComboList = "";

                            if (_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long")
                            {
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                        break;

                    // Row 7 is a calculated result and row 8 is the noise header, so their values
                    // can never be typed in.
                    case 7:
                    case 8:
                        {
                            flxDetails.Cols[2].ComboList = "";
                            e.Cancel = true;
                        }
                        break;

                    case 9:
                        {
                            flxDetails.Cols[2].ComboList = "";
                        }
                        break;

                    default:
                        {
                            e.Cancel = true;
                            flxDetails.Cols[2].ComboList = "";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies a finished edit to the shield. A column 2 edit validates the typed text into the
        /// matching property, using the unit in column 1, and then redraws the cell from that
        /// property. A column 1 edit is a unit or choice change: value rows are only redrawn in the
        /// new unit, while choice rows validate the new choice and rebuild the whole details grid.
        /// Any exception is rethrown wrapped, with the handler name in front.
        /// </summary>
        private void flxDetails_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Records this grid as the last focused control before any change is made.
                fswFlaresim.LastFocus = flxDetails;

                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            {
                                // Rebuilds the details grid only when the choice really changed,
                                // because a new method changes the labels and units of rows 2 to
                                // 7.
                                if (flxDetails[1, 2].ToString() != _shldObj.ScreenMethod.Value)
                                {
                                    _shldObj.ScreenMethod.ValidateString(flxDetails[1, 2].ToString(), false);
                                    UpdateData_Details();
                                }
                            }
                            break;

                        case 2:
                            {
                                // This row 2 branch must follow the same method tests as
                                // UpdateData_Details, which decided what row 2 shows. If the two
                                // disagree, the text is validated into the wrong property.
                                if (_shldObj.ScreenMethod.Value == "User" || _shldObj.ScreenMethod.Value == "Solid")
                                {
                                    _shldObj.RadiationTransmissivity.ValidateUnitValue(flxDetails[2, 2].ToString(), flxDetails[2, 1].ToString(), false);
                                    grids.UpdateValue(flxDetails, 2, 2, _shldObj.RadiationTransmissivity, flxDetails[2, 1].ToString());
                                }
                                else if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                                {
                                    if (flxDetails[2, 2].ToString() != _shldObj.WaterTransmissivityMethod.Value)
                                    {
                                        _shldObj.WaterTransmissivityMethod.ValidateString(flxDetails[2, 2].ToString(), false);
                                        UpdateData_Details();
                                    }
                                }
                                else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                                {
                                    _shldObj.DropletDiameter.ValidateUnitValue(flxDetails[2, 2].ToString(), flxDetails[2, 1].ToString(), false);
                                    grids.UpdateValue(flxDetails, 2, 2, _shldObj.DropletDiameter, flxDetails[2, 1].ToString());
                                }
                                else if (_shldObj.ScreenMethod.Value == "Locker Mesh Heat Shield")
                                {
                                    _shldObj.LockerMeshType.ValidateString(flxDetails[2, 2].ToString(), false);
                                    UpdateData_Details();
                                }
                            }
                            break;

                        case 3:
                            {
                                if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                                {
                                    if (_shldObj.WaterTransmissivityMethod.Value == "User")
                                    {
                                        _shldObj.LayerThickness.ValidateUnitValue(flxDetails[3, 2].ToString(), flxDetails[3, 1].ToString(), false);
                                        grids.UpdateValue(flxDetails, 3, 2, _shldObj.LayerThickness, flxDetails[3, 1].ToString());
                                    }
                                    else if (_shldObj.WaterTransmissivityMethod.Value == "Long")
                                    {
                                        _shldObj.WaterFlow.ValidateUnitValue(flxDetails[3, 2].ToString(), flxDetails[3, 1].ToString(), false);
                                        grids.UpdateValue(flxDetails, 3, 2, _shldObj.WaterFlow, flxDetails[3, 1].ToString());
                                    }
                                }
                                else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                                {
                                    _shldObj.Concentration.ValidateUnitValue(flxDetails[3, 2].ToString(), flxDetails[3, 1].ToString(), false);
                                    grids.UpdateValue(flxDetails, 3, 2, _shldObj.Concentration, flxDetails[3, 1].ToString());
                                }
                            }
                            break;

                        case 4:
                            {
                                if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                                {
                                    _shldObj.NozzleDiameter.ValidateUnitValue(flxDetails[4, 2].ToString(), flxDetails[4, 1].ToString(), false);
                                    grids.UpdateValue(flxDetails, 4, 2, _shldObj.NozzleDiameter, flxDetails[4, 1].ToString());
                                }
                                else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                                {
                                    _shldObj.LayerThickness.ValidateUnitValue(flxDetails[4, 2].ToString(), flxDetails[4, 1].ToString(), false);
                                    grids.UpdateValue(flxDetails, 4, 2, _shldObj.LayerThickness, flxDetails[4, 1].ToString());
                                }
                            }
                            break;

                        // No method check is needed for rows 5 and 6: BeforeEdit cancels them
                        // unless the shield is in Long Water Screen mode with the Long method.
                        case 5:
                            {
                                _shldObj.NozzleCount.ValidateInt(flxDetails[5, 2].ToString(), false);
                                grids.UpdateInt(flxDetails, 5, 2, _shldObj.NozzleCount);
                            }
                            break;

                        case 6:
                            {
                                _shldObj.DropletVelocity.ValidateUnitValue(flxDetails[6, 2].ToString(), flxDetails[6, 1].ToString(), false);
                                grids.UpdateValue(flxDetails, 6, 2, _shldObj.DropletVelocity, flxDetails[6, 1].ToString());
                            }
                            break;

                        case 9:
                            {
                                _shldObj.NoiseTransmissivity.ValidateUnitValue(flxDetails[9, 2].ToString(), flxDetails[9, 1].ToString(), false);
                                grids.UpdateValue(flxDetails, 9, 2, _shldObj.NoiseTransmissivity, flxDetails[9, 1].ToString());
                            }

                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        // Row 1 is merged, so the method choice may come back through column 1. It
                        // is handled exactly like the column 2 case.
                        case 1:
                            {
                                if (flxDetails[1, 1].ToString() != _shldObj.ScreenMethod.Value)
                                {
                                    _shldObj.ScreenMethod.ValidateString(flxDetails[1, 1].ToString(), false);
                                    UpdateData_Details();
                                }
                            }
                            break;

                        case 2:
                            {
                                // Only the display is redrawn here: the stored transmissivity
                                // stays as it is, and grids.UpdateValue gets the unit text the
                                // user just picked in column 1.
                                if (_shldObj.ScreenMethod.Value == "User" || _shldObj.ScreenMethod.Value == "Solid")
                                {
                                    grids.UpdateValue(flxDetails, 2, 2, _shldObj.RadiationTransmissivity, flxDetails[2, 1].ToString());
                                }
                                else if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                                {
                                    if (flxDetails[2, 1].ToString() != _shldObj.WaterTransmissivityMethod.Value)
                                    {
                                        _shldObj.WaterTransmissivityMethod.ValidateString(flxDetails[2, 1].ToString(), false);
                                        UpdateData_Details();
                                    }
                                }
                                else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                                {
                                    grids.UpdateValue(flxDetails, 2, 2, _shldObj.DropletDiameter, flxDetails[2, 1].ToString());
                                }
                                else if (_shldObj.ScreenMethod.Value == "Locker Mesh Heat Shield")
                                {
                                    _shldObj.LockerMeshType.ValidateString(flxDetails[2, 1].ToString(), false);
                                    UpdateData_Details();
                                }
                            }
                            break;

                        case 3:
                            {
                                if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                                {
                                    if (_shldObj.WaterTransmissivityMethod.Value == "User")
                                    {
                                        grids.UpdateValue(flxDetails, 3, 2, _shldObj.LayerThickness, flxDetails[3, 1].ToString());
                                    }
                                    else if (_shldObj.WaterTransmissivityMethod.Value == "Long")
                                    {
                                        grids.UpdateValue(flxDetails, 3, 2, _shldObj.WaterFlow, flxDetails[3, 1].ToString());
                                    }
                                }
                                else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                                {
                                    grids.UpdateValue(flxDetails, 3, 2, _shldObj.Concentration, flxDetails[3, 1].ToString());
                                }
                            }
                            break;

                        case 4:
                            {
                                if (_shldObj.ScreenMethod.Value == "Long Water Screen")
                                {
                                    grids.UpdateValue(flxDetails, 4, 2, _shldObj.NozzleDiameter, flxDetails[4, 1].ToString());
                                }
                                else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
                                {
                                    grids.UpdateValue(flxDetails, 4, 2, _shldObj.LayerThickness, flxDetails[4, 1].ToString());
                                }
                            }
                            break;

                        case 5:
                            {
                                grids.UpdateInt(flxDetails, 5, 2, _shldObj.NozzleCount);
                            }
                            break;

                        case 6:
                            {
                                grids.UpdateValue(flxDetails, 6, 2, _shldObj.DropletVelocity, flxDetails[6, 1].ToString());
                            }
                            break;

                        // Only column 1 of row 7 can be edited, so only its display unit changes.
                        // The calculated thickness itself is never set from this form.
                        case 7:
                            {
                                grids.UpdateValue(flxDetails, 7, 2, _shldObj.LayerThicknessCalc, flxDetails[7, 1].ToString());
                            }
                            break;

                        case 9:
                            {
                                grids.UpdateValue(flxDetails, 9, 2, _shldObj.NoiseTransmissivity, flxDetails[9, 1].ToString());
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ErrorHandling.fsexFlaresimException("flxDetails_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Rows 0 and 1 are fixed headers. Row 2, the unit row, and the vertex rows can be
        /// selected.
        /// </summary>
        private void flxVertices_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 1)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Row 2 offers the length unit list for the edited column. A vertex cell gets an empty
        /// list, so its value is typed.
        /// </summary>
        private void flxVertices_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row == 2)
            {
                flxVertices.Cols[e.Col].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
            }
            else
            {
                flxVertices.Cols[e.Col].ComboList = "";
            }
        }

        /// <summary>
        /// A unit change on row 2 redraws every vertex in that column's new unit. A change on a
        /// vertex row validates the text into X, Y or Z, using the unit in row 2 of the same
        /// column, and then redraws the section. Nothing happens when no section is selected in the
        /// list.
        /// </summary>
        private void flxVertices_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxVertices;

                if (e.Row == 2)
                {
                    fsw3DPolygon Sect = (fsw3DPolygon)lbSectionList.SelectedItem;
                    if (Sect != null)
                    {
                        UpdateSectionVertices(Sect);
                    }
                }
                else
                {
                    fsw3DPolygon Sect = (fsw3DPolygon)lbSectionList.SelectedItem;
                    if (Sect != null)
                    {
                        // Vertex rows start at row 3, so the index is the row minus 3. For
                        // example, an edit on row 5 goes to vertex index 2, and an edit on row 2
                        // gives -1 and is skipped.
                        int VertexNo = e.Row - 3;
                        if (VertexNo >= 0)
                        {
                            fswXYZ aVertex = Sect.GetVertex(VertexNo);
                            if (aVertex != null)
                            {
                                switch (e.Col)
                                {
                                    // Columns 0, 1 and 2 are labelled Northing, Easting and
                                    // Elevation, and they are stored in X, Y and Z in that order.
                                    case 0:
                                        {
                                            aVertex.X.ValidateUnitValue(flxVertices[e.Row, e.Col].ToString(), flxVertices[2, e.Col].ToString(), false);
                                        }
                                        break;
                                    case 1:
                                        {
                                            aVertex.Y.ValidateUnitValue(flxVertices[e.Row, e.Col].ToString(), flxVertices[2, e.Col].ToString(), false);
                                        }
                                        break;
                                    case 2:
                                        {
                                            aVertex.Z.ValidateUnitValue(flxVertices[e.Row, e.Col].ToString(), flxVertices[2, e.Col].ToString(), false);
                                        }
                                        break;
                                }
                            }
                            // The section is redrawn even when GetVertex returned null, so the
                            // grid shows the stored values again and the status line is
                            // recomputed.
                            UpdateSectionVertices(Sect);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new ErrorHandling.fsexFlaresimException("flxVertices_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Refreshes the shield name and only the tab that is visible, and points F1 help at that
        /// tab. tcShield_SelectedIndexChanged calls it again, so the other tab is loaded when it is
        /// opened.
        /// </summary>
        public void UpdateData()
        {
            _inupdate = true;
            tbShieldName.Text = _shldObj.Name;
            switch (tcShield.SelectedIndex)
            {
                case 0:
                    {
                        this.hlpFile.SetHelpKeyword(this, "2301");
                        UpdateData_Details();
                    }
                    break;

                case 1:
                    {
                        this.hlpFile.SetHelpKeyword(this, "2302");
                        // Passing null selects the first section, if there is one.
                        UpdateData_Sections(null);
                    }
                    break;
            }

            _inupdate = false;
        }

        /// <summary>
        /// Rebuilds rows 1 to 7 and row 9 from the current screen method and its sub-method. Every
        /// method lays out rows 2 to 7 in its own way, so rows 3 to 7 are blanked first. Without
        /// that, labels and values from the previous method would stay behind.
        /// </summary>
        public void UpdateData_Details()
        {
            _inupdate = true;

            unitmanagermain anUnitMgr = fswFlaresim.UnitMgr;

            CellRange rng = flxDetails.GetCellRange(3, 0, 7, 2);
            rng.Data = "";

            // The locker-mesh description box is hidden here and shown again only in the Locker
            // Mesh branch below.
            lblLocker.Visible = false;
            tbLockerDescription.Visible = false;

            grids.UpdateString(flxDetails, 1, 1, 1, 2, _shldObj.ScreenMethod);

            if (_shldObj.ScreenMethod.Value == "User" || _shldObj.ScreenMethod.Value == "Solid")
            {
                // Row 2 is unmerged when it holds a unit and a value in separate cells, and merged
                // when it holds a single choice across columns 1 and 2.
                flxDetails.Rows[2].AllowMerging = false;
                flxDetails[2, 0] = "Specified Transmissivity";
                flxDetails[2, 1] = anUnitMgr.Fraction.InterfaceUnit.Symbol;
                CellRange rng2 = flxDetails.GetCellRange(2, 1, 2, 2);
                rng2.Style = grids.ValueStyle(globals.StatusEnum.dnsCalculated);
                grids.UpdateValue(flxDetails, 2, 2, _shldObj.RadiationTransmissivity, flxDetails[2, 1].ToString());
            }
            else if (_shldObj.ScreenMethod.Value == "Long Water Screen")
            {
                flxDetails.Rows[2].AllowMerging = true;
                flxDetails[2, 0] = "Layer Thickness Method";
                grids.UpdateString(flxDetails, 2, 1, 2, 2, _shldObj.WaterTransmissivityMethod);

                // If the layer-thickness method is neither User nor Long, rows 3 to 7 stay blank
                // after the clear above.
                if (_shldObj.WaterTransmissivityMethod.Value == "User")
                {
                    flxDetails[3, 0] = "Layer Thickness";
                    flxDetails[3, 1] = anUnitMgr.SmallLength.InterfaceUnit.Symbol;
                    grids.UpdateValue(flxDetails, 3, 2, _shldObj.LayerThickness, flxDetails[3, 1].ToString());
                }
                else if (_shldObj.WaterTransmissivityMethod.Value == "Long")
                {
                    flxDetails[3, 0] = "Water Flow";
                    flxDetails[4, 0] = "Nozzle Diameter";
                    flxDetails[5, 0] = "Number of Nozzles";
                    flxDetails[6, 0] = "Droplet Velocity";
                    flxDetails[7, 0] = "Calc. Layer Thickness";

                    flxDetails[3, 1] = anUnitMgr.VolumeFlow.InterfaceUnit.Symbol;
                    flxDetails[4, 1] = anUnitMgr.SmallLength.InterfaceUnit.Symbol;
                    flxDetails[5, 1] = anUnitMgr.UnitLess.InterfaceUnit.Symbol;
                    flxDetails[6, 1] = anUnitMgr.Velocity.InterfaceUnit.Symbol;
                    flxDetails[7, 1] = anUnitMgr.SmallLength.InterfaceUnit.Symbol;

                    grids.UpdateValue(flxDetails, 3, 2, _shldObj.WaterFlow, flxDetails[3, 1].ToString());
                    grids.UpdateValue(flxDetails, 4, 2, _shldObj.NozzleDiameter, flxDetails[4, 1].ToString());
                    grids.UpdateInt(flxDetails, 5, 2, _shldObj.NozzleCount);
                    grids.UpdateValue(flxDetails, 6, 2, _shldObj.DropletVelocity, flxDetails[6, 1].ToString());
                    grids.UpdateValue(flxDetails, 7, 2, _shldObj.LayerThicknessCalc, flxDetails[7, 1].ToString());
                }
            }
            else if (_shldObj.ScreenMethod.Value == "DOM Water Screen")
            {
                flxDetails.Rows[2].AllowMerging = false;
                flxDetails[2, 0] = "Droplet Diameter";
                flxDetails[2, 1] = anUnitMgr.SmallLength.InterfaceUnit.Symbol;
                grids.UpdateValue(flxDetails, 2, 2, _shldObj.DropletDiameter, flxDetails[2, 1].ToString());

                flxDetails[3, 0] = "Droplet Concentration";
                flxDetails[4, 0] = "Screen Thickness";

                flxDetails[3, 1] = anUnitMgr.MassConc.InterfaceUnit.Symbol;
                flxDetails[4, 1] = anUnitMgr.SmallLength.InterfaceUnit.Symbol;

                grids.UpdateValue(flxDetails, 3, 2, _shldObj.Concentration, flxDetails[3, 1].ToString());
                grids.UpdateValue(flxDetails, 4, 2, _shldObj.LayerThickness, flxDetails[4, 1].ToString());
            }
            else if (_shldObj.ScreenMethod.Value == "Locker Mesh Heat Shield")
            {
                flxDetails.Rows[2].AllowMerging = true;
                flxDetails[2, 0] = "Mesh Type";
                grids.UpdateString(flxDetails, 2, 1, 2, 2, _shldObj.LockerMeshType);
                lblLocker.Visible = true;
                tbLockerDescription.Text = _shldObj.LockerDescription;
                tbLockerDescription.Visible = true;
            }

            // The noise row is filled under every screen method. Its unit is always shown as the
            // fraction unit when the grid is rebuilt, which drops any unit the user picked for it
            // earlier.
            flxDetails[9, 1] = anUnitMgr.Fraction.InterfaceUnit.Symbol;
            grids.UpdateValue(flxDetails, 9, 2, _shldObj.NoiseTransmissivity, flxDetails[9, 1].ToString());

            _inupdate = false;
        }

        /// <summary>
        /// Rebuilds the section list from the shield and selects SelectSection, or the first
        /// section when it is null. With no sections and a null argument, nothing is selected and
        /// the vertex grid is left as it was.
        /// </summary>
        public void UpdateData_Sections(fsw3DPolygon SelectSection)
        {
            _inupdate = true;

            lbSectionList.Items.Clear();

            foreach (fsw3DPolygon aSection in _shldObj.Sections)
            {
                lbSectionList.Items.Add(aSection);
            }

            // The list holds the section objects themselves, so SelectedItem can be cast straight
            // back to fsw3DPolygon in every handler.
            lbSectionList.ValueMember = "Name";

            // Every rebuild resets all three column units to the current length unit, which drops
            // any unit the user picked per column before.
            flxVertices[2, 0] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxVertices[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxVertices[2, 2] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

            if (SelectSection != null)
            {
                lbSectionList.SelectedItem = SelectSection;
                UpdateSectionVertices(SelectSection);
            }
            else if (_shldObj.SectionCount > 0)
            {
                lbSectionList.SelectedIndex = 0;
                UpdateSectionVertices((fsw3DPolygon)lbSectionList.SelectedItem);
            }

            _inupdate = false;
        }

        /// <summary>
        /// Sizes the vertex grid to the section and fills it, then shows why the section is or is
        /// not ready. For example, 4 vertices give 7 rows, with the vertices in rows 3 to 6. A null
        /// section leaves only the three header rows and blank name and status.
        /// </summary>
        public void UpdateSectionVertices(fsw3DPolygon TheSection)
        {
            if (TheSection == null)
            {
                tbSectionName.Text = "";
                flxVertices.Rows.Count = 3;
                tbSectionStatus.Text = "";
                tbSectionStatus.BackColor = SystemColors.Control;
            }
            else
            {
                tbSectionName.Text = TheSection.Name;
                flxVertices.Rows.Count = TheSection.VertexCount + 3;

                int nRow = 2;
                foreach (fswXYZ aVertex in TheSection.Vertices)
                {
                    nRow += 1;

                    // Each coordinate is drawn in the unit named in row 2 of its own column, with
                    // three decimals.
                    grids.UpdateValue(flxVertices, nRow, 0, aVertex.X, flxVertices[2, 0].ToString(), "F3");
                    grids.UpdateValue(flxVertices, nRow, 1, aVertex.Y, flxVertices[2, 1].ToString(), "F3");
                    grids.UpdateValue(flxVertices, nRow, 2, aVertex.Z, flxVertices[2, 2].ToString(), "F3");
                }

                // The reason is chosen in order: fewer than 3 vertices first, then vertex data
                // that is not complete, and only after both of those pass the vertices not being
                // co-planar.
                if (TheSection.IsReady == false)
                {
                    if (TheSection.VertexCount < 3)
                    {
                        tbSectionStatus.Text = globals.InCompleteText + " : Requires 3+ vertices";
                        tbSectionStatus.BackColor = globals.InCompleteBackColour;
                    }
                    else if (TheSection.IsComplete == false)
                    {
                        tbSectionStatus.Text = globals.InCompleteText + " : Vertex data incomplete";
                        tbSectionStatus.BackColor = globals.InCompleteBackColour;
                    }
                    else
                    {
                        tbSectionStatus.Text = globals.InCompleteText + " : Vertices are not co-planar";
                        tbSectionStatus.BackColor = globals.InCompleteBackColour;
                    }
                }
                else
                {
                    tbSectionStatus.Text = globals.CompleteText;
                    tbSectionStatus.BackColor = globals.CompleteBackColour;
                }
            }
        }

        /// <summary>
        /// Shows the calculated layer thickness on row 7 only in Long Water Screen mode with the
        /// Long method. In every other mode it blanks row 7.
        /// </summary>
        public void UpdateResults()
        {
            _inupdate = true;

            if (_shldObj.ScreenMethod.Value == "Long Water Screen" && _shldObj.WaterTransmissivityMethod.Value == "Long")
            {
                flxDetails[7, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                grids.UpdateValue(flxDetails, 7, 2, _shldObj.LayerThicknessCalc, flxDetails[7, 1].ToString());
            }
            else
            {
                CellRange rng = flxDetails.GetCellRange(7, 0, 7, 2);
                rng.Data = "";
            }

            _inupdate = false;
        }

        /// <summary>
        /// Sets the status text, its colour and the Ignored check box from the shield. _inupdate
        /// keeps the Checked change from calling Ignore or Activate again.
        /// </summary>
        public void UpdateStatus()
        {
            _inupdate = true;

            if (_shldObj.IsActive == false)
            {
                tbRPointStatus.Text = globals.IgnoredText;
                tbRPointStatus.BackColor = globals.IgnoreBackColour;
                chkIgnoreRPoint.Checked = true;
            }
            else
            {
                chkIgnoreRPoint.Checked = false;

                if (_shldObj.IsReady() == true)
                {
                    tbRPointStatus.BackColor = globals.CompleteBackColour;
                    tbRPointStatus.Text = globals.CompleteText;
                }
                else
                {
                    tbRPointStatus.BackColor = globals.InCompleteBackColour;

                    // When the shield is active but not ready, the text shown is the shield's own
                    // Status string.
                    tbRPointStatus.Text = _shldObj.Status;
                }
            }

            _inupdate = false;
        }

        private void tcShield_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateData();
        }

        private void viewShield_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled and turned into Hide, so the form and its
            // state are kept. Other close reasons go ahead and close the form.
            if (e.CloseReason.ToString() == "UserClosing")
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Saves the name when focus leaves the box, then redraws. UpdateData writes back whatever
        /// name the shield now holds.
        /// </summary>
        private void tbShieldName_Leave(object sender, EventArgs e)
        {
            if (_inupdate == false)
            {
                _shldObj.SetName(tbShieldName.Text);
                UpdateData();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The focus record is cleared before the shield is deleted.
            fswFlaresim.LastFocus = null;
            _shldObj.Delete();
        }

        /// <summary>
        /// Acts only on user clicks. Checking the box on an active shield ignores it. Any other
        /// change reactivates an inactive shield, and unchecking an active shield does nothing.
        /// </summary>
        private void chkIgnoreShield_CheckedChanged(object sender, EventArgs e)
        {
            if (_inupdate == false)
            {
                fswFlaresim.LastFocus = chkIgnoreRPoint;

                if (chkIgnoreRPoint.Checked == true && _shldObj.IsActive == true)
                {
                    _shldObj.Ignore();
                }
                else
                {
                    if (_shldObj.IsActive == false)
                    {
                        _shldObj.Activate();
                    }
                }
            }
        }

        private void tbSectionName_Leave(object sender, EventArgs e)
        {
            if (_inupdate == false)
            {
                fsw3DPolygon Sect = (fsw3DPolygon)lbSectionList.SelectedItem;
                if (Sect != null)
                {
                    // The name is accepted only if generics.ValidateUserInput approves it, given
                    // the "@()" argument and a limit of 150. Otherwise the box goes back to the
                    // stored name.
                    if (generics.ValidateUserInput(tbSectionName.Text, "@()", 150) == true)
                    {
                        Sect.Name = tbSectionName.Text;
                    }
                    else
                    {
                        tbSectionName.Text = Sect.Name;
                    }

                    // The list is rebuilt so the renamed section shows its new text, and the same
                    // section stays selected.
                    UpdateData_Sections(Sect);
                }
            }
        }

        /// <summary>
        /// Adds the new section to the list directly instead of rebuilding it. Selecting it also
        /// opens it in the vertex grid.
        /// </summary>
        private void btnAddSection_Click(object sender, EventArgs e)
        {
            fsw3DPolygon aSect = _shldObj.AddSection();
            lbSectionList.Items.Add(aSect);
            lbSectionList.SelectedItem = aSect;
            UpdateSectionVertices(aSect);
        }

        private void btnDeleteSection_Click(object sender, EventArgs e)
        {
            fsw3DPolygon aSect = (fsw3DPolygon)lbSectionList.SelectedItem;
            if (aSect != null)
            {
                _shldObj.RemoveSection(aSect);
                lbSectionList.Items.Remove(aSect);
                lbSectionList.Refresh();
                // After the removal, the grid shows whatever the list now selects. If that is
                // nothing, the grid is cleared through the null branch of UpdateSectionVertices.
                UpdateSectionVertices((fsw3DPolygon)lbSectionList.SelectedItem);
            }
        }

        private void btnAddVertex_Click(object sender, EventArgs e)
        {
            fsw3DPolygon aSect = (fsw3DPolygon)lbSectionList.SelectedItem;
            if (aSect != null)
            {
                aSect.AddVertex();
                // After AddVertex, VertexCount is the new count. The new vertex is the last one,
                // at index count - 1, which is grid row count + 2. For example, the fifth vertex
                // goes to row 7, and that row is selected for editing.
                int nRow = aSect.VertexCount;
                UpdateSectionVertices(aSect);
                flxVertices.Select(nRow + 2, 0);
            }
        }

        private void btnDeleteVertex_Click(object sender, EventArgs e)
        {
            fsw3DPolygon aSect = (fsw3DPolygon)lbSectionList.SelectedItem;

            // The top row of the current selection picks the vertex to delete. A selection on a
            // header row gives a negative index, and nothing happens.
            int nRow = flxVertices.Selection.TopRow - 3;
            if (nRow >= 0)
            {
                fswXYZ aVertex = aSect.GetVertex(nRow);
                if (aVertex != null)
                {
                    aSect.RemoveVertex(aVertex);
                }

                UpdateSectionVertices(aSect);
            }
        }

        private void lbSectionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            fsw3DPolygon aSect = (fsw3DPolygon)lbSectionList.SelectedItem;
            UpdateSectionVertices(aSect);
        }

        /// <summary>
        /// The dialog runs first, through ViewData. A section is added only if OkToAdd is set
        /// afterwards. AddNewRect receives the selected section, which may be null, and returns the
        /// section to select in the rebuilt list.
        /// </summary>
        private void btnMakeRectangle_Click(object sender, EventArgs e)
        {
            fswNewRectangle aRect = _shldObj.MakeNewRect();
            aRect.ViewData();

            if (aRect.OkToAdd)
            {
                fsw3DPolygon SelSect = (fsw3DPolygon)lbSectionList.SelectedItem;
                fsw3DPolygon Sect = _shldObj.AddNewRect(SelSect, aRect);
                UpdateData_Sections(Sect);
            }
        }

        private void btnMakePolygon_Click(object sender, EventArgs e)
        {
            fswNewPolygon aPoly = _shldObj.MakeNewPoly();
            aPoly.ViewData();

            if (aPoly.OkToAdd)
            {
                fsw3DPolygon SelSect = (fsw3DPolygon)lbSectionList.SelectedItem;
                fsw3DPolygon Sect = _shldObj.AddNewPoly(SelSect, aPoly);
                UpdateData_Sections(Sect);
            }
        }

        /// <summary>
        /// The transform runs only when a section is selected or the transform applies to all
        /// sections. The same selection is kept afterwards, or the first section is chosen when
        /// none was selected.
        /// </summary>
        private void btnTransform_Click(object sender, EventArgs e)
        {
            fswTransform aTransform = _shldObj.MakeTransform();
            aTransform.ViewData();

            if (aTransform.OkToAdd)
            {
                fsw3DPolygon SelSect = (fsw3DPolygon)lbSectionList.SelectedItem;
                if (SelSect != null || aTransform.ApplyToAll.Value == true)
                {
                    _shldObj.Transform(aTransform, SelSect);
                    UpdateData_Sections(SelSect);
                }
            }
        }

        /// <summary>
        /// After a pit is added, the list is rebuilt with its first section selected.
        /// </summary>
        private void btnMakeNewPit_Click(object sender, EventArgs e)
        {
            fswNewPit Pit = _shldObj.MakeNewPit();
            Pit.ViewData();

            if (Pit.OkToAdd)
            {
                _shldObj.AddNewPit(Pit);
                UpdateData_Sections(null);
            }
        }

        /// <summary>
        /// The list is rebuilt after sorting, so the vertex grid and status show the new order of
        /// the same section.
        /// </summary>
        private void btnSortVertices_Click(object sender, EventArgs e)
        {
            fsw3DPolygon Sect = (fsw3DPolygon)lbSectionList.SelectedItem;
            if (Sect != null)
            {
                Sect.SortVertices();
                UpdateData_Sections(Sect);
            }
        }
    }
}
