/*
 * Lets the user edit how one isopleth type is drawn on a plot, through three grid tabs for plot
 * details, contour levels and text fonts. SetIsopleth binds the form to a viewIsopleth2, takes its
 * fswIsoPlotOptions and contour array, places the window beside the object's view and fills the
 * grid of the visible tab. Each AfterEdit, DoubleClick or Leave handler writes the changed value
 * straight into the shared _curOpts or _conSet objects and then calls _isoView.UpdatePlot. Most of
 * them also refill the grid from those objects, so the cells show stored values rather than raw
 * input. The BeforeSelChange and BeforeEdit handlers keep header and label cells from being
 * selected or edited. SetIsopleth must run before any handler, since they all read _isoView and
 * _curOpts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Flaresim.ErrorHandling;
using C1.Win.C1FlexGrid;

namespace Flaresim.FlaresimImage
{
    public partial class viewIsoCustomise2 : Form 
    {
        /// <summary>
        /// The plot view being customised; its UpdatePlot redraws after each change and its
        /// DeleteIsoCustomise is called when this form closes.
        /// </summary>
        private viewIsopleth2 _isoView;
        private fswObj _curObj;
        /// <summary>
        /// Contour levels from _curOpts.Contour. Rows 2 to 11 of flxContourProps map to indices 0
        /// to 9 as row minus 2, and edits are written into these elements directly.
        /// </summary>
        private fswIsoPlotOptions.isoContour[] _conSet;
        private fswIsoPlotOptions _curOpts;
        /// <summary>
        /// Isopleth type index given to SetIsopleth; it selects the options read from the view and
        /// is passed back to the object in btnUpdateAll_Click.
        /// </summary>
        private int _curIsoIndex;
        private string _isoTypeString;
        /// <summary>
        /// Unit symbol of the first contour value, offered as the only combo choice in the contour
        /// unit cell.
        /// </summary>
        private string _unitText;
        /// <summary>
        /// One colour picker reused by both colour grids.
        /// </summary>
        viewColorPicker _colorDlg;
        /// <summary>
        /// True while UpdateData_Details writes the checkbox and text box, so
        /// cbFillContours_CheckedChanged does not store the value back or redraw.
        /// </summary>
        private bool _inupdate;

        public viewIsoCustomise2()
        {
            // The help namespace is set only here and points the provider at the application help
            // file; the navigator and keyword repeat what InitializeComponent set.
            InitializeComponent();
            _colorDlg = new viewColorPicker();
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "2602");
        }

        private void viewIsoCustomise_Load(object sender, EventArgs e)
        {
            //header
            grids.UpdateSize(flxDetails, false); 
            // Writes header styles and fixed row labels only; cell values come later from the
            // UpdateData_ methods. In flxDetails, column 0 is the label, 1 the show flag, 2 the
            // colour swatch, 3 a caption for column 4, and 4 the number.
            CellRange header = flxDetails.GetCellRange(0, 0, 0, 4); 
            header.Style = grids.HeaderStyle;
            // col 0
            flxDetails[1, 0] = "Grid";
            // Flame, Stack and Tip rows all show and set the single FlareDisplay flag.
            flxDetails[2, 0] = "Flame";
            flxDetails[3, 0] = "Stack";
            flxDetails[4, 0] = "Tip";
            flxDetails[5, 0] = "Shield";
            flxDetails[6, 0] = "Receptor Points";
            flxDetails[7, 0] = "Legend Thickness";
            //col 3
            flxDetails[1, 3] = "No. Lines";
            flxDetails[2, 3] = "Thickness";
            flxDetails[3, 3] = "Thickness";
            flxDetails[4, 3] = "Thickness";
            flxDetails[5, 3] = "Thickness";
            flxDetails[6, 3] = "Thickness";
            flxDetails[7, 3] = "Thickness";

            // contours
            grids.UpdateSize(flxContourProps, false); 
            // The contour grid has two fixed rows. The header style covers rows 0 and 1, but cell
            // (1,0) holds the unit and stays editable through the selection and edit handlers.
            header = flxContourProps.GetCellRange(0, 0, 1, 4);
            header.Style = grids.HeaderStyle;

            // text
            grids.UpdateSize(flxPlotText, false);
            // In flxPlotText, column 1 is the show flag, column 2 a sample in the stored font, and
            // column 3 the spacing.
            header = flxPlotText.GetCellRange(0, 0, 0, 3);
            header.Style = grids.HeaderStyle;
            flxPlotText[1, 0] = "Title";
            flxPlotText[2, 0] = "Description";
            flxPlotText[3, 0] = "Scale";
            flxPlotText[4, 0] = "X-Axis";
            flxPlotText[5, 0] = "Y-Axis";
            flxPlotText[6, 0] = "Legend Data";
            flxPlotText[7, 0] = "Legend Description";
        }

        public void SetIsopleth(viewIsopleth2 IsoView, int IsoType)
        {
            // The fields must be set in this order, because UpdateData reads _curOpts and _conSet.
            _isoView = IsoView;
            _curObj = _isoView.TheObj;
            _isoTypeString = _isoView.Description;
            _curIsoIndex = IsoType;
            _curOpts = (fswIsoPlotOptions)_isoView.TheIso.GetIsoOptions(IsoType);
            _conSet = _curOpts.Contour;
            // Reads the first contour, so the options must hold at least one; the contour tab
            // reads ten.
            _unitText = _conSet[0].Value.InterfaceUnitSymbol; 
            //--- update all the grids to start
            this.Text = _curObj.Name + ":" + _isoTypeString; 
            // PositionWindow may show the form, and the grids are filled after that.
            PositionWindow();
            UpdateData(); 
        }

        /// <summary>
        /// Places the form next to the object's view. If there is no object or no view, it neither
        /// moves nor shows the form.
        /// </summary>
        public void PositionWindow()
        {
            if (_curObj != null)
            {
                Form objView = (Form)_curObj.GetView();
                if (objView != null)
                {
                    // Hidden and shown again so the form appears at the new location.
                    this.Hide();
                    Point pt = new Point();
                    // Over a maximized view the form sits 10 pixels inside the view's top-left
                    // corner.
                    if (objView.WindowState == FormWindowState.Maximized)
                    {
                        pt.X = objView.Left + 10;
                        pt.Y = objView.Top + 10;
                    }
                    else
                    {
                        pt.X = objView.Left + objView.Width + 1;
                        // A view with Left 400 and Width 300 gives X 701. With a form 320 wide and
                        // a main window 1000 wide, 701 + 320 = 1021 > 1000, so X becomes 400 - 320
                        // - 1 = 79, to the left of the view.
                        if (pt.X + this.Width > fswFlaresim.MainWindow.Width)
                        {
                            pt.X = objView.Left - this.Width - 1;
                        }
                        pt.Y = objView.Top;
                    }
                    this.Location = pt;
                    this.Show();
                }
            }
        }

        private void viewIsoCustomise_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Lets the view drop its reference to this form.
            _isoView.DeleteIsoCustomise();
        }

        /// <summary>
        /// Refills the plot details tab from _curOpts. Edits and colour changes call it after
        /// UpdatePlot, so the rows show stored values.
        /// </summary>
        private void UpdateData_Details()
        {
            //plot details tab
            //col 1
            flxDetails[1, 1] = _curOpts.GridDisplay;
            // One flag fills three rows, so after editing any one of them this refresh makes the
            // other two match.
            if (_curOpts.FlareDisplay)
            {
                flxDetails[2, 1] = true;
                flxDetails[3, 1] = true;
                flxDetails[4, 1] = true;
            }
            else
            {
                flxDetails[2, 1] = false;
                flxDetails[3, 1] = false;
                flxDetails[4, 1] = false;
            }
            flxDetails[5, 1] = _curOpts.ShieldDisplay;
            flxDetails[6, 1] = _curOpts.RPointsDisplay;
            flxDetails[7, 1] = _curOpts.LegendThickToggle;

            //col 2
            flxDetails.GetCellRange(1, 2).StyleNew.BackColor = _curOpts.GridBackColour;
            flxDetails.GetCellRange(2, 2).StyleNew.BackColor = _curOpts.FlameColour;
            flxDetails.GetCellRange(3, 2).StyleNew.BackColor = _curOpts.StackColour;
            flxDetails.GetCellRange(4, 2).StyleNew.BackColor = _curOpts.TipColour;
            flxDetails.GetCellRange(5, 2).StyleNew.BackColor = _curOpts.ShieldColour;

            //col 4 lines thick values
            flxDetails[1, 4] = _curOpts.GridLines;
            flxDetails[2, 4] = _curOpts.FlameThick;
            flxDetails[3, 4] = _curOpts.StackThick;
            flxDetails[4, 4] = _curOpts.TipThick;
            flxDetails[5, 4] = _curOpts.ShieldThick;
            flxDetails[6, 4] = _curOpts.RPointsThick;
            flxDetails[7, 4] = _curOpts.LegendThick;
            
            // Every number cell in column 4 gets the specified-input status colour.
            grids.SetStatusColour(flxDetails, 1, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 2, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 3, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 4, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 5, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 6, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 7, 4, globals.StatusEnum.dnsSpecified);
            
            // Setting Checked raises CheckedChanged, and the flag makes that handler do nothing.
            _inupdate = true;
            cbFillContours.Checked = _curOpts.FillContours;     
            tbFillTransparency.Text = generics.ExtendedFormatInt(_curOpts.FillTransparency.Value);     
            _inupdate = false;
        }

        /// <summary>
        /// Refills the contour tab from _conSet. The unit cell is reset from the first contour's
        /// interface unit each time, and every value row is shown in that unit.
        /// </summary>
        private void UpdateData_Contours()
        { 
            // contours
            flxContourProps[1, 0] = _conSet[0].Value.InterfaceUnitSymbol; 
            // Exactly ten contours are read, so _conSet needs at least ten elements.
            for (int i = 0; i < 10; i++)
            {
                grids.UpdateValue(flxContourProps, i + 2, 0, _conSet[i].Value, flxContourProps[1, 0].ToString(), "sigfig");
                // The show flag is derived from the line width: width 0 means hidden, and any
                // other width means shown.
                if (_conSet[i].LineWidth == 0)
                { flxContourProps[i + 2, 1] = false; }
                else { flxContourProps[i + 2, 1] = true; }
                flxContourProps.GetCellRange(i + 2, 2).StyleNew.BackColor = _conSet[i].Colour;
                flxContourProps[i + 2, 2] = ""; //this is to hide the flexgrid text entry box...
                flxContourProps[i + 2, 3] = _conSet[i].LineWidth;
                // Converts the stored line style number to its name, which is one of the names
                // offered by the column 4 combo.
                flxContourProps[i + 2, 4] = fswIsoPlotOptions.GetLineStyleStringFromInt(_conSet[i].LineStyle);
            }            
        }

        /// <summary>
        /// Refills the text tab from _curOpts. Scale and Legend Data have no show option, and those
        /// two and Legend Description have no spacing option. Their cells are always true or 0 and
        /// get the fixed-input status colour.
        /// </summary>
        private void UpdateData_Text()
        {
            //col1
            flxPlotText[1, 1] = _curOpts.TitleDisplay;
            flxPlotText[2, 1] = _curOpts.DescDisplay;
            flxPlotText[3, 1] = true;
            flxPlotText[4, 1] = _curOpts.XAxisDisplay;
            flxPlotText[5, 1] = _curOpts.YAxisDisplay;
            flxPlotText[6, 1] = true;
            flxPlotText[7, 1] = _curOpts.LegDescDisplay;

            //col3
            flxPlotText[1, 3] = _curOpts.TitleSpace;
            flxPlotText[2, 3] = _curOpts.DescSpace;
            flxPlotText[3, 3] = 0;
            flxPlotText[4, 3] = _curOpts.XAxisSpace;
            flxPlotText[5, 3] = _curOpts.YAxisSpace;
            flxPlotText[6, 3] = 0;
            flxPlotText[7, 3] = 0;

            // set the status colours
            grids.SetStatusColour(flxPlotText, 1, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 2, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 3, 3, globals.StatusEnum.dnsFixInput);
            grids.SetStatusColour(flxPlotText, 4, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 5, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 6, 3, globals.StatusEnum.dnsFixInput);
            grids.SetStatusColour(flxPlotText, 7, 3, globals.StatusEnum.dnsFixInput);

            // sample text
            Font ft;
            // Each sample cell gets a new Font built from the stored name, size and style string.
            // Scale and legend have no style setting, so they use Regular.
            ft = new Font(_curOpts.TitleFont, (float)_curOpts.TitleFontSize, generics.GetFontStyle(_curOpts.TitleFontStyle));
            flxPlotText.GetCellRange(1, 2).StyleNew.Font = ft;
            flxPlotText[1, 2] ="Sample Text";
            ft = new Font(_curOpts.DescFont, (float)_curOpts.DescFontSize, generics.GetFontStyle(_curOpts.DescFontStyle));
            flxPlotText.GetCellRange(2, 2).StyleNew.Font = ft;
            flxPlotText[2, 2] ="Sample Text";
            ft = new Font(_curOpts.ScaleFont, (float)_curOpts.ScaleFontSize, FontStyle.Regular);
            flxPlotText.GetCellRange(3, 2).StyleNew.Font = ft;
            flxPlotText[3, 2] ="Sample Text";
            ft = new Font(_curOpts.XAxisFont, (float)_curOpts.XAxisFontSize, generics.GetFontStyle(_curOpts.XAxisFontStyle));
            flxPlotText.GetCellRange(4, 2).StyleNew.Font = ft;
            flxPlotText[4, 2] ="Sample Text";
            ft = new Font(_curOpts.YAxisFont, (float)_curOpts.YAxisFontSize, generics.GetFontStyle(_curOpts.YAxisFontStyle));
            flxPlotText.GetCellRange(5, 2).StyleNew.Font = ft;
            flxPlotText[5, 2] = "Sample Text";
            ft = new Font(_curOpts.LegendFont, (float)_curOpts.LegendFontSize, FontStyle.Regular);
            flxPlotText.GetCellRange(6, 2).StyleNew.Font = ft;
            flxPlotText[6, 2] ="Sample Text";
            ft = new Font(_curOpts.LegDescFont, (float)_curOpts.LegDescFontSize, generics.GetFontStyle(_curOpts.LegDescFontStyle));
            flxPlotText.GetCellRange(7, 2).StyleNew.Font = ft;
            flxPlotText[7, 2] = "Sample Text";
        }

        public void UpdateData()
        {
            // Only the visible tab's grid is filled; switching tabs calls this again through
            // tcPlotCustomise_SelectedIndexChanged. Indexes 0 to 2 follow the order the pages were
            // added, which is details, contour, text, and the help keyword follows the tab.
            switch (tcPlotCustomise.SelectedIndex)
            {
                case 0:
                    hlpFile.SetHelpKeyword(this, "2603");
                    UpdateData_Details();
                    break;
                case 1:
                    hlpFile.SetHelpKeyword(this, "2604");
                    UpdateData_Contours();
                    break;
                case 2:
                    hlpFile.SetHelpKeyword(this, "2605");
                    UpdateData_Text();
                    break;
            }
        }

        private void flxDetails_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Blocks the header row and the caption columns 0 and 3, leaving columns 1, 2 and 4 of
            // rows 1 to 7. Only the top-left cell of the new range is checked.
            if (e.NewRange.r1 == 0) { e.Cancel = true; return; }
            if ((e.NewRange.c1 == 0) || (e.NewRange.c1 == 3)) { e.Cancel = true; }
        }

        private void flxDetails_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Colour cells change only through the picker opened by a double click.
            if (e.Col == 2) e.Cancel = true;
        }

        /// <summary>
        /// The casts rely on column 1 holding bool and column 4 holding int. Any exception here,
        /// cast or otherwise, is rethrown wrapped in fsexFlaresimException.
        /// </summary>
        private void flxDetails_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1: //gridDsiplay
                            _curOpts.GridDisplay = (bool)flxDetails[1, 1];
                            break;
                        case 2: //flame all three
                        case 3:
                        case 4:
                            // Any of the three flame rows sets the shared flag from its own cell.
                            _curOpts.FlareDisplay = (bool)flxDetails[e.Row, 1];
                            break;
                        case 5: //shields
                            _curOpts.ShieldDisplay = (bool)flxDetails[5, 1];
                            break;
                        case 6: //Nominal Conditions Reference Points
                            _curOpts.RPointsDisplay = (bool)flxDetails[6, 1];
                            break;
                        case 7: //Legend Thickness
                            _curOpts.LegendThickToggle = (bool)flxDetails[7, 1];
                            break;
                    }
                }

                if (e.Col == 4)
                {
                    switch (e.Row)
                    {
                        case 1: //grid lines
                            _curOpts.GridLines = (int)flxDetails[1, 4];
                            break;
                        case 2:
                            _curOpts.FlameThick = (int)flxDetails[2, 4];
                            break;
                        case 3:
                            _curOpts.StackThick = (int)flxDetails[3, 4];
                            break;
                        case 4:
                            _curOpts.TipThick = (int)flxDetails[4, 4];
                            break;
                        case 5:
                            _curOpts.ShieldThick = (int)flxDetails[5, 4];
                            break;
                        case 6:
                            _curOpts.RPointsThick = (int)flxDetails[6, 4];
                            break;
                        case 7:
                            _curOpts.LegendThick = (int)flxDetails[7, 4];
                            break;
                    }
                }

                // Redraws first, then refills the grid, so the other two flame rows take on the
                // new flag.
                _isoView.UpdatePlot(); 
                UpdateData_Details(); 
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void flxDetails_DoubleClick(object sender, EventArgs e)
        {
            // Only colour cells in rows 1 to 5 open the picker; rows 6 and 7 have no colour.
            if ((flxDetails.ColSel == 2) && (flxDetails.RowSel > 0) && (flxDetails.RowSel < 6))
            {
                _colorDlg.SelectedColor = _conSet[flxDetails.RowSel-1].Colour;
                if (_colorDlg.ShowDialog() == DialogResult.OK)
                {
                    int j = flxDetails.RowSel; 
                    switch (j)
                    {
                        case 1:
                            _curOpts.GridBackColour = _colorDlg.SelectedColor;
                            break;
                        case 2:
                            _curOpts.FlameColour = _colorDlg.SelectedColor;
                            break;
                        case 3:
                            _curOpts.StackColour = _colorDlg.SelectedColor;
                            break;
                        case 4:
                            _curOpts.TipColour = _colorDlg.SelectedColor;
                            break;
                        case 5:
                            _curOpts.ShieldColour = _colorDlg.SelectedColor;
                            break;
                    }
                    // The swatch is coloured directly. The empty text and FinishEditing close any
                    // open cell editor before the redraw.
                    flxDetails.GetCellRange(j, 2).StyleNew.BackColor = _colorDlg.SelectedColor;
                    flxDetails[j, 2] = ""; //this is to hide the flexgrid text entry box...
                    flxDetails.FinishEditing(true);
                    _isoView.UpdatePlot(); 
                    UpdateData_Details();
                }
            }
        }

        private void flxContourProps_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Blocks the header row. In the second fixed row only the unit cell at column 0 can be
            // selected.
            if (e.NewRange.r1 == 0) { e.Cancel = true; return; }
            if ((e.NewRange.r1 == 1) && (e.NewRange.c1 != 0)) { e.Cancel = true; }
        }

        private void flxContourProps_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Column 0 has one ComboList shared by the unit cell and the value cells. It becomes
            // the unit list only when cell (1,0) is edited and is cleared for other rows, so value
            // cells get a plain text editor.
            switch (e.Row)
            {
                case 0:
                    flxContourProps.Cols[0].ComboList = "";
                    break;
                case 1: 
                    if (e.Col == 0) { flxContourProps.Cols[0].ComboList = _unitText; }
                    break;
                default:
                    switch (e.Col)
                    {
                        case 0:
                        case 1:
                        case 3:
                            flxContourProps.Cols[0].ComboList = "";
                            break;
                        case 2:
                            // Contour colour cells change only through
                            // flxContourProps_DoubleClick.
                            e.Cancel = true;
                            break;
                        case 4:
                            // These names must match what GetLineStyleIntFromStr and
                            // GetLineStyleStringFromInt use.
                            flxContourProps.Cols[4].ComboList = "Solid|Dash|Dot|DashDot|DashDotDot";
                            break;
                    } 
                    break;
            }
        }

        private void flxContourProps_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {         
                // A unit change redisplays all ten values in the chosen unit; the stored values
                // are not changed.
                if ((e.Row == 1) && (e.Col == 0))
                {
                    for (int i = 0; i < 10; i++)
                    {
                        grids.UpdateValue(flxContourProps, i + 2, 0, _conSet[i].Value, flxContourProps[1, 0].ToString(), "sigfig");
                    }
                }
                else if ((e.Col == 0) && (e.Row > 1))
                {
                    int i = e.Row - 2;
                    // Empty text skips the duplicate check and goes to ValidateUnitValue. On a
                    // duplicate, nothing is stored, and UpdateData_Contours below puts the old
                    // value back in the cell.
                    if (((flxContourProps[e.Row, 0]).ToString() != "") && _curOpts.CheckDuplicateValue(i, flxContourProps[1, 0].ToString(), flxContourProps[e.Row, 0].ToString()))
                    {
                        MessageBox.Show("Duplicated values not allowed", "Error", MessageBoxButtons.OK);
                    }
                    else 
                    {
                        // Parses the cell text in the unit shown in cell (1,0) and stores it in
                        // this contour's value.
                        _conSet[i].Value.ValidateUnitValue(flxContourProps[e.Row, 0].ToString(), flxContourProps[1, 0].ToString(), true); 
                    }
                }
                else if ((e.Col == 1) && (e.Row > 1))
                {
                    //Boolean check for whether or not to display the contour
                    int i = e.Row - 2;
                    // A checked box sets width 1 and an unchecked box sets width 0. A contour of
                    // width 3 that is hidden and shown again comes back at width 1.
                    if ((bool)flxContourProps[e.Row, e.Col])
                    {
                        _conSet[i].LineWidth = 1;
                    }
                    else
                    {
                        _conSet[i].LineWidth=0;
                    }
                }
                else if ((e.Col == 3) && (e.Row > 1))
                {
                    int i = e.Row - 2;
                    // Entering 0 here hides the contour, because the show flag is derived from the
                    // width on refresh.
                    _conSet[i].LineWidth = (int)flxContourProps[e.Row, 3];
                }
                else if ((e.Col == 4) && (e.Row > 1))
                {
                    int i = e.Row - 2;
                    _conSet[i].LineStyle = fswIsoPlotOptions.GetLineStyleIntFromStr(flxContourProps[e.Row, 4].ToString());                    
                }
                // Rewrites every row from _conSet, so rejected or converted input is replaced by
                // the stored value before the redraw.
                UpdateData_Contours();
                _isoView.UpdatePlot(); 
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void flxContourProps_DoubleClick(object sender, EventArgs e)
        {
            // Only colour cells of contour rows, row 2 and below, open the picker, which starts
            // from that contour's current colour.
            if ((flxContourProps.ColSel == 2) && (flxContourProps.RowSel > 1))
            {
                _colorDlg.SelectedColor = _conSet[flxContourProps.RowSel - 2].Colour; 
                if (_colorDlg.ShowDialog() == DialogResult.OK)
                {
                    int j = flxContourProps.RowSel-2; 
                    _conSet[j].Colour = _colorDlg.SelectedColor;
                    flxContourProps.GetCellRange(j + 2, 2).StyleNew.BackColor = _conSet[j].Colour;
                    flxContourProps[j + 2, 2] = ""; //this is to hide the flexgrid text entry box...
                    flxContourProps.FinishEditing(true);  
                }
            }
            // Runs after every double click, even when no colour was chosen, and moves the
            // selection to the first value cell.
            _isoView.UpdatePlot(); 
            flxContourProps.Select(2, 0); 
        }

        private void flxPlotText_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Blocks the header row and the label column.
            if (e.NewRange.r1 == 0) { e.Cancel = true; return; }
            if (e.NewRange.c1 == 0) { e.Cancel = true; }
        }

        /// <summary>
        /// Column 1 is cast to bool and column 3 to int. Rows without a matching option have their
        /// cells forced back to true or 0, which undoes the edit.
        /// </summary>
        private void flxPlotText_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _curOpts.TitleDisplay = (bool)flxPlotText[1, 1];
                            break;
                        case 2:
                            _curOpts.DescDisplay = (bool)flxPlotText[2, 1];
                            break;
                        case 3:
                            flxPlotText[3, 1] = true;
                            break;
                        case 4:
                            _curOpts.XAxisDisplay = (bool)flxPlotText[4, 1];
                            break;
                        case 5:
                            _curOpts.YAxisDisplay = (bool)flxPlotText[5, 1];
                            break;
                        case 6:
                            flxPlotText[6, 1] = true;
                            break;
                        case 7:
                            _curOpts.LegDescDisplay = (bool)flxPlotText[7, 1];
                            break;
                    }
                }

                if (e.Col == 3)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _curOpts.TitleSpace = (int)flxPlotText[1, 3];
                            break;
                        case 2:
                            _curOpts.DescSpace = (int)flxPlotText[2, 3];
                            break;
                        case 3:
                            flxPlotText[3, 3] = 0; //removed input and used as a comment
                            break;
                        case 4:
                            _curOpts.XAxisSpace = (int)flxPlotText[4, 3];
                            break;
                        case 5:
                            _curOpts.YAxisSpace = (int)flxPlotText[5, 3];
                            break;
                        case 6:
                            flxPlotText[6, 3] = 0; //removed input and used as a comment
                            break;
                        case 7:
                            flxPlotText[7, 3] = 0; //removed input and used as a comment
                            break;
                    }
                }

                // The refill also resets the status colours and sample fonts.
                _isoView.UpdatePlot(); 
                UpdateData_Text();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void flxPlotText_DoubleClick(object sender, EventArgs e)
        {
            if (flxPlotText.ColSel == 2 && flxPlotText.RowSel > 0)
            {
                // Scale and Legend Data have no style setting, so curStyle stays empty for them
                // before it goes through GetFontStyle. Rows 1 to 7 all set a font and size.
                string curFont = "";
                int curFontSize = 8;
                string curStyle = "";
                switch (flxPlotText.RowSel)
                {
                    case 1:
                        curFont = _curOpts.TitleFont;
                        curFontSize = _curOpts.TitleFontSize;
                        curStyle = _curOpts.TitleFontStyle;
                        break;
                    case 2:
                        curFont = _curOpts.DescFont;
                        curFontSize = _curOpts.DescFontSize;
                        curStyle = _curOpts.DescFontStyle;
                        break;
                    case 3:
                        curFont = _curOpts.ScaleFont;
                        curFontSize = _curOpts.ScaleFontSize;
                        break;
                    case 4:
                        curFont = _curOpts.XAxisFont;
                        curFontSize = _curOpts.XAxisFontSize;
                        curStyle = _curOpts.XAxisFontStyle;
                        break;
                    case 5:
                        curFont = _curOpts.YAxisFont;
                        curFontSize = _curOpts.YAxisFontSize;
                        curStyle = _curOpts.YAxisFontStyle;
                        break;
                    case 6:
                        curFont = _curOpts.LegendFont;
                        curFontSize = _curOpts.LegendFontSize;
                        break;
                    case 7:
                        curFont = _curOpts.LegDescFont;
                        curFontSize = _curOpts.LegDescFontSize;
                        curStyle = _curOpts.LegDescFontStyle;
                        break;
                }

                Font selectedFont = new Font(curFont, (float)curFontSize, generics.GetFontStyle(curStyle));
                // A new FontDialog is made for each double click and starts from the row's stored
                // font.
                FontDialog fontDlg = new FontDialog();
                fontDlg.Font = selectedFont;
                if (fontDlg.ShowDialog() == DialogResult.OK)
                {
                    switch (flxPlotText.RowSel)
                    {
                        case 1:
                            _curOpts.TitleFont = fontDlg.Font.Name;
                            // The point size is truncated to an int, so 10.5 points is stored as
                            // 10.
                            _curOpts.TitleFontSize = (int)fontDlg.Font.SizeInPoints;
                            _curOpts.TitleFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                        case 2:
                            _curOpts.DescFont = fontDlg.Font.Name;
                            _curOpts.DescFontSize = (int)fontDlg.Font.SizeInPoints;
                            _curOpts.DescFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                        case 3:
                            _curOpts.ScaleFont = fontDlg.Font.Name;
                            _curOpts.ScaleFontSize = (int)fontDlg.Font.SizeInPoints;
                            break;
                        case 4:
                            _curOpts.XAxisFont = fontDlg.Font.Name;
                            _curOpts.XAxisFontSize = (int)fontDlg.Font.SizeInPoints;
                            _curOpts.XAxisFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                        case 5:
                            _curOpts.YAxisFont = fontDlg.Font.Name;
                            _curOpts.YAxisFontSize = (int)fontDlg.Font.SizeInPoints;
                            _curOpts.YAxisFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                        case 6:
                            _curOpts.LegendFont = fontDlg.Font.Name;
                            _curOpts.LegendFontSize = (int)fontDlg.Font.SizeInPoints;
                            break;
                        case 7:
                            _curOpts.LegDescFont = fontDlg.Font.Name;
                            _curOpts.LegDescFontSize = (int)fontDlg.Font.SizeInPoints;
                            _curOpts.LegDescFontStyle = generics.GetFontStyleString(fontDlg.Font.Style);
                            break;
                    }
                    // Closes any open cell editor before the redraw and refill show the new sample
                    // font.
                    flxPlotText.FinishEditing(true);
                    _isoView.UpdatePlot();
                    UpdateData_Text(); 
                }
            }
        }

        private void tcPlotCustomise_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fills the newly shown tab, since UpdateData fills only the selected one.
            UpdateData();
        }

        /// <summary>
        /// Hands the current options and type index to the object, cast as IIsopleth, to apply to
        /// every isopleth of this type.
        /// </summary>
        private void btnUpdateAll_Click(object sender, EventArgs e)
        {
            ((IIsopleth)_curObj).UpdateAllOptions(_curOpts, _curIsoIndex); 
        }

        private void cbFillContours_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while UpdateData_Details sets the box, so only user clicks store the value
            // and redraw.
            if (!_inupdate)
            {
                _curOpts.FillContours = cbFillContours.Checked;
                _isoView.UpdatePlot(); 
            }
        }

        /// <summary>
        /// Checks the transparency when the text box loses focus. Values outside 0 to 100 throw
        /// fsexUserInputException, which the catch below handles along with parse failures. In both
        /// cases the text goes back to the stored value, so typing 150 over a stored 50 shows 50
        /// again and leaves the plot unchanged.
        /// </summary>
        private void tbFillTransparency_Leave(object sender, EventArgs e)
        {
            try
            {
                int contourNewTran = generics.ExtendedExtractInt(tbFillTransparency.Text);
                if (contourNewTran < 0 || contourNewTran > 100)
                {
                    throw new fsexUserInputException(_curOpts, "Transparency must be between 0 and 100");
                }
                else
                {
                    _curOpts.FillTransparency.Value = contourNewTran;
                }
                // Rewrites the accepted number in the standard format before the redraw.
                tbFillTransparency.Text = generics.ExtendedFormatInt(contourNewTran);
                _isoView.UpdatePlot(); 
            }
            catch
            {
                tbFillTransparency.Text = generics.ExtendedFormatInt (_curOpts.FillTransparency.Value);
            }
        }
    }
}
