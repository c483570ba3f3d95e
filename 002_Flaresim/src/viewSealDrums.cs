/*
 * Shows every seal drum of a collection side by side in one C1FlexGrid, lets the user edit each
 * drum's inputs and the display unit of each row, and shows calculated results and a readiness
 * status per drum. Column 0 holds row labels, column 1 the unit for each row, and each drum fills
 * one column from 2 on; rows 1 to 14 are inputs, rows 16 to 25 are results and status, and rows 0
 * and 15 are header rows. The Load handler writes the labels and then calls UpdateColumns,
 * UpdateData, UpdateResults and UpdateStatus in that order; those public refresh methods can also
 * be called later and move themselves onto the UI thread. Edits pass through BeforeEdit, which
 * prepares drop-down lists, and AfterEdit, which stores validated input in the drum and redraws
 * the affected cells. Closing the window by the user only hides it.
 */
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Flaresim
{
    /// <summary>
    /// Value formatting in every drum column depends on the unit text in column 1 of the same row:
    /// each grids.UpdateValue call reads that cell back as the unit to show the value in, so column
    /// 1 must be filled before values in that row are written or redrawn.
    /// </summary>
    public class viewSealDrums : Form
    {
        /// <summary>
        /// Drums shown by this form; a drum's grid column is its position in enumeration order plus
        /// 2, so the first drum sits in column 2 and the third in column 4.
        /// </summary>
        private fswSealDrums _sealDrumColln;

        private Button btnExport;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSealDrums;
        /// <summary>
        /// Help provider that the constructor points at the application help file and a topic id.
        /// </summary>
        private HelpProvider hlpFile;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first because the grid and help provider are created there; the
        /// grid itself is filled later by the Load handler, not here.
        /// </summary>
        public viewSealDrums(

            fswSealDrums SealDrumColl)
        {
            
            InitializeComponent();

            _sealDrumColln  = SealDrumColl;

            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            // With HelpNavigator.TopicId, the keyword set next is taken as a topic id rather than
            // a search term.
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1901");
        }

        /// <summary>
        /// Builds the fixed layout once: sizes, header rows, labels for input and result rows, then
        /// fills units, values, results and status for all drums.
        /// </summary>
        private void viewSealDrums_Load(object sender, EventArgs e)
        {
            // Row and column sizes are set by the shared grids helpers before any text is written.
            grids.UpdateRowSize(flxSealDrums);
            grids.UpdateColSize(flxSealDrums);

            CellRange cr;
            flxSealDrums[0, 0] = "Input Data";
            flxSealDrums.Rows[0].Style = grids.HeaderStyle;
            // The header style covers both the label and unit columns of row 0, so the header band
            // spans the two fixed columns.
            cr = flxSealDrums.GetCellRange(0, 0, 0, 1);
            cr.Style = grids.HeaderStyle;
            
            flxSealDrums[1, 0] = "Gas Mass Flow";
            flxSealDrums[2, 0] = "Gas Actual Volume Flow";
            flxSealDrums[3, 0] = "Calculation Type";
            flxSealDrums[4, 0] = "Seal Drum Type";
            flxSealDrums[5, 0] = "End Type";
            flxSealDrums[6, 0] = "Design Positive DP";
            flxSealDrums[7, 0] = "Design Negative DP";
            flxSealDrums[8, 0] = "Dipleg Height From Base";
            flxSealDrums[9, 0] = "L / D Ratio (Optional}";
            flxSealDrums[10, 0] = "Droplet Diameter";
            flxSealDrums[11, 0] = "Diameter";
            flxSealDrums[12, 0] = "Tan Tan Length";
            flxSealDrums[13, 0] = "Dipleg Height";
            flxSealDrums[14, 0] = "Seal Depth";
            // Labels in rows 1 to 14 get the Normal style so they do not inherit the header style
            // set on row 0.
            cr = flxSealDrums.GetCellRange(1, 0, 14, 0);
            cr.Style = flxSealDrums.Styles.Normal;

            flxSealDrums[15, 0] = "Results";
            flxSealDrums.Rows[15].Style = grids.HeaderStyle; ;
            // Row 15 separates inputs from results and is styled like row 0 across columns 0 and
            // 1.
            cr = flxSealDrums.GetCellRange(15, 0, 15, 1);
            cr.Style = grids.HeaderStyle;

            flxSealDrums[16, 0] = "Capacity Ok";
            flxSealDrums[17, 0] = "Diameter";
            flxSealDrums[18, 0] = "Tan Tan Length";
            flxSealDrums[19, 0] = "L / D Ratio";
            flxSealDrums[20, 0] = "Seal Depth";
            flxSealDrums[21, 0] = "Dipleg Height";
            flxSealDrums[22, 0] = "Calc. Positive DP";
            flxSealDrums[23, 0] = "Calc. Negative DP";
            flxSealDrums[24, 0] = "Droplet Diameter";
            flxSealDrums[25, 0] = "Status";
            cr = flxSealDrums.GetCellRange(16, 0, 25, 0);
            cr.Style = flxSealDrums.Styles.Normal;

            // UpdateColumns must come first so the drum columns exist before UpdateData writes to
            // them; UpdateData also writes the unit column that UpdateResults' value formatting
            // for rows 1 to 14 relies on.
            UpdateColumns(_sealDrumColln.Count());
            UpdateReferences();
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        /// <summary>
        /// Keeps the cursor off the label column and both header rows, so only unit cells and drum
        /// cells can be selected.
        /// </summary>
        private void flxSealDrums_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0))
            {
                e.Cancel = true;
            }

            // Row 0 also holds the drum names in columns 2 and up, so blocking row 0 keeps those
            // names out of reach of editing.
            if (e.NewRange.ContainsRow(0) || e.NewRange.ContainsRow(15))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Prepares an edit: in column 1 it offers the unit list matching the row's quantity, and
        /// in drum columns it offers the option list for the three choice rows.
        /// </summary>
        private void flxSealDrums_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Column 1 has a single ComboList shared by all its rows, so it is reset at every edit
            // start to match the row being edited.
            if (e.Col == 1)  // unit column
            {
                switch (e.Row)
                {
                    case 8:  // Dipleg from base
                    case 11: // Device Diameter
                    case 12:  // Tan tan length
                    case 13:  // Dipleg height
                    case 17: // Diameter
                    case 18: // Tan tan length
                    case 21: // Dipleg Height
                        // Rows holding lengths, both input and result, all draw their choices from
                        // the same Length unit set.
                        flxSealDrums.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        return;
                    case 1: // gas mass flow
                        flxSealDrums.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                        return;
                    case 2: // actual gas volume flow
                        flxSealDrums.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText;
                        return;
                    case 10: // Droplet diameter
                    case 14: // Seal depth
                    case 20: // Seal Depth
                    case 24: // Calc Droplet Diameter
                        // Droplet diameter and seal depth rows, input and result, use the
                        // SmallLength unit set.
                        flxSealDrums.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        return;
                    case 6: // positive dp size
                    case 7: // negative dp size
                    case 22: // calculated positive dp size
                    case 23: // calculated negative dp size
                        flxSealDrums.Cols[1].ComboList = fswFlaresim.UnitMgr.DeltaP.FlexGridText;  
                        return;
                    // Rows with no unit, such as the choice rows 3 to 5, the ratio rows 9 and 19,
                    // row 16 and the status row 25, get an empty list and the edit is cancelled.
                    default:
                        flxSealDrums.Cols[1].ComboList = "";
                        e.Cancel = true;
                        return;
                }
            }

            // Rows 17 to 25 hold results and status, so edits there are cancelled; the ComboList
            // is still set below, but the cancellation stands.
            if (e.Row > 16)
            {
                e.Cancel = true;
            }

            if (e.Col >= 2)
            {
                // The drum for a column is found by the name UpdateData wrote in row 0 of that
                // column.
                fswSealDrum fswSD = _sealDrumColln.GetSealDrumName(flxSealDrums[0, e.Col].ToString());
                // Only calculation type, drum type and end type get a drop-down of the drum's own
                // choices; every other row gets an empty list so it edits as plain text.
                switch (e.Row)
                {
                    case 3:
                        flxSealDrums.Cols[e.Col].ComboList = fswSD.CalculationType.ChoiceText;
                        break;
                    case 4:
                        flxSealDrums.Cols[e.Col].ComboList = fswSD.SealDrumType.ChoiceText;
                        break;
                    case 5:
                        flxSealDrums.Cols[e.Col].ComboList = fswSD.EndType.ChoiceText;
                        break;
                    default:
                        flxSealDrums.Cols[e.Col].ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Applies a finished edit: a change in column 1 redraws the whole row for every drum in
        /// the new unit, while a change in a drum column validates the text into that drum, redraws
        /// the cell and asks the drum to refresh its views.
        /// </summary>
        private void flxSealDrums_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Records this grid in fswFlaresim.LastFocus at every edit, before any validation
                // that might throw.
                fswFlaresim.LastFocus = flxSealDrums;
                int j;
                // The unit cell already holds the newly chosen symbol, so each UpdateValue below
                // reads it and reformats the stored value; j starts at 1 and is raised before use,
                // so the first drum lands in column 2.
                if (e.Col == 1) // unit column
                { 
                    j = 1;
                    switch(e.Row)
                    {
                        case 1:
                            foreach(fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 1, j, oSealDrum.GasMassFlow, flxSealDrums[1, 1].ToString(), "sigfig");
                            }
                            break;
                        case 2:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 2, j, oSealDrum.GasVolumeFlow, flxSealDrums[2, 1].ToString(), "sigfig");
                            }
                            break;
                        case 6:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                // Design positive and negative DP are shown only for drums whose
                                // calculation type is "Sizing"; other drums get a blank cell, as
                                // in UpdateData.
                                if (oSealDrum.CalculationType.Value == "Sizing")
                                {
                                    grids.UpdateValue(flxSealDrums, 6, j, oSealDrum.PositiveDeltaPSize, flxSealDrums[6, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[6, j] = "";
                                }
                            }
                            break;
                        case 7:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                if (oSealDrum.CalculationType.Value == "Sizing")
                                {
                                    grids.UpdateValue(flxSealDrums, 7, j, oSealDrum.NegativeDeltaPSize, flxSealDrums[7, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[7, j] = "";
                                }
                            }
                            break;
                        case 8:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 8, j, oSealDrum.DiplegHeightFromBase, flxSealDrums[8, 1].ToString(), "sigfig");
                            }
                            break;
                        case 9:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                // The L/D ratio is redrawn only for drums of type "Horizontal";
                                // other drums' cells in row 9 are blanked.
                                if (oSealDrum.SealDrumType.Value == "Horizontal")
                                {
                                    grids.UpdateValue(flxSealDrums, 9, j, oSealDrum.LDRatio, flxSealDrums[9, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[9, j] = "";

                                }
                            }                            
                            break;
                        case 10:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                // Droplet diameter is shown only when the drum does not use a
                                // settling velocity.
                                if (!oSealDrum.UseSettlingVelocity)
                                {
                                    grids.UpdateValue(flxSealDrums, 10, j, oSealDrum.DropletDiameter, flxSealDrums[10, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[10, j] = "";
                                }
                            }
                            break;
                        case 11:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                // Rows 11 to 14 are given values only for drums whose calculation
                                // type is "Rating".
                                if (oSealDrum.CalculationType.Value == "Rating")
                                {
                                    grids.UpdateValue(flxSealDrums, 11, j, oSealDrum.Diameter, flxSealDrums[11, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[11, j] = "";
                                }
                            }
                            break;
                        case 12:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                if (oSealDrum.CalculationType.Value == "Rating")
                                {
                                    grids.UpdateValue(flxSealDrums, 12, j, oSealDrum.Length, flxSealDrums[12, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[12, j] = "";
                                }
                            }
                            break;
                        case 13:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                if (oSealDrum.CalculationType.Value == "Rating")
                                {
                                    grids.UpdateValue(flxSealDrums, 13, j, oSealDrum.DiplegHeight, flxSealDrums[13, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[13, j] = "";
                                }
                            }
                            break;
                        case 14:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                if (oSealDrum.CalculationType.Value == "Rating")
                                {
                                    grids.UpdateValue(flxSealDrums, 14, j, oSealDrum.SealDepth, flxSealDrums[14, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[14, j] = "";
                                }
                            }
                            break;
                        // Result rows 17 to 24 are redrawn for every drum with no condition,
                        // matching UpdateResults.
                        case 17:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 17, j, oSealDrum.CalcDiameter, flxSealDrums[17, 1].ToString(), "sigfig");
                            }
                            break;
                        case 18:                            
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 18, j, oSealDrum.CalcLengthTanTan, flxSealDrums[18, 1].ToString(), "sigfig");
                            }
                            break;
                        case 19:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 19, j, oSealDrum.CalcLDRatio, flxSealDrums[19, 1].ToString(), "sigfig");
                            }
                            break;
                        case 20:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 20, j, oSealDrum.CalcSealDepth, flxSealDrums[20, 1].ToString(), "sigfig");
                            }
                            break;
                        case 21:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 21, j, oSealDrum.CalcDiplegHeight, flxSealDrums[21, 1].ToString(), "sigfig");
                            }
                            break;
                        case 22:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 22, j, oSealDrum.CalcPositiveDeltaP, flxSealDrums[22, 1].ToString(), "sigfig");
                            }
                            break;
                        case 23:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 23, j, oSealDrum.CalcNegativeDeltaP, flxSealDrums[23, 1].ToString(), "sigfig");
                            }
                            break;
                        case 24:
                            foreach (fswSealDrum oSealDrum in _sealDrumColln)
                            {
                                j = j + 1;
                                grids.UpdateValue(flxSealDrums, 24, j, oSealDrum.CalcDropDiameter, flxSealDrums[24, 1].ToString(), "sigfig");
                            }                            
                            break;
                        default:
                            break;
                    }
                }
                // A drum column edit: the cell holds the user's raw text at this point.
                if (e.Col >= 2)
                {
                    fswSealDrum fswSD = _sealDrumColln.GetSealDrumName(flxSealDrums[0, e.Col].ToString());
                    // If no drum matches the column name, nothing is stored and no view refresh
                    // follows; the cell keeps the typed text.
                    if( fswSD != null)
                    {
                        switch (e.Row)
                        {
                            case 1:
                                // The typed text and the row's unit go to the drum property for
                                // validation; UpdateValue then rewrites the cell from the
                                // property, so the cell shows what the drum holds rather than what
                                // was typed.
                                fswSD.GasMassFlow.ValidateUnitValue(flxSealDrums[1, e.Col].ToString(), flxSealDrums[1, 1].ToString(), false);
                                grids.UpdateValue(flxSealDrums, 1, e.Col, fswSD.GasMassFlow, flxSealDrums[1, 1].ToString(), "sigfig");
                                break;
                            case 2:
                                fswSD.GasVolumeFlow.ValidateUnitValue(flxSealDrums[2, e.Col].ToString(), flxSealDrums[2, 1].ToString(), false);
                                grids.UpdateValue(flxSealDrums, 2, e.Col, fswSD.GasVolumeFlow, flxSealDrums[2, 1].ToString(), "sigfig");
                                break;
                            case 3:
                                // Choice rows are validated as strings against the drum's options,
                                // then redrawn from the stored value.
                                fswSD.CalculationType.ValidateString(flxSealDrums[3, e.Col].ToString(), false);
                                grids.UpdateString(flxSealDrums, 3, e.Col, fswSD.CalculationType);
                                break;
                            case 4:
                                fswSD.SealDrumType.ValidateString(flxSealDrums[4, e.Col].ToString(), false);
                                grids.UpdateString(flxSealDrums, 4, e.Col, fswSD.SealDrumType);
                                break;
                            case 5:
                                fswSD.EndType.ValidateString(flxSealDrums[5, e.Col].ToString(), false);
                                grids.UpdateString(flxSealDrums, 5, e.Col, fswSD.EndType);
                                break;
                            case 6:
                                // Design DP input is accepted only for "Sizing" drums; for any
                                // other type the typed text is discarded and the cell cleared.
                                if (fswSD.CalculationType.Value == "Sizing")
                                {
                                    fswSD.PositiveDeltaPSize.ValidateUnitValue(flxSealDrums[6, e.Col].ToString(), flxSealDrums[6, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 6, e.Col, fswSD.PositiveDeltaPSize, flxSealDrums[6, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[6, e.Col] = "";
                                }
                                break;
                            case 7:
                                if (fswSD.CalculationType.Value == "Sizing")
                                {
                                    fswSD.NegativeDeltaPSize.ValidateUnitValue(flxSealDrums[7, e.Col].ToString(), flxSealDrums[7, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 7, e.Col, fswSD.NegativeDeltaPSize, flxSealDrums[7, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[7, e.Col] = "";
                                }
                                break;
                            case 8:
                                fswSD.DiplegHeightFromBase.ValidateUnitValue(flxSealDrums[8, e.Col].ToString(), flxSealDrums[8, 1].ToString(), false);
                                grids.UpdateValue(flxSealDrums, 8, e.Col, fswSD.DiplegHeightFromBase, flxSealDrums[8, 1].ToString(), "sigfig");
                                break;
                            case 9:
                                // Row 9 is stored for every drum type here, with no check on the
                                // drum type.
                                fswSD.LDRatio.ValidateUnitValue(flxSealDrums[9, e.Col].ToString(), flxSealDrums[9, 1].ToString(), false);
                                grids.UpdateValue(flxSealDrums, 9, e.Col, fswSD.LDRatio, flxSealDrums[9, 1].ToString(), "sigfig");
                                break;
                            case 10:
                                // With a settling velocity in use, droplet diameter input is
                                // discarded and the cell cleared.
                                if (!fswSD.UseSettlingVelocity)
                                {
                                    fswSD.DropletDiameter.ValidateUnitValue(flxSealDrums[10, e.Col].ToString(), flxSealDrums[10, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 10, e.Col, fswSD.DropletDiameter, flxSealDrums[10, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[10, e.Col] = "";
                                }
                                break;
                            case 11:
                                // Diameter, length, dipleg height and seal depth input is accepted
                                // only for "Rating" drums; for other types the cell is cleared.
                                if (fswSD.CalculationType.Value == "Rating")
                                {
                                    fswSD.Diameter.ValidateUnitValue(flxSealDrums[11, e.Col].ToString(), flxSealDrums[11, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 11, e.Col, fswSD.Diameter, flxSealDrums[11, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[11, e.Col] = "";
                                }
                                break;
                            case 12:
                                if (fswSD.CalculationType.Value == "Rating")
                                {
                                    fswSD.Length.ValidateUnitValue(flxSealDrums[12, e.Col].ToString(), flxSealDrums[12, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 12, e.Col, fswSD.Length, flxSealDrums[12, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[12, e.Col] = "";
                                }
                                break;
                            case 13:
                                if (fswSD.CalculationType.Value == "Rating")
                                {
                                    fswSD.DiplegHeight.ValidateUnitValue(flxSealDrums[13, e.Col].ToString(), flxSealDrums[13, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 13, e.Col, fswSD.DiplegHeight, flxSealDrums[13, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[13, e.Col] = "";
                                }
                                break;
                            case 14:
                                if (fswSD.CalculationType.Value == "Rating")
                                {
                                    fswSD.SealDepth.ValidateUnitValue(flxSealDrums[14, e.Col].ToString(), flxSealDrums[14, 1].ToString(), false);
                                    grids.UpdateValue(flxSealDrums, 14, e.Col, fswSD.SealDepth, flxSealDrums[14, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    flxSealDrums[14, e.Col] = "";
                                }
                                break;
                            default:
                                break;
                        }

                        // Runs for every row once a drum is found, even rows the switch ignores;
                        // data views are refreshed before status views.
                        fswSD.UpdateView(_sealDrumColln, globals.fswUpdateViewEnum.uvData);
                        fswSD.UpdateView(_sealDrumColln, globals.fswUpdateViewEnum.uvStatus);
                    }
                }                
            }
            catch (Exception ex)
            {
                // Any failure, including one from validation, is rethrown as a program exception
                // whose message names this handler and which keeps the original as the inner
                // exception.
                throw new fsexFlaresimException("flxSealDrums_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// A close by the user is cancelled and the form hidden, so this instance keeps its grid
        /// and can be shown again; closes for any other reason go ahead.
        /// </summary>
        private void viewSealDrums_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.ToString() == "UserClosing")
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Sets the column count to NoCols plus the label and unit columns; for 3 drums Cols.Count
        /// becomes 5 and the loop sets columns 2, 3 and 4.
        /// </summary>
        public void UpdateColumns(int NoCols)
        {
            flxSealDrums.Cols.Count = NoCols + 2;
            for (int j = 2; j < NoCols + 2; j++)
            {
                // Width is 100 scaled by grids.ColSizeRatio; a ratio of 1.5 gives 150.
                flxSealDrums.Cols[j].Width = (int)(100 * grids.ColSizeRatio);
                flxSealDrums.Cols[j].AllowEditing = true;
            }
        }

        public void UpdateReferences()
        {
        }

        /// <summary>
        /// Delegate type so UpdateData can queue itself through BeginInvoke.
        /// </summary>
        private delegate void UpdateDataDelegate();
        /// <summary>
        /// Writes the unit column for rows 1 to 14, then each drum's name and inputs into its
        /// column, blanking rows that do not apply to the drum.
        /// </summary>
        public void UpdateData()
        {
            // Off the UI thread, the call is queued on the form's thread and returns at once; the
            // grid changes later, not before the caller continues.
            if (flxSealDrums.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDataDelegate(UpdateData));
                return;
            }
            // Units are written first because every UpdateValue below reads them back from column
            // 1.
            flxSealDrums[1, 1] = fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
            flxSealDrums[2, 1] = fswFlaresim.UnitMgr.VolumeFlow.InterfaceUnit.Symbol;
            // Choice rows and the L/D ratio row have no unit, so their unit cells hold empty text.
            flxSealDrums[3, 1] = "";
            flxSealDrums[4, 1] = "";
            flxSealDrums[5, 1] = "";
            flxSealDrums[6, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol; 
            flxSealDrums[7, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
            flxSealDrums[8, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxSealDrums[9, 1] = "";
            flxSealDrums[10, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxSealDrums[11, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxSealDrums[12, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxSealDrums[13, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxSealDrums[14, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            int u = 1;
            foreach (fswSealDrum oSealDrum in _sealDrumColln)
            {
                u = u + 1;
                // The name written to row 0 is what BeforeEdit and AfterEdit use to find the drum
                // for a column.
                flxSealDrums[0, u] = oSealDrum.Name;
                grids.UpdateValue(flxSealDrums, 1, u, oSealDrum.GasMassFlow, flxSealDrums[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 2, u, oSealDrum.GasVolumeFlow, flxSealDrums[2, 1].ToString(), "sigfig");
                grids.UpdateString(flxSealDrums, 3, u, oSealDrum.CalculationType);
                grids.UpdateString(flxSealDrums, 4, u, oSealDrum.SealDrumType);
                grids.UpdateString(flxSealDrums, 5, u, oSealDrum.EndType);

                // Design DP rows 6 and 7 carry values only for "Sizing" drums.
                if (oSealDrum.CalculationType.Value == "Sizing")
                {
                    grids.UpdateValue(flxSealDrums, 6, u, oSealDrum.PositiveDeltaPSize, flxSealDrums[6, 1].ToString(), "sigfig");
                    grids.UpdateValue(flxSealDrums, 7, u, oSealDrum.NegativeDeltaPSize, flxSealDrums[7, 1].ToString(), "sigfig");
                }
                else
                {
                    flxSealDrums[6, u] = "";
                    flxSealDrums[7, u] = "";                    
                }

                // Dipleg height from base and L/D ratio are written for every drum with no
                // condition.
                grids.UpdateValue(flxSealDrums, 8, u, oSealDrum.DiplegHeightFromBase, flxSealDrums[8, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 9, u, oSealDrum.LDRatio, flxSealDrums[9, 1].ToString(), "sigfig");
                if (!oSealDrum.UseSettlingVelocity)
                {
                    grids.UpdateValue(flxSealDrums, 10, u, oSealDrum.DropletDiameter, flxSealDrums[10, 1].ToString(), "sigfig");
                }
                else
                {
                    flxSealDrums[10, u] = "";
                }
                // Rows 11 to 14 carry values only for "Rating" drums and are blanked for all
                // others.
                if (oSealDrum.CalculationType.Value == "Rating")
                {
                    grids.UpdateValue(flxSealDrums, 10, u, oSealDrum.DropletDiameter, flxSealDrums[10, 1].ToString(), "sigfig");
                    grids.UpdateValue(flxSealDrums, 11, u, oSealDrum.Diameter, flxSealDrums[11, 1].ToString(), "sigfig");
                    grids.UpdateValue(flxSealDrums, 12, u, oSealDrum.Length, flxSealDrums[12, 1].ToString(), "sigfig");
                    grids.UpdateValue(flxSealDrums, 13, u, oSealDrum.DiplegHeight, flxSealDrums[13, 1].ToString(), "sigfig");
                    grids.UpdateValue(flxSealDrums, 14, u, oSealDrum.SealDepth, flxSealDrums[14, 1].ToString(), "sigfig");
                }
                else
                {
                    flxSealDrums[11, u] = "";
                    flxSealDrums[12, u] = "";
                    flxSealDrums[13, u] = "";
                    flxSealDrums[14, u] = "";
                }
            }
        }


        /// <summary>
        /// Delegate type so UpdateResults can queue itself through BeginInvoke.
        /// </summary>
        private delegate void UpdateResultsDelegate();
        /// <summary>
        /// Writes units for result rows 17 to 24, then each drum's capacity flag and calculated
        /// values, with no row blanked for any drum type.
        /// </summary>
        public void UpdateResults()
        {
            // Off the UI thread, the call is queued on the form's thread and returns at once.
            if (flxSealDrums.InvokeRequired)
            {
                this.BeginInvoke(new UpdateResultsDelegate(UpdateResults));
                return;
            }
            flxSealDrums[17, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxSealDrums[18, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            // The calculated L/D ratio has no unit, so its unit cell holds empty text.
            flxSealDrums[19, 1] = "";
            flxSealDrums[20, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxSealDrums[21, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxSealDrums[22, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
            flxSealDrums[23, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
            flxSealDrums[24, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            int u = 1;
            foreach (fswSealDrum oSealDrum in _sealDrumColln)
            {
                u = u + 1;
                // Row 16 shows the capacity flag as text via UpdateString, so it has no unit cell.
                grids.UpdateString(flxSealDrums, 16, u, oSealDrum.SufficientCapacity);
                grids.UpdateValue(flxSealDrums, 17, u, oSealDrum.CalcDiameter, flxSealDrums[17, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 18, u, oSealDrum.CalcLengthTanTan, flxSealDrums[18, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 19, u, oSealDrum.CalcLDRatio, flxSealDrums[19, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 20, u, oSealDrum.CalcSealDepth, flxSealDrums[20, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 21, u, oSealDrum.CalcDiplegHeight, flxSealDrums[21, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 22, u, oSealDrum.CalcPositiveDeltaP, flxSealDrums[22, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 23, u, oSealDrum.CalcNegativeDeltaP, flxSealDrums[23, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSealDrums, 24, u, oSealDrum.CalcDropDiameter, flxSealDrums[24, 1].ToString(), "sigfig");
            }
        }

        /// <summary>
        /// Delegate type so UpdateStatus can queue itself through BeginInvoke.
        /// </summary>
        private delegate void UpdateStatusDelegate();
        /// <summary>
        /// Fills row 25 for each drum with a status text and matching style.
        /// </summary>
        public void UpdateStatus()
        {
            // Off the UI thread, the call is queued on the form's thread and returns at once.
            if (flxSealDrums.InvokeRequired)
            {
                this.BeginInvoke(new UpdateStatusDelegate(UpdateStatus));
                return;
            }
            int u = 1;
            foreach (fswSealDrum oSealDrum in _sealDrumColln)
            {
                u = u + 1;
                CellRange cr = flxSealDrums.GetCellRange(25, u, 25, u);
                // Inactivity is checked first, so an inactive drum shows as ignored even if
                // IsReady would return true; an active drum is complete only when IsReady returns
                // true.
                if (!oSealDrum.IsActive)
                {
                    cr.Data = globals.IgnoredText;
                    cr.Style = grids.StatusStyle("Ignored");
                }
                else if (oSealDrum.IsReady())
                {
                    cr.Style = grids.StatusStyle("Complete");
                    cr.Data = globals.CompleteText;
                }
                else
                {
                    cr.Style = grids.StatusStyle("InComplete");
                    cr.Data = globals.InCompleteText;
                }
            }
        }


        /// <summary>
        /// Passes the whole grid, labels, units, values and status, to the shared save routine.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            grids.SaveGrid(flxSealDrums);
        }

        /// <summary>
        /// Disposes the designer's component container when disposing from code, then the form's
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid gets 26 rows, 0 to 25, with column setup from the form's
        /// resources and Tab moving down a column; the three grid handlers and the form's Load and
        /// FormClosing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(viewSealDrums));
            this.btnExport = new Button();
            this.flxSealDrums = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new HelpProvider();
            ((ISupportInitialize)(this.flxSealDrums)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnExport.Location = new Point(2, 472);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(129, 28);
            this.btnExport.TabIndex = 19;
            this.btnExport.Text = "Export Table";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // flxSealDrums
            // 
            this.flxSealDrums.AllowDragging = AllowDraggingEnum.None;
            this.flxSealDrums.AllowMerging = AllowMergingEnum.RestrictCols;
            this.flxSealDrums.AllowSorting = AllowSortingEnum.None;
            this.flxSealDrums.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.flxSealDrums.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSealDrums.ColumnInfo = resources.GetString("flxSealDrums.ColumnInfo");
            this.flxSealDrums.DropMode = DropModeEnum.Manual;
            this.flxSealDrums.HighLight = HighLightEnum.WithFocus;
            this.flxSealDrums.KeyActionTab = KeyActionEnum.MoveDown;
            this.flxSealDrums.Location = new Point(2, 3);
            this.flxSealDrums.Name = "flxSealDrums";
            this.flxSealDrums.Rows.Count = 26;
            this.flxSealDrums.Rows.DefaultSize = 17;
            this.flxSealDrums.SelectionMode = SelectionModeEnum.Cell;
            this.flxSealDrums.Size = new Size(658, 463);
            this.flxSealDrums.TabIndex = 18;
            this.flxSealDrums.BeforeSelChange += new RangeEventHandler(this.flxSealDrums_BeforeSelChange);
            this.flxSealDrums.BeforeEdit += new RowColEventHandler(this.flxSealDrums_BeforeEdit);
            this.flxSealDrums.AfterEdit += new RowColEventHandler(this.flxSealDrums_AfterEdit);
            // 
            // viewSealDrums
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(663, 504);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.flxSealDrums);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new Size(679, 542);
            this.Name = "viewSealDrums";
            this.Text = "Seal Drums";
            this.FormClosing += new FormClosingEventHandler(this.viewSealDrums_FormClosing);
            this.Load += new EventHandler(this.viewSealDrums_Load);
            ((ISupportInitialize)(this.flxSealDrums)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
