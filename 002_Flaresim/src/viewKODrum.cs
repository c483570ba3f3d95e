/*
 * Edits a drum object through C1FlexGrid grids laid out on tab pages. On Load, the Initialise
 * methods write the fixed labels and merged header rows, then the Update methods fill in values,
 * results and status. Grid events limit which cells can be selected or edited, and fill each
 * column's drop-down list for the row about to be edited. After an edit, the typed text is
 * validated into the matching drum property and the cells are rewritten from the object. Errors
 * raised inside an edit handler are rethrown wrapped in fsexFlaresimException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimImage;

namespace Flaresim 
{
  public partial class viewKODrum : Form 
  {
    // ------------------------------ Local Variables ------------------------------
    private fswKODrum   _drumObj;
    private bool        _inupdate;
    private viewComposition _compView;
    private FlaresimImage.viewColorPicker _colorDlg;
    private Control _drumThermoView;

    // ------------------------------ Controls ------------------------------
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl tcKODrum;
    private System.Windows.Forms.TabPage tcpFluid;
    private System.Windows.Forms.GroupBox grpFlowDetails;
    private System.Windows.Forms.TabPage tcpVessel;
    public System.Windows.Forms.TextBox tbKODrumName;
    private System.Windows.Forms.Label shldLabel;
    private System.Windows.Forms.CheckBox chkIgnoreKODrum;
    private System.Windows.Forms.TextBox tbKODrumStatus;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.HelpProvider hlpFile;
    private System.Windows.Forms.GroupBox grpFluidProps;
    private C1.Win.C1FlexGrid.C1FlexGrid flxProperties;
    private System.Windows.Forms.GroupBox grpVesselInput;
    private C1.Win.C1FlexGrid.C1FlexGrid flxVesselData;
    private System.Windows.Forms.GroupBox grpCalcOptions;
    private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
    private System.Windows.Forms.Button btnRecalc;
    private System.Windows.Forms.GroupBox grpResultSummary;
    private C1.Win.C1FlexGrid.C1FlexGrid flxResSumm;
    private System.Windows.Forms.TabPage tcpNozzle;
    private System.Windows.Forms.TabPage tcpResults;
    private System.Windows.Forms.GroupBox grpNozzle;
    private C1.Win.C1FlexGrid.C1FlexGrid flxNozzleData;
    private System.Windows.Forms.GroupBox grpResults;
    private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
    private C1.Win.C1FlexGrid.C1FlexGrid flxFlowData;
    private System.Windows.Forms.TabPage tcpComp;
    private System.Windows.Forms.Button btnRecalc2;
    private System.Windows.Forms.TabPage tcpReport;
    private System.Windows.Forms.Button btnViewGraphicReport;
    private System.Windows.Forms.GroupBox grpGReport;
    private System.Windows.Forms.Label lblDesc;
    private System.Windows.Forms.TextBox tbDesc;
    private System.Windows.Forms.Button btnBrowseLayout;
    private System.Windows.Forms.Label lblLayoutFile;
    private System.Windows.Forms.TextBox tbLayoutFile;
    private System.Windows.Forms.GroupBox grpSettings;
    private System.Windows.Forms.CheckBox chkUseLayoutFile;
    private C1.Win.C1FlexGrid.C1FlexGrid flxPlotText;
    private C1.Win.C1FlexGrid.C1FlexGrid flxSettings;

    // ------------------------------ Constructors ------------------------------
    public viewKODrum(fswKODrum TheKODrum) {
      // Runs first so that designer-created controls such as hlpFile exist before the lines below
      // use them.
      InitializeComponent();

      // The form keeps this reference and does not copy it, so every validated grid edit writes
      // straight into the caller's drum object.
      _drumObj = TheKODrum;

      _colorDlg = new viewColorPicker();

      _drumThermoView = null;

      hlpFile.HelpNamespace = fswFlaresim.HelpFile;
      // With the TopicId navigator, the keyword set on the next line is passed to the help file as
      // a topic id.
      hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
      hlpFile.SetHelpKeyword(this, "1902");
    }


    // ------------------------------ Private Events ------------------------------
    private void viewKODrum_Load(object sender, EventArgs e) {
      // The grids are laid out before any data, results or status are written into them, so the
      // rows and header cells those writes target are already set up.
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

    #region Fluids

    private void InitialiseFluids() {
      // In flxFlowData, column 0 holds the row labels, column 1 the unit and column 2 the value.
      // Rows 0, 3 and 6 are group headers, and each header is followed by its mass and volume
      // rows.
      grids.UpdateSize(flxFlowData, false);

      flxFlowData.Rows[0].AllowMerging = true;
      // Assigning Data to the range 0..2 puts the same text in all three cells of the row, so with
      // merging allowed the header reads as a single cell across the grid.
      CellRange cr = flxFlowData.GetCellRange(0, 0, 0, 2);
      cr.Data = "Gas Flow";
      flxFlowData.Rows[0].Style = grids.HeaderStyle;
      flxFlowData[1, 0] = "Mass Flow";
      flxFlowData[2, 0] = "Actual Volume Flow";

      flxFlowData.Rows[3].AllowMerging = true;
      cr = flxFlowData.GetCellRange(3, 0, 3, 2);
      cr.Data = "Liquid Flow";
      flxFlowData.Rows[3].Style = grids.HeaderStyle;
      flxFlowData[4, 0] = "Mass Flow";
      flxFlowData[5, 0] = "Actual Volume Flow";

      flxFlowData.Rows[6].AllowMerging = true;
      cr = flxFlowData.GetCellRange(6, 0, 6, 2);
      cr.Data = "Pump Out Flow";
      flxFlowData.Rows[6].Style = grids.HeaderStyle;
      flxFlowData[7, 0] = "Mass Flow";
      flxFlowData[8, 0] = "Actual Volume Flow";
      // Row 9 holds a Yes/No value and has no unit. The edit handlers treat it apart from the
      // numeric rows.
      flxFlowData[9, 0] = "Include Pump Out Flow";

      grids.UpdateSize(flxProperties, 9, true);

      flxProperties.Rows[0].AllowMerging = true;
      cr = flxProperties.GetCellRange(0, 0, 0, 2);
      cr.Data = "Fluid Properties";
      flxProperties.Rows[0].Style = grids.HeaderStyle;
      flxProperties[1, 0] = "Property Source";
      cr = flxProperties.GetCellRange(1, 1, 1, 2);
      // Cells 1 and 2 of row 1 both get the property method choice list in BeforeEdit. With
      // merging allowed on the row, they show as one cell when they hold the same text.
      flxProperties.Rows[1].AllowMerging = true;
    }

    /// <summary>
    /// Only the top-left cell of the new range (r1, c1) is checked. For example, a click on row 3
    /// column 2 is cancelled as a header, and a click on row 9 column 1 is cancelled because that
    /// Yes/No row has no unit to pick.
    /// </summary>
    private void flxFlowData_BeforeSelChange(object sender, RangeEventArgs e) {
      // stop the selection of header rows
      if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3 || e.NewRange.r1 == 6) {
        e.Cancel = true;
      }

      // stop the selection of row headers
      if (e.NewRange.c1 == 0) {
        e.Cancel = true;
      }

      // stop the text box selection of the include pump out flow 
      if (e.NewRange.r1 == 9 && e.NewRange.c1 == 1) {
        e.Cancel = true;
      }
    }
    private void flxFlowData_BeforeEdit(object sender, RowColEventArgs e) {
      // A ComboList belongs to the whole column, not to one cell, so it is reset before every edit
      // for the row being edited. Otherwise a unit list left over from one row would show on the
      // next.
      if (e.Col == 1) { // Unit column
        switch (e.Row) {
          case 1: // Gas Mass Flow
          case 4: // Liquid Mass Flow
          case 7: // Pump Out Mass Flow
            flxFlowData.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
            break;
          case 2: // Gas Volume Flow
          case 5: // Liquid Volume Flow
          case 8: // Pump Out Volume Flow
            flxFlowData.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText;
            break;
          default:
            // Header and label rows, and row 9, have no unit list in column 1, so editing is
            // cancelled and the list is cleared.
            e.Cancel = true;
            flxFlowData.Cols[1].ComboList = "";
            break;
        }
      } else if (e.Col == 2) {
        if (e.Row == 9) {
          flxFlowData.Cols[2].ComboList = "Yes|No";
        } else {
          // An empty ComboList gives a plain text editor for the numeric value cells.
          flxFlowData.Cols[2].ComboList = "";
        }
      }
    }
    private void flxFlowData_AfterEdit(object sender, RowColEventArgs e) {
      try {
        fswFlaresim.LastFocus = flxFlowData;

        // If the value has changed then do the update
        if (e.Col == 2) {
          switch (e.Row) {
            case 1:   // Gas Mass Flow
              // The value text and the unit text from column 1 are validated together into the
              // property, then the row is redrawn from the object. The paired volume row is
              // redrawn too, so that it shows whatever the object now holds after the mass change.
              _drumObj.GasMassFlow.ValidateUnitValue(flxFlowData[1, 2].ToString(), flxFlowData[1, 1].ToString(), false);
              grids.UpdateValue(flxFlowData, 1, 2, _drumObj.GasMassFlow, flxFlowData[1, 1].ToString(), "sigfig");
              grids.UpdateValue(flxFlowData, 2, 2, _drumObj.GasVolumeFlow, flxFlowData[2, 1].ToString(), "sigfig");
              break;
            case 2:   // Gas Volume Flow
              // The reverse of the mass case: the volume value is written, and the mass row is
              // redrawn from the object.
              _drumObj.GasVolumeFlow.ValidateUnitValue(flxFlowData[2, 2].ToString(), flxFlowData[2, 1].ToString(), false);
              grids.UpdateValue(flxFlowData, 2, 2, _drumObj.GasVolumeFlow, flxFlowData[2, 1].ToString(), "sigfig");
              grids.UpdateValue(flxFlowData, 1, 2, _drumObj.GasMassFlow, flxFlowData[1, 1].ToString(), "sigfig");
              break;
            case 4:   // Liquid Mass Flow
              _drumObj.LiquidMassFlow.ValidateUnitValue(flxFlowData[4, 2].ToString(), flxFlowData[4, 1].ToString(), false);
              grids.UpdateValue(flxFlowData, 4, 2, _drumObj.LiquidMassFlow, flxFlowData[4, 1].ToString(), "sigfig");
              grids.UpdateValue(flxFlowData, 5, 2, _drumObj.LiquidVolumeFlow, flxFlowData[5, 1].ToString(), "sigfig");
              break;
            case 5:   // Liquid Volume Flow
              _drumObj.LiquidVolumeFlow.ValidateUnitValue(flxFlowData[5, 2].ToString(), flxFlowData[5, 1].ToString(), false);
              grids.UpdateValue(flxFlowData, 5, 2, _drumObj.LiquidVolumeFlow, flxFlowData[5, 1].ToString(), "sigfig");
              grids.UpdateValue(flxFlowData, 4, 2, _drumObj.LiquidMassFlow, flxFlowData[4, 1].ToString(), "sigfig");
              break;
            case 7:   // Pump Out Mass Flow
              _drumObj.PumpOutMassFlow.ValidateUnitValue(flxFlowData[7, 2].ToString(), flxFlowData[7, 1].ToString(), false);
              grids.UpdateValue(flxFlowData, 7, 2, _drumObj.PumpOutMassFlow, flxFlowData[7, 1].ToString(), "sigfig");
              grids.UpdateValue(flxFlowData, 8, 2, _drumObj.PumpOutVolumeFlow, flxFlowData[8, 1].ToString(), "sigfig");
              break;
            case 8:   // Pump Out Volume Flow
              _drumObj.PumpOutVolumeFlow.ValidateUnitValue(flxFlowData[8, 2].ToString(), flxFlowData[8, 1].ToString(), false);
              grids.UpdateValue(flxFlowData, 8, 2, _drumObj.PumpOutVolumeFlow, flxFlowData[8, 1].ToString(), "sigfig");
              grids.UpdateValue(flxFlowData, 7, 2, _drumObj.PumpOutMassFlow, flxFlowData[7, 1].ToString(), "sigfig");
              break;
            case 9:   // Include Pump Out Flow
              // The Yes/No text is validated as a boolean and then redrawn through UpdateYesNo
              // rather than UpdateValue.
              _drumObj.IncludePumpOutFlow.ValidateBoolValue(flxFlowData[9, 2].ToString());
              grids.UpdateYesNo(flxFlowData, 9, 2, _drumObj.IncludePumpOutFlow);
              break;
          }
        } else if (e.Col == 1) {
          // A change in column 1 is a unit change only. Nothing is written to the object; the
          // stored value is redrawn in column 2 using the newly chosen unit text.
          switch (e.Row) {
            case 1:
              grids.UpdateValue(flxFlowData, 1, 2, _drumObj.GasMassFlow, flxFlowData[1, 1].ToString(), "sigfig");
              break;
            case 2:
              grids.UpdateValue(flxFlowData, 2, 2, _drumObj.GasVolumeFlow, flxFlowData[2, 1].ToString(), "sigfig");
              break;
            case 4:
              grids.UpdateValue(flxFlowData, 4, 2, _drumObj.LiquidMassFlow, flxFlowData[4, 1].ToString(), "sigfig");
              break;
            case 5:
              grids.UpdateValue(flxFlowData, 5, 2, _drumObj.LiquidVolumeFlow, flxFlowData[5, 1].ToString(), "sigfig");
              break;
            case 7:
              grids.UpdateValue(flxFlowData, 7, 2, _drumObj.PumpOutMassFlow, flxFlowData[7, 1].ToString(), "sigfig");
              break;
            case 8:
              grids.UpdateValue(flxFlowData, 8, 2, _drumObj.PumpOutVolumeFlow, flxFlowData[8, 1].ToString(), "sigfig");
              break;
            case 9:
              // Row 9 takes no unit, so anything left in its unit cell is cleared.
              flxFlowData[9, 1] = "";
              break;
          }
        }
      } catch (System.Exception error) {
        // The handler name is put in front of the message so the origin of the wrapped error can
        // be traced.
        throw new fsexFlaresimException("flxFlowData_AfterEdit:", error);
      }
    }

    private void flxProperties_BeforeSelChange(object sender, RangeEventArgs e) {
      // stop the selection of header rows
      if (e.NewRange.r1 == 0 || e.NewRange.c1 == 0) {
        e.Cancel = true;
      }

      // When the method is not "User Specified", row 4 is blocked entirely and value cells below
      // row 4 are blocked. For example, in that mode row 5 column 1 can be selected but row 5
      // column 2 cannot.
      if (_drumObj.PropertyMethod.Value != "User Specified") {
        if (e.NewRange.r1 == 4) {
          e.Cancel = true;
        }
        if (e.NewRange.c1 == 2) {
          if (e.NewRange.r1 > 4) {
            e.Cancel = true;
          }
        }
      }

    }
    /// <summary>
    /// The row comments name the quantities for the "User Specified" method. Under any other
    /// method, rows 2, 3, 5, 6, 7 and 8 get a different unit list (for example, row 2 takes
    /// temperature units and row 3 pressure units), so the same row carries a different quantity
    /// depending on the method.
    /// </summary>
    private void flxProperties_BeforeEdit(object sender, RowColEventArgs e) {
      // column 1 is the unit column therefore check which library to use
      if (e.Col == 1) {
        switch (e.Row) {
          case 1: // Process Conditions
            // Both columns get the method choice list because row 1 can be merged and edited from
            // either cell.
            flxProperties.Cols[1].ComboList = _drumObj.PropertyMethod.ChoiceText;
            flxProperties.Cols[2].ComboList = _drumObj.PropertyMethod.ChoiceText;
            break;
          case 2: // Vapour Density
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Density.FlexGridText;
            } else {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
            }
            break;
          case 3: // Vapour Viscosity
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Viscosity.FlexGridText;
            } else {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
            }
            break;
          case 4: // Liquid Density
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Density.FlexGridText;
            } else {
              e.Cancel = true;
            }
            break;
          case 5: // Liquid Viscosity
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Viscosity.FlexGridText;
            } else {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
            }
            break;
          case 6: // Liquid Surface Tension
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.SurfaceTension.FlexGridText;
              // In "User Specified" mode the surface tension unit list is set but the edit is then
              // cancelled, so the unit cannot be changed there.
              e.Cancel = true;
            } else {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Density.FlexGridText;
            }
            break;
          case 7: // Vapour Cp/Cv Ratio
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = "";
              e.Cancel = true;
            } else {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Viscosity.FlexGridText;
            }
            break;
          case 8: // Vapour Compressibility Factor
            if (_drumObj.PropertyMethod.Value == "User Specified") {
              flxProperties.Cols[1].ComboList = "";
              e.Cancel = true;
            } else {
              flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Density.FlexGridText;
            }
            break;
          case 9: // Vapour Critical Pressure
            // Rows 9 and 10 get the same unit list whatever the method is.
            flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Viscosity.FlexGridText;
            break;
          case 10: // Vapour Critical Temperature
            flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.SurfaceTension.FlexGridText;
            break;
          default:
            e.Cancel = true;
            flxProperties.Cols[1].ComboList = "";
            break;
        }
        // column 2 is the text column therefore check for user input
      } else if (e.Col == 2) {
        switch (e.Row) {
          case 1:
            flxProperties.Cols[1].ComboList = _drumObj.PropertyMethod.ChoiceText;
            flxProperties.Cols[2].ComboList = _drumObj.PropertyMethod.ChoiceText;
            break;
          case 7:   //Vapour Cp/Cv Ratio
          case 8:   //Vapour Compressibility Factor
          case 9:   //Vapour Critical Pressure
          case 10:  //Vapour Critical Temperature
            // Rows 7 to 10 never accept a typed value in column 2. Their column 1 unit can still
            // be edited where the cases above allow it.
            e.Cancel = true;
            flxProperties.Cols[2].ComboList = "";
            break;
          default:
            flxProperties.Cols[2].ComboList = "";
            break;
        }
      }
    }
    #endregion
  }
}
