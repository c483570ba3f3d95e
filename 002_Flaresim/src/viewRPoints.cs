/*
 * Shows a case's receptor points in a form with two tabs and writes user edits back to the points.
 * The Summary grid gives each point its own column, starting at column 2, in the collection's
 * enumeration order. Row 0 holds the point names and column 1 holds the unit symbol for each
 * property row. The Dynamic Results tab shows one chosen variable over time, either as a table or
 * as a chart. UpdateData and UpdateResults refresh only the selected tab, and changing tab calls
 * both. While they run, `_inupdate` is set, so radio buttons checked from code do not write back
 * to the collection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ErrorHandling = Flaresim.ErrorHandling;
using fs = Flaresim.FlaresimImage;

namespace Flaresim
{
public partial class viewRPoints : System.Windows.Forms.Form
{
    //============================
    #region Class Delegates and Eventhandlers
    //============================

    private delegate void UpdateDataDelegate();

    /// <summary>
    /// Used with BeginInvoke so that UpdateResults_Summary can re-run itself on the grid's UI
    /// thread.
    /// </summary>
    private delegate void UpdateResultsDelegate();

    /// <summary>
    /// Used with BeginInvoke so that UpdateStatus can re-run itself on the grid's UI thread.
    /// </summary>
    private delegate void UpdateStatusDelegate();

    #endregion Class / Module Delegates


    //============================
    #region Class Declarations
    //============================

    private string _locationText;

    /// <summary>
    /// Every grid read and write goes through this collection, and its enumeration order fixes the
    /// columns: the first point goes in column 2, the second in column 3, and so on.
    /// </summary>
    private fswRPoints _rpColln;

    /// <summary>
    /// True only while UpdateData or UpdateResults runs. rbTable_CheckedChanged checks it, so
    /// checking a radio button from code does not change DynamicOutputPlot.
    /// </summary>
    private bool _inupdate;

    // colour selection dialog
    private fs.viewColorPicker _colorDlg;

    #endregion



    //===========================
    #region Class Constructors
    //===========================

	public viewRPoints(fswRPoints PointColl)
	{
        // This call is required by the Win Form Designer.
        InitializeComponent();

        // The form keeps the collection it was given and does not copy it. Edits made in the grid
        // change these same point objects.
        _rpColln = PointColl;

        // set up help file.
        hlpFile.HelpNamespace = fswFlaresim.HelpFile;
        // The navigator and keyword are set again after HelpNamespace, so F1 opens topic "1360" of
        // the application help file for the Summary tab. UpdateData and UpdateResults switch the
        // keyword when the tab changes.
        hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
        hlpFile.SetHelpKeyword(this, "1360");
	}

    #endregion Constructors


    //=========================
    #region Event Management
    //=========================

    // form load - complete layout.
    private void viewRPoints_Load(object sender, EventArgs e)
    {
        // load data from object to table.
        InitialiseSummary();
        // Writes the variable names into column 0 of flxVarSelect. UpdateResults_Dynamics later
        // compares those cells as strings, so they must be filled before any dynamics refresh.
        InitialiseDynamics();
        UpdateReferences();
        // Data comes first and results second. Each call only refreshes the tab that is selected,
        // which is Summary when the form loads.
        UpdateData();
        UpdateResults();
        UpdateStatus();
    }

    #endregion Event Management Methods


    #region Summary tab

    /// <summary>
    /// The collection builds the row layout of the grid, and the grid is then sized. UpdateColumns
    /// adds one column per point after the two fixed columns. The colour picker is created once
    /// here and reused by every double-click.
    /// </summary>
    private void InitialiseSummary()
    {
        _rpColln.InitialiseSummary(flxRPoints);
        grids.UpdateRowSize(flxRPoints);
        grids.UpdateColSize(flxRPoints);
        UpdateColumns(_rpColln.Count());
        _colorDlg = new fs.viewColorPicker();
    }

    /// <summary>
    /// Blocks any selection that touches column 0 (the row labels) or rows 0, 5, 12 and 18. Rows 5,
    /// 12 and 18 get no handling in the edit methods. A range that spans one of these rows is
    /// rejected as a whole.
    /// </summary>
    private void flxRPoints_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
    {
        // no active, or unit, column selection.
        if (e.NewRange.ContainsCol(0))
        {
            // The return skips the row checks, because the selection is already cancelled.
            e.Cancel = true; return;
        }

        // no user entry boxes selected.
        if (e.NewRange.ContainsRow(0) | e.NewRange.ContainsRow(5) |
            e.NewRange.ContainsRow(12) | e.NewRange.ContainsRow(18))
        {
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Column 1 is the unit column, and one column serves quantities of different kinds. So before
    /// its editor opens, the drop-down list is replaced with the units that match the row being
    /// edited.
    /// </summary>
    private void flxRPoints_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
        // capture unit changes before editing is started.
        if (e.Col == 1)
        {
            // Rows 10 (area ratio), 4 and 25 upward are not listed here, so their unit cells fall
            // to the default case and cannot be edited.
            switch (e.Row)
            {
                case 1: case 2: case 3: // location
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                    return;

                case 6: case 7: // emissivity, absorbtivity
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
                    return;

                case 8: // mass per unit area
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.MassPerArea.FlexGridText;
                    return;

                case 9: // CP
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.MassCP.FlexGridText;
                    return;

                case 11: // initial temperature
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
                    return;

                case 13: case 19: // radiation
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText;
                    return;

                case 14: case 15: case 16: case 20: // noise
                case 21: case 22:
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText;
                    return;

                case 17: case 23: // temperatures
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
                    return;

                case 24:
                    flxRPoints.Cols[1].ComboList = fswFlaresim.UnitMgr.MoleFraction.FlexGridText;
                    return;

                // The combo list is cleared so that a unit list left over from an earlier row is
                // not shown, and the edit is cancelled.
                default: // cross hairs or results
                    flxRPoints.Cols[1].ComboList = "";
                    e.Cancel = true;
                    return;
            }
        }

        // check to see if checkbox has been selected.
        if (e.Row == 4) { e.Cancel = true; }
        // Row 4 (reference point name) and rows 19 and above (results, status and colour) are
        // read-only in the point columns. Colour is changed by double-click instead.
        if (e.Row > 18) { e.Cancel = true; }
    }

    /// <summary>
    /// When a unit in column 1 changes, every point's value in that row is reformatted in the new
    /// unit. When a value in column 2 or higher changes, it is checked and stored on that point.
    /// Any exception is wrapped with this method's name and thrown again.
    /// </summary>
    private void flxRPoints_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
        int i1, i2;

        try
        {
            // update last focus
            fswFlaresim.LastFocus = flxRPoints;

            // The stored quantities do not change here; only their display does. For example,
            // after row 1 switches to a different length unit, each point's X value is reformatted
            // in that unit and written into its own column.
            if (e.Col == 1)
            {
                // update all points!
                i1 = 1;
                switch (e.Row)
                {
                    case 1: // X - Coordinate
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            // The grid indexer takes the row first and then the column. Here the
                            // row is the property and i1 is the point's column.
                            flxRPoints[1, i1] = RP.Location.X.GetValueWithFormat(flxRPoints[1, 1].ToString(), "sigfig");
                        }
                        break;

                    case 2: // Y - Coordinate
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[2, i1] = RP.Location.Y.GetValueWithFormat(flxRPoints[2, 1].ToString(), "sigfig");
                        }
                        break;

                    case 3: // Z - Coordinate
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[3,i1] = RP.Location.Z.GetValueWithFormat(flxRPoints[3,1].ToString(),"sigfig");
                        }
                        break;

                    case 6: // emissivity
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[6,i1] = RP.Emissivity.GetValueWithFormat(flxRPoints[6,1].ToString(),"sigfig");
                        }
                        break;

                    case 7: // Absorbtivity
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[7,i1] = RP.Absorbtivity.GetValueWithFormat(flxRPoints[7,1].ToString(),"sigfig");
                        }
                        break;

                    case 8: // mass per unit area
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[8,i1] = RP.MassPerUnitArea.GetValueWithFormat(flxRPoints[8,1].ToString(),"sigfig");
                        }
                        break;

                    case 9: // CP
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[9,i1] = RP.CP.GetValueWithFormat(flxRPoints[9,1].ToString(),"sigfig");
                        }
                        break;

                    case 10: // area ratio
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[10,i1] = RP.AreaRatio.GetValueWithFormat(flxRPoints[10,1].ToString(), "sigfig");
                        }
                        break;

                    case 11: // initial temperature
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[11,i1] = RP.InitialTemperature.GetValueWithFormat(flxRPoints[11,1].ToString(),"sigfig");
                        }
                        break;

                    case 13: // max radiation
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[13,i1] = RP.MaxRadiation.GetValueWithFormat(flxRPoints[13,1].ToString(),"sigfig");
                        }
                        break;

                    case 14: // max average noise
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[14,i1] = RP.MaxAverageNoise.GetValueWithFormat(flxRPoints[14,1].ToString(),"sigfig");
                        }
                        break;

                    case 15: // max peak noise
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[15,i1] = RP.MaxNoise.GetValueWithFormat(flxRPoints[15,1].ToString(),"sigfig");
                        }
                        break;

                    case 16: // max peak annoyance noise
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[16,i1] = RP.MaxNoiseA.GetValueWithFormat(flxRPoints[16,1].ToString(),"sigfig");
                        }
                        break;

                    case 17: // max temperature
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[17,i1] = RP.MaxTemperature.GetValueWithFormat(flxRPoints[17,1].ToString(),"sigfig");
                        }
                        break;

                    case 19: // radiation
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[19, i1] = RP.Radiation.GetValueWithFormat(flxRPoints[19, 1].ToString(), "sigfig");
                        }
                        break;

                    case 20: // average noise
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[20, i1] = RP.AverageNoise.GetValueWithFormat(flxRPoints[20, 1].ToString(), "sigfig");
                        }
                        break;

                    case 21: //  noise
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[21, i1] = RP.Noise.GetValueWithFormat(flxRPoints[21, 1].ToString(), "sigfig");
                        }
                        break;

                    case 22: //  noise annoyance
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[22, i1] = RP.NoiseA.GetValueWithFormat(flxRPoints[22, 1].ToString(), "sigfig");
                        }
                        break;

                    case 23: // temperature
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[23, i1] = RP.Temperature.GetValueWithFormat(flxRPoints[23, 1].ToString(), "sigfig");
                        }
                        break;

                    case 24: // concentration
                        foreach (fswRPoint RP in _rpColln)
                        {
                            i1 += 1;
                            flxRPoints[24, i1] = RP.Concentration.GetValueWithFormat(flxRPoints[24, 1].ToString(), "sigfig");
                        }
                        break;

                }
            }
            else if (e.Col >= 2)
            {
                // find affected rp
                fswRPoint RP = _rpColln.GetRPointName(flxRPoints[0, e.Col].ToString());
                // The point is found by the name in row 0 of the edited column. If no point has
                // that name, the edit is not stored on any point.
                if (RP != null)
                {
                    // update all dependant instances.
                    switch (e.Row)
                    {
                        case 1: // X - Coordinate
                            // The text is passed with the row's current unit. UpdateValue then
                            // rewrites the cell from the stored quantity, so the cell shows what
                            // the point holds after validation, not the raw text that was typed.
                            RP.Location.X.ValidateUnitValue(flxRPoints[1,e.Col].ToString(), flxRPoints[1,1].ToString());
                            grids.UpdateValue(flxRPoints, 1, e.Col, RP.Location.X, flxRPoints[1,1].ToString(), "sigfig");
                            break;

                        case 2: // Y - Coordinate
                            RP.Location.Y.ValidateUnitValue(flxRPoints[2, e.Col].ToString(), flxRPoints[2, 1].ToString());
                            grids.UpdateValue(flxRPoints, 2, e.Col, RP.Location.Y, flxRPoints[2, 1].ToString(), "sigfig");
                            break;

                        case 3: // Z - Coordinate
                            RP.Location.Z.ValidateUnitValue(flxRPoints[3, e.Col].ToString(), flxRPoints[3, 1].ToString());
                            grids.UpdateValue(flxRPoints, 3, e.Col, RP.Location.Z, flxRPoints[3, 1].ToString(), "sigfig");
                            break;

                        case 6: // emissivity
                            RP.Emissivity.ValidateUnitValue(flxRPoints[6, e.Col].ToString(), flxRPoints[6, 1].ToString());
                            grids.UpdateValue(flxRPoints, 6, e.Col, RP.Emissivity, flxRPoints[6, 1].ToString(), "sigfig");
                            break;

                        case 7: // absoptivity
                            RP.Absorbtivity.ValidateUnitValue(flxRPoints[7, e.Col].ToString(), flxRPoints[7, 1].ToString());
                            grids.UpdateValue(flxRPoints, 7, e.Col, RP.Absorbtivity, flxRPoints[7, 1].ToString(), "sigfig");
                            break;

                        case 8: // mass per unit area
                            RP.MassPerUnitArea.ValidateUnitValue(flxRPoints[8, e.Col].ToString(), flxRPoints[8, 1].ToString());
                            grids.UpdateValue(flxRPoints, 8, e.Col, RP.MassPerUnitArea, flxRPoints[8, 1].ToString(), "sigfig");
                            break;

                        case 9: // CP
                            RP.CP.ValidateUnitValue(flxRPoints[9, e.Col].ToString(), flxRPoints[9, 1].ToString());
                            grids.UpdateValue(flxRPoints, 9, e.Col, RP.CP, flxRPoints[9, 1].ToString(), "sigfig");
                            break;

                        case 10: // area ratio
                            RP.AreaRatio.ValidateUnitValue(flxRPoints[10, e.Col].ToString(), flxRPoints[10, 1].ToString());
                            grids.UpdateValue(flxRPoints, 10, e.Col, RP.AreaRatio, flxRPoints[10, 1].ToString(), "sigfig");
                            break;

                        case 11: // initial temperature
                            RP.InitialTemperature.ValidateUnitValue(flxRPoints[11, e.Col].ToString(), flxRPoints[11, 1].ToString());
                            grids.UpdateValue(flxRPoints, 11, e.Col, RP.InitialTemperature, flxRPoints[11, 1].ToString(), "sigfig");
                            break;

                        case 13: // max radiation
                            // The limit rows 13 to 17 pass an extra true to ValidateUnitValue,
                            // which the property rows 1 to 11 do not.
                            RP.MaxRadiation.ValidateUnitValue(flxRPoints[13, e.Col].ToString(), flxRPoints[13, 1].ToString(), true);
                            grids.UpdateValue(flxRPoints, 13, e.Col, RP.MaxRadiation, flxRPoints[13, 1].ToString(), "sigfig");
                            break;

                        case 14: // max average noise
                            RP.MaxAverageNoise.ValidateUnitValue(flxRPoints[14, e.Col].ToString(), flxRPoints[14, 1].ToString(), true);
                            grids.UpdateValue(flxRPoints, 14, e.Col, RP.MaxAverageNoise, flxRPoints[14, 1].ToString(), "sigfig");
                            break;

                        case 15: // max noise
                            RP.MaxNoise.ValidateUnitValue(flxRPoints[15, e.Col].ToString(), flxRPoints[15, 1].ToString(), true);
                            grids.UpdateValue(flxRPoints, 15, e.Col, RP.MaxNoise, flxRPoints[15, 1].ToString(), "sigfig");
                            break;

                        case 16: // max noise annoyance factor
                            RP.MaxNoiseA.ValidateUnitValue(flxRPoints[16, e.Col].ToString(), flxRPoints[16, 1].ToString(), true);
                            grids.UpdateValue(flxRPoints, 16, e.Col, RP.MaxNoiseA, flxRPoints[16, 1].ToString(), "sigfig");
                            break;

                        case 17: // max temperature
                            RP.MaxTemperature.ValidateUnitValue(flxRPoints[17, e.Col].ToString(), flxRPoints[17, 1].ToString(), true);
                            grids.UpdateValue(flxRPoints, 17, e.Col, RP.MaxTemperature, flxRPoints[17, 1].ToString(), "sigfig");
                            break;

                    }

                    // update view
                    RP.UpdateView(_rpColln, globals.fswUpdateViewEnum.uvData);
                    // Both the data and status views are refreshed, because a changed input can
                    // change whether the point reports itself ready in row 25.
                    RP.UpdateView(_rpColln, globals.fswUpdateViewEnum.uvStatus);
                }
            }
        }
        catch (Exception ex)
        {
            // The message is prefixed with the handler name, so the source of the error can still
            // be seen after the wrap.
            throw new ErrorHandling.fsexFlaresimException("flxRPoints_AfterEdit:", ex);
        }
    }

    /// <summary>
    /// Double-clicking a point's cell in row 27 opens the colour picker. The column range runs from
    /// 2 to Count() + 1. For example, with 3 points, columns 2 to 4 respond and columns 0, 1 and 5
    /// do not.
    /// </summary>
    private void flxRPoints_DoubleClick(object sender, EventArgs e)
    {
        // colour cell selected.
        if (flxRPoints.RowSel == 27 & flxRPoints.ColSel > 1 & flxRPoints.ColSel < (_rpColln.Count() + 2))
        {
            int col = flxRPoints.ColSel;
            int i1 = 1;

            // find rpoint
            foreach (fswRPoint RP in _rpColln)
            {
                    // The collection is walked with the same counter as the rest of the form, so
                    // the point whose index is col is the one shown in the clicked column.
                    i1 += 1;
                    if (i1 == col)
                    {
                        // set colour dialog
                        _colorDlg.SelectedColor = Color.FromName(RP.ColourName);

                        // show dialog
                        if (_colorDlg.ShowDialog() == DialogResult.OK)
                        {
                           RP.ColourName = _colorDlg.SelectedColor.Name;
                           UpdateCellColour(col, RP);
                           // Every view of the owning case is refreshed with the results flag, so
                           // other displays can use the new colour.
                           RP.GetCase().UpdateAllViews(globals.fswUpdateViewEnum.uvResults);
                        }
                    }
            }
        }
    }

    /// <summary>
    /// Applies a new cell style to the point's colour cell in row 27, so only that cell's
    /// background changes.
    /// </summary>
    public void UpdateCellColour(int Col, fswRPoint rp)
    {
        flxRPoints.GetCellRange(27, Col).StyleNew.BackColor = Color.FromName(rp.ColourName);
    }

    /// <summary>
    /// The column count is the number of points plus the label and unit columns. For example, 3
    /// points gives 5 columns, and columns 2 to 4 are sized and made editable.
    /// </summary>
    public void UpdateColumns(int NoCols)
    {
        // sort out columns.
        flxRPoints.Cols.Count = NoCols + 2;
        for (int i = 2; i < NoCols + 2; i++)
        {
            flxRPoints.Cols[i].Width = (int)(100 * grids.ColSizeRatio);
            flxRPoints.Cols[i].AllowEditing = true;
        }
    }

    /// <summary>
    /// Rewrites the unit symbols and every point's input and limit values. If called from another
    /// thread, it queues itself on the UI thread and returns at once, before the grid has changed.
    /// </summary>
    public void UpdateData_Summary()
    {
        // requires for Status update
        if (flxRPoints.InvokeRequired)
        {
            // update coln on form load.
            this.BeginInvoke(new UpdateDataDelegate(this.UpdateData_Summary)); return;
        }

        // update unit text
        flxRPoints[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
        // Unit cells are written before the values, because each UpdateValue call below reads its
        // row's unit from column 1.
        flxRPoints[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
        flxRPoints[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

        flxRPoints[6, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
        flxRPoints[7, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
        flxRPoints[8, 1] = fswFlaresim.UnitMgr.MassPerArea.InterfaceUnit.Symbol;
        flxRPoints[9, 1] = fswFlaresim.UnitMgr.MassCP.InterfaceUnit.Symbol;
        flxRPoints[10, 1] = fswFlaresim.UnitMgr.UnitLess.InterfaceUnit.Symbol;
        flxRPoints[11, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;

        flxRPoints[13, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
        flxRPoints[14, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
        flxRPoints[15, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
        flxRPoints[16, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
        flxRPoints[17, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;

        // now update receptor points
        int i1 = 1;
        // The column counter starts at 1 and is increased before use, so the point columns start
        // at 2.
        foreach (fswRPoint RP in _rpColln)
        {
            i1 += 1;

            flxRPoints[0,i1] = RP.Name;

            grids.UpdateValue(flxRPoints, 1, i1, RP.Location.X, flxRPoints[1,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 2, i1, RP.Location.Y, flxRPoints[2,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 3, i1, RP.Location.Z, flxRPoints[3,1].ToString(), "sigfig");
            // The reference point is shown as its name only, and BeforeEdit makes this row
            // read-only.
            flxRPoints[4,i1] = RP.Location.ReferencePoint.Name;

            grids.UpdateValue(flxRPoints, 6, i1, RP.Emissivity, flxRPoints[6,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 7, i1, RP.Absorbtivity, flxRPoints[7,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 8, i1, RP.MassPerUnitArea, flxRPoints[8,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 9, i1, RP.CP, flxRPoints[9,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 10, i1, RP.AreaRatio, flxRPoints[10,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 11, i1, RP.InitialTemperature, flxRPoints[11,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 13, i1, RP.MaxRadiation, flxRPoints[13,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 14, i1, RP.MaxAverageNoise, flxRPoints[14,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 15, i1, RP.MaxNoise, flxRPoints[15,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 16, i1, RP.MaxNoiseA, flxRPoints[16,1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 17, i1, RP.MaxTemperature, flxRPoints[17,1].ToString(), "sigfig");

            // set colour of cell
            UpdateCellColour(i1, RP);
        }
    }

    /// <summary>
    /// Refreshes the result rows 19 to 24 in the same layout as the input rows. It queues itself on
    /// the UI thread in the same way as UpdateData_Summary.
    /// </summary>
    public void UpdateResults_Summary()
    {
        // requires for Status update
        if (flxRPoints.InvokeRequired)
        {
            // update coln on form load.
            this.BeginInvoke(new UpdateResultsDelegate(this.UpdateResults_Summary)); return;
        }

        // update unit text
        flxRPoints[19, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
        flxRPoints[20, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
        flxRPoints[21, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
        flxRPoints[22, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
        flxRPoints[23, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
        flxRPoints[24, 1] = fswFlaresim.UnitMgr.MoleFraction.InterfaceUnit.Symbol;

        // now update receptor points
        int i1 = 1;
        // Each point's results go into its own column in enumeration order, matching the input
        // rows above.
        foreach (fswRPoint RP in _rpColln)
        {
            i1 += 1;

            grids.UpdateValue(flxRPoints, 19, i1, RP.Radiation, flxRPoints[19, 1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 20, i1, RP.AverageNoise, flxRPoints[20, 1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 21, i1, RP.Noise, flxRPoints[21, 1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 22, i1, RP.NoiseA, flxRPoints[22, 1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 23, i1, RP.Temperature, flxRPoints[23, 1].ToString(), "sigfig");
            grids.UpdateValue(flxRPoints, 24, i1, RP.Concentration, flxRPoints[24, 1].ToString(), "sigfig");

        }
    }

    #endregion Summary tab


    #region Dynamics Tab

    /// <summary>
    /// Fills the variable selector with seven variable names in column 0, below a header row. These
    /// names are compared with DynamicResultVar and passed to it, so changing them changes which
    /// variable the tab selects.
    /// </summary>
    private void InitialiseDynamics()
    {
        // resize variable grid.
        grids.UpdateSize(flxVarSelect, false);

        // set headings
        flxVarSelect.Rows[0].Style = grids.HeaderStyle;

        flxVarSelect[0, 0] = "Variable"; flxVarSelect[0, 1] = "Select";

        flxVarSelect[1, 0] = "Radiation";
        flxVarSelect[2, 0] = "Temperature";
        flxVarSelect[3, 0] = "Noise";
        flxVarSelect[4, 0] = "NoiseA";
        flxVarSelect[5, 0] = "Average Noise";
        flxVarSelect[6, 0] = "Concentration";
        flxVarSelect[7, 0] = "Thermal Dose";
    }

    /// <summary>
    /// Only selections that start in column 1 (the Select column) are allowed.
    /// </summary>
    private void flxVarSelect_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
    {
        // prevent changes to any but col 1
        if (e.NewRange.c1 != 1)
        {
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Column 0 holds fixed names and cannot be edited.
    /// </summary>
    private void flxVarSelect_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
        // prevent changes to any but col 1
        if (e.Col != 1)
        {
            e.Cancel = true; return;
        }
    }

    /// <summary>
    /// Only a checked box sends its variable name for validation. Unchecking a box does nothing
    /// here, and the next refresh ticks whichever row matches the stored variable.
    /// </summary>
    private void flxVarSelect_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
        // prevent changes to any but col 1
        if (e.Col != 1 || e.Row == 0)
        {
            e.Cancel = true; return;
        }

        // validate output var.
        if ((bool)flxVarSelect[e.Row, 1])
        {
            // The row's label text is the value passed to ValidateString.
            _rpColln.DynamicResultVar.ValidateString(flxVarSelect[e.Row, 0].ToString());
        }

    }

    /// <summary>
    /// Sets the radio buttons and variable ticks from the collection, then shows the table, the
    /// chart, or neither.
    /// </summary>
    private void UpdateResults_Dynamics()
    {
        // This runs inside UpdateData or UpdateResults, where `_inupdate` is set, so these
        // assignments do not write back to DynamicOutputPlot.
        rbTable.Checked = !_rpColln.DynamicOutputPlot.Value;
        rbPlot.Checked = _rpColln.DynamicOutputPlot.Value;

        // check selections.
        for (int i = 1; i < 8; i++)
        {
            // Rows 1 to 7 are compared by their text. A row is ticked only when its name equals
            // the stored variable, and if nothing matches, every row is left unticked.
            if (flxVarSelect[i, 0].ToString() == _rpColln.DynamicResultVar.Value)
                flxVarSelect[i, 1] = true;
            else
                flxVarSelect[i, 1] = false;
        }

        // display only if dynamics calcs have been undertaken.
        if (!_rpColln.GetCase().CalcOptions.DynamicsCalcs.Value || !_rpColln.ResultsOK())
        {
            // Both result views are hidden when dynamics calculations are switched off for the
            // case or the collection reports that its results are not OK.
            flxResults.Visible = false;
            ch2Chart.Visible = false;
            return;
        }


        if (!_rpColln.DynamicOutputPlot.Value)
        {
            // show tabular results.
            flxResults.Visible = true;
            ch2Chart.Visible = false;
            UpdateResultsTable();
            return;
        }

        // show plotted results.
        flxResults.Visible = false;
        // The chart is shown only when CreatePlot reports success. Otherwise both result views
        // stay hidden.
        ch2Chart.Visible = (_rpColln.CreatePlot(ch2Chart)) ? true : false;
    }

    /// <summary>
    /// Rows 0 to 2 hold headings: point name, variable and unit. Time-step values start at row 3.
    /// Column 0 holds the times and each later column holds one active point.
    /// </summary>
    private void UpdateResultsTable()
    {
        // count actual receptor points.
        flxResults.Cols.DefaultSize = (int)(110 * grids.ColSizeRatio);
        grids.UpdateRowSize(flxResults);
        // The row count is the time steps plus 4. For example, 10 steps gives rows 0 to 13, and
        // the loops below fill rows 3 up to 3 plus that point's DynNumTimeSteps minus 1.
        flxResults.Rows.Count = 4 + _rpColln.GetCase().CalcOptions.TimeSteps.Value;
        // Space is made for every active point, but a point whose results are null or empty gets
        // no column. Any columns at the end that are not needed stay blank.
        flxResults.Cols.Count = 1 + _rpColln.ActiveRPointCount;

        // set headings
        flxResults.Rows[0].Style = grids.CentredHeaderStyle;
        flxResults.Rows[1].Style = grids.CentredHeaderStyle;
        flxResults.Rows[2].Style = grids.CentredHeaderStyle;
        for (int i = 3; i < flxResults.Rows.Count; i++)
        { flxResults.Rows[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter; }

        flxResults[1, 0] = "Time";
        flxResults[2, 0] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;

        // now add results.
        int j;
        int col = 0;
        dnumResultArray resultT = null;
        dnumResultArray results = null;

        foreach (fswRPoint RP in _rpColln)
        {
            if (RP.IsActive)
            {
                // get the times for the output.
                if (col == 0)
                {
                    // Times are read only while col is still 0, from the first active point. Once
                    // they are written, col moves to 1, so later points do not overwrite them.
                    resultT = RP.DynTime;
                    if (resultT != null)
                    {
                        resultT.SetInterfaceUnit();
                        // add times to the columns
                        j = 3;
                        for (int i = 0; i < RP.DynNumTimeSteps; i++)
                        {
                            flxResults[j, 0] = resultT[i];
                            j += 1;
                        }

                        col += 1;
                    }
                }

                // collect results.
                results = RP.GetResults(_rpColln.DynamicResultVar.Value);
                // A point is skipped when its results are null or empty, so col only advances for
                // points that have data.
                if (results != null)
                {
                    if (!results.IsEmpty)
                    {
                        results.SetInterfaceUnit();
                        // add titles to the columns
                        flxResults[0,col] = RP.Name;
                        flxResults[1,col] = _rpColln.DynamicResultVar.Value;
                        flxResults[2,col] = results.Quantity.InterfaceUnit.Symbol;

                        // add values to the columns
                        j = 3;
                        for (int i = 0; i < RP.DynNumTimeSteps; i++)
                        {
                            flxResults[j, col] = results.GetInterfaceValue(i, "sigfig");
                            j += 1;
                        }

                        col += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both radio buttons share this handler. It writes to the collection only when the checked
    /// button differs from the stored DynamicOutputPlot value, and it does nothing during an update
    /// from code.
    /// </summary>
    private void rbTable_CheckedChanged(object sender, EventArgs e)
    {
        if (!_inupdate)
        {
            fswFlaresim.LastFocus = this.grpResultSelect;
            // Setting SpecifiedValue records the user's choice of table or plot on the collection.
            if (rbTable.Checked && _rpColln.DynamicOutputPlot.Value)
            {
                _rpColln.DynamicOutputPlot.SpecifiedValue = false;
            }
            else if (rbPlot.Checked && !_rpColln.DynamicOutputPlot.Value)
            {
                _rpColln.DynamicOutputPlot.SpecifiedValue = true;
            }
        }

    }

    #endregion Dynamics Tab


    #region References

    /// <summary>
    /// Joins the names of the case's locations with "|". For example, locations A, B and C give
    /// "A|B|C", and a case with no locations leaves an empty string.
    /// </summary>
    public void UpdateReferences()
    {
        // add locations
        _locationText = "";
        int i = 1;
        foreach (fswLocation LC in _rpColln.GetCase().Locations)
        {
            i += 1;
            // The counter reaches 2 only on the first location, which is written without a leading
            // separator.
            if (i == 2)
            {
                _locationText = LC.Name;
            }
            else
            {
                _locationText += "|" + LC.Name;
            }
        }

    }

    #endregion


    #region Status

    /// <summary>
    /// Writes each point's status into row 25 of its own column. It queues itself on the UI thread
    /// when called from another thread.
    /// </summary>
    public void UpdateStatus()
    {
        if (flxRPoints.InvokeRequired)
        {
            // update grid on form load.
            this.BeginInvoke(new UpdateStatusDelegate(this.UpdateStatus)); return;
        }

        int c = 1;
        foreach (fswRPoint RP in _rpColln)
        {
            c += 1;
            // The range covers a single cell, so both the text and the style apply to that point's
            // status cell only.
            C1.Win.C1FlexGrid.CellRange cg = flxRPoints.GetCellRange(25, c, 25, c);

            // Inactive is checked first, so an inactive point shows Ignored even if it would
            // otherwise report itself as ready.
            if (!RP.IsActive)
            {
                // target not included in analysis.
                cg.Data = globals.IgnoredText;
                cg.Style = grids.StatusStyle("Ignored");

            }
            else if (RP.IsReady())
            {
                cg.Style = grids.StatusStyle("Complete");
                cg.Data = globals.CompleteText;
            }
            else
            {
                cg.Style = grids.StatusStyle("InComplete");
                cg.Data = globals.InCompleteText;
            }
        }
    }

    // update all if status is OK
    public void UpdateData()
    {
        // The flag stays set while the selected tab refreshes, so radio button changes made by
        // UpdateResults_Dynamics are not treated as user input.
        _inupdate = true;
        // The tab is chosen by its control name. Only the selected tab is refreshed, and the help
        // keyword is switched to match it.
        switch (tcRPoints.TabPages[tcRPoints.SelectedIndex].Name)
        {
            case "tcpSummary":
                hlpFile.SetHelpKeyword(this, "1360");
                this.UpdateData_Summary();
                break;

            case "tcpDynamics":
                hlpFile.SetHelpKeyword(this, "1361");
                this.UpdateResults_Dynamics();
                break;
        }
        // The flag is cleared only after the refresh returns.
        _inupdate = false;
    }

    // update all if status is OK
    public void UpdateResults()
    {
        // Same guard as UpdateData. On the Dynamics tab both methods call UpdateResults_Dynamics.
        _inupdate = true;
        switch (tcRPoints.TabPages[tcRPoints.SelectedIndex].Name)
        {
            case "tcpSummary":
                hlpFile.SetHelpKeyword(this, "1360");
                this.UpdateResults_Summary();
                break;

            case "tcpDynamics":
                hlpFile.SetHelpKeyword(this, "1361");
                this.UpdateResults_Dynamics();
                break;
        }
        _inupdate = false;
    }

    /// <summary>
    /// When the user closes the window, the close is cancelled and the form is hidden instead. The
    /// same instance, its grids and its colour picker stay alive and can be shown again. Closes for
    /// other reasons go ahead.
    /// </summary>
    private void viewRPoints_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The close reason is compared by its enum name as text.
        if (e.CloseReason.ToString() == "UserClosing")
        {
            e.Cancel = true;
            this.Hide();
        }
    }

    #endregion Status


    #region Button Clicks

    /// <summary>
    /// Exports the whole Summary grid, including the label, unit, status and colour rows.
    /// </summary>
    private void btnExport_Click(object sender, EventArgs e)
    {
        grids.SaveGrid(flxRPoints);
    }

    /// <summary>
    /// Both data and results are refreshed for the newly selected tab, because only the visible tab
    /// was updated while the other one was hidden.
    /// </summary>
    private void tcRPoints_SelectedIndexChanged(object sender, EventArgs e)
    {
        // upddate forms, as actions not neccesarily updated accross forms.
        this.UpdateData();
        this.UpdateResults();
    }

    /// <summary>
    /// The export follows the stored plot flag rather than which view is visible, so a hidden table
    /// or chart can still be saved.
    /// </summary>
    private void btnExportDynamics_Click(object sender, EventArgs e)
    {
        if (!_rpColln.DynamicOutputPlot.Value)
            grids.SaveGrid(flxResults);
        else
            grids.SaveChart(ch2Chart);
    }

    #endregion


}


}
