using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewTip : Form
    {
        /// <summary>
        /// Stores the tip only; grid layout and data are filled in by viewTip_Load.
        /// </summary>
        public viewTip(fswTip TheTip)
        {
            InitializeComponent();
            _tipObj = TheTip;
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
        }

        /// <summary>
        /// Lays out the Details tab here and every other tab through its Initialise method, before
        /// any data is written. flxDetails: row 0 header, rows 1, 3 and 4 are choices merged over
        /// columns 1-2, row 2 the burner count. flxMethods: rows 0, 4 and 9 are headers; rows 1, 5
        /// and 10 are method choices merged over columns 1-2; UpdateData_Details labels the rest.
        /// </summary>
        private void viewTip_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxDetails, false);
            flxDetails.Rows[0].AllowMerging = true;
            CellRange cr = flxDetails.GetCellRange(0, 0, 0, 2);
            cr.Data = "Tip Details";
            flxDetails.Rows[0].Style = grids.HeaderStyle;
            flxDetails[1, 0] = "Tip Type";
            flxDetails.Rows[1].AllowMerging = true;
            flxDetails[2, 0] = "Number of Burners";
            flxDetails[2, 1] = "";
            flxDetails[3, 0] = "Seal Type";
            flxDetails.Rows[3].AllowMerging = true;
            flxDetails[4, 0] = "Seal Diameter Basis";
            flxDetails.Rows[4].AllowMerging = true;

            grids.UpdateSize(flxMethods, false);
            flxMethods.Rows[0].AllowMerging = true;
            cr = flxMethods.GetCellRange(0, 0, 0, 2);
            cr.Data = "Radiation";
            flxMethods.Rows[0].Style = grids.HeaderStyle;
            flxMethods[1, 0] = "Radiation Method";
            flxMethods.Rows[1].AllowMerging = true;
            flxMethods[2, 0] = "Flame Element Count";
            flxMethods[3, 0] = "Flame Element Position";
            flxMethods.Rows[4].AllowMerging = true;
            cr = flxMethods.GetCellRange(4, 0, 4, 2);
            cr.Data = "F Factor";
            flxMethods.Rows[4].Style = grids.HeaderStyle;
            flxMethods[5, 0] = "F Factor Method";
            flxMethods.Rows[5].AllowMerging = true;
            flxMethods.Rows[9].AllowMerging = true;
            cr = flxMethods.GetCellRange(9, 0, 9, 2);
            cr.Data = "Flame Length";
            flxMethods.Rows[9].Style = grids.HeaderStyle;
            flxMethods[10, 0] = "Flame Length Method";
            flxMethods.Rows[10].AllowMerging = true;

            InitialiseNoiseInputTab();
            InitialiseDPCurvesTab();
            InitialiseDimensionsTab();
            InitialiseFluidsTab();
            InitialiseEmissionsTab();
            InitialiseResultsTab();
            InitialiseNoiseTab();
            InitialiseFlameShapeTab();
            InitialiseCombResTab();
            InitialisePurgeGasTab();

            UpdateReferences();
            // UpdateData must come before UpdateResults, because UpdateResults_Fluids reads the
            // unit cells that UpdateData_Fluids writes.
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        /// <summary>
        /// A user close only hides the form, so the tip shows the same window again.
        /// </summary>
        private void viewTip_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as application exit or Windows shutdown, are not
            // cancelled, so the form does close then.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void tbTipName_Leave(object sender, EventArgs e)
        {
            // _inupdate stops a Leave raised during a programmatic refresh from writing back; an
            // unchanged name does nothing.
            if (!_inupdate && tbTipName.Text != _tipObj.Name)
            {
                _tipObj.SetName(tbTipName.Text);
                // The form is redrawn from the tip after the rename.
                UpdateData();
            }
        }

        #region Details tab grids

        private void flxMethods_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange range = e.NewRange;
            // Only the top row of the new range is tested against the header rows 0, 4 and 9.
            if (range.r1 == 0 || range.r1 == 4 || range.r1 == 9)
                e.Cancel = true;
            if (range.ContainsCol(0))
                e.Cancel = true;
        }

        /// <summary>
        /// Rows follow flxMethods_AfterEdit and UpdateData_Details. The radiation method is chosen
        /// only in expert mode; element count and position only where the radiation method takes
        /// them; the F factor method only where it takes an external F factor; the flame length
        /// method only in expert mode for a method with an external flame shape. Rows that
        /// UpdateData_Details blanks cannot be edited.
        /// </summary>
        private void flxMethods_BeforeEdit(object sender, RowColEventArgs e)
        {
            RadiationInfo ri = _tipObj.RadiationMethodInfo;
            // An exact match is needed here, whereas the flame length test accepts any choice
            // beginning with "User Specified".
            bool userFFactor = _tipObj.FFactorMethodString.Value == "User Specified";
            bool userFlameLength = _tipObj.FlameLengthString.Value.StartsWith("User Specified");
            string list = "";
            bool editable;

            switch (e.Row)
            {
                case 1:
                    editable = _tipObj.ExpertMode.Value;
                    list = _tipObj.RadiationMethodString.ChoiceText;
                    break;
                case 2:
                    // The element count is edited only in the value column, because it has no
                    // unit.
                    editable = e.Col == 2 && ri.MultipleFlameElements;
                    break;
                case 3:
                    // The unit column of row 3 is always editable; the position itself only when
                    // the radiation method allows a variable position.
                    editable = e.Col == 1 || ri.VariableElementPosition;
                    if (e.Col == 1) list = fswFlaresim.UnitMgr.Percent.FlexGridText;
                    break;
                case 5:
                    editable = ri.ExternalFFactor;
                    list = _tipObj.FFactorMethodString.ChoiceText;
                    break;
                case 6:
                    editable = e.Col == 2 && userFFactor;
                    break;
                case 7:
                    editable = e.Col == 2 && userFFactor && _tipObj.ExpertMode.Value;
                    list = "Yes|No";
                    break;
                case 8:
                    // Row 8 applies only to Combined HP/LP tips.
                    editable = _tipObj.TipTypeString.Value == "Combined HP/LP";
                    if (e.Col == 1) list = fswFlaresim.UnitMgr.Fraction.FlexGridText;
                    break;
                case 10:
                    editable = _tipObj.ExpertMode.Value && ri.ExternalFlameShape;
                    list = _tipObj.FlameLengthString.ChoiceText;
                    break;
                case 11:
                case 12:
                    editable = userFlameLength;
                    if (e.Col == 1) list = fswFlaresim.UnitMgr.UnitLess.FlexGridText;
                    break;
                default:
                    editable = false;
                    break;
            }

            if (!editable)
            {
                e.Cancel = true;
                // The list is emptied too, so a cancelled cell leaves no combo list on its column.
                list = "";
            }

            // The method rows span columns 1 and 2, so both columns get the same list.
            if (e.Row == 1 || e.Row == 5 || e.Row == 10)
            {
                flxMethods.Cols[1].ComboList = list;
                flxMethods.Cols[2].ComboList = list;
            }
            else
            {
                // Other rows change only the edited column's list.
                flxMethods.Cols[e.Col].ComboList = list;
            }
        }

        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange range = e.NewRange;
            if (range.r1 == 0)
                e.Cancel = true;
            if (range.ContainsCol(0))
                e.Cancel = true;
        }

        /// <summary>
        /// Rows 1, 3 and 4 are choices spanning columns 1-2, so both columns get the list. The
        /// burner count has no unit. A WellTest tip has its seal type fixed to "None".
        /// </summary>
        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e)
        {
            string list = "";
            switch (e.Row)
            {
                case 1:
                    list = _tipObj.TipTypeString.ChoiceText;
                    break;
                case 2:
                    // The unit cell is cancelled and the edited column's list cleared. Returning
                    // skips the shared list code below.
                    if (e.Col == 1) e.Cancel = true;
                    flxDetails.Cols[e.Col].ComboList = "";
                    return;
                case 3:
                    if (_tipObj.TipTypeString.Value == "WellTest")
                        e.Cancel = true;
                    else
                        list = _tipObj.SealTypeString.ChoiceText;
                    break;
                case 4:
                    list = _tipObj.SealDiameterBasis.ChoiceText;
                    break;
                default:
                    // Other rows are cancelled, and because the list is still empty, both columns'
                    // lists are cleared.
                    e.Cancel = true;
                    break;
            }
            flxDetails.Cols[1].ComboList = list;
            flxDetails.Cols[2].ComboList = list;
        }

        /// <summary>
        /// As flxMethods_AfterEdit: a choice is validated only when its text changed and the merged
        /// row is then redrawn, which puts back the stored value if validation rejected the entry.
        /// </summary>
        private void flxDetails_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxDetails;

                // Edits in column 0 are ignored.
                if (e.Col != 1 && e.Col != 2)
                    return;

                string text = flxDetails[e.Row, e.Col].ToString();
                switch (e.Row)
                {
                    case 1:
                        if (_tipObj.TipTypeString.Value != text)
                            _tipObj.TipTypeString.ValidateString(text, false);
                        grids.UpdateString(flxDetails, 1, 1, 1, 2, _tipObj.TipTypeString);
                        break;
                    case 2:
                        if (e.Col == 2)
                        {
                            // The burner count is validated on every edit with no change check,
                            // and only from the value column.
                            _tipObj.BurnerCount.ValidateInt(text, false);
                            grids.UpdateInt(flxDetails, 2, 2, _tipObj.BurnerCount);
                        }
                        break;
                    case 3:
                        if (_tipObj.SealTypeString.Value != text)
                            _tipObj.SealTypeString.ValidateString(text, false);
                        grids.UpdateString(flxDetails, 3, 1, 3, 2, _tipObj.SealTypeString);
                        break;
                    case 4:
                        if (_tipObj.SealDiameterBasis.Value != text)
                            _tipObj.SealDiameterBasis.ValidateString(text, false);
                        grids.UpdateString(flxDetails, 4, 1, 4, 2, _tipObj.SealDiameterBasis);
                        break;
                }
            }
            catch (Exception exc)
            {
                throw new fsexFlaresimException("flxDetails_AfterEdit:", exc);
            }
        }

        #endregion
    }
}
