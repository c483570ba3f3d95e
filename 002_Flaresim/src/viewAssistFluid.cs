/*
 * A Windows Forms editor for one fswAssistFluid object. A six-row, two-column flex grid shows the
 * fluid's type, flow basis, smokeless method and one or two ratio values, two check boxes show its
 * correction flags, and text boxes show its name and a read-only status. A grid edit goes first to
 * BeforeEdit, which picks the combo list for that row, then to AfterEdit, which passes changed
 * text to the object's validators and redraws everything through UpdateData. UpdateData and
 * UpdateStatus raise _inupdate while they write controls, so the name and check-box handlers do
 * not copy those values back into the object. A user close hides the form rather than disposing
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using WW.Cad.Model;
using WW.Cad.IO;
using WW.Cad.Model.Tables;
using WW.Cad.Model.Entities;
using WW.Cad.Drawing;
using WW.Cad.Drawing.GDI;
using WW.Cad.Base;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// View for editing an assist fluid.
	/// </summary>
	public class viewAssistFluid : System.Windows.Forms.Form
	{
		/// <summary>
		/// The single fluid that every handler reads and writes; it is set once in the constructor
		/// and never checked for null.
		/// </summary>
		private Flaresim.fswAssistFluid _assistFluidObj=null;							// ref to assist fluid
		/// <summary>
		/// Guard flag: while true, the name Leave handler and the CheckedChanged handlers do
		/// nothing, so values written by code are not treated as user edits.
		/// </summary>
		private bool  _inupdate=false;													// true when display updating
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox tbAssistFluidName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox tbAssistFluidStatus;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.GroupBox grpAssistFluid;
		private C1.Win.C1FlexGrid.C1FlexGrid flxAssistFluid;
        private CheckBox chkCorrectFFactor;
        private CheckBox chkCorrectFlameLength;
        private HelpProvider hlpFile;
        private Label lblLPAirNote;

        public viewAssistFluid(fswAssistFluid TheAssistFluid)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must be assigned before UpdateData below, which dereferences it on every call.
            _assistFluidObj = TheAssistFluid;                               // loc assist fluid ref for this view

			// set help file
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            // Pressing F1 on this form opens help topic "1260" by topic id, in the file named by
            // fswFlaresim.HelpFile.
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1260");

			// Update grid
			UpdateData();
		}


		/// <summary>
		/// Runs after the constructor's UpdateData. It fits the columns, merges the two header
		/// cells into one "Properties" caption and writes the fixed labels for rows 1–4. The row 5
		/// label and any change to rows 3–4 are left to UpdateData, which then redraws the values.
		/// </summary>
		private void viewAssistFluid_Load(object sender, System.EventArgs e)
		{
			// fit the columns of the flx and set row headings
            grids.UpdateSize(flxAssistFluid, false);
			flxAssistFluid.Rows[0].AllowMerging = true;
			// Row 0, columns 0–1, becomes one merged range; this works only because AllowMerging
			// was enabled on that row just above.
			CellRange HdrRange=flxAssistFluid.GetCellRange(0,0,0,1);
			HdrRange.Data="Properties";
			flxAssistFluid.Rows[0].Style=grids.HeaderStyle;
			flxAssistFluid[1,0]="Assist Fluid Type";
			flxAssistFluid[2,0]="Flow Calculation";
			flxAssistFluid[3,0]="Smokeless Method";
			flxAssistFluid[4,0]="Smokeless Flow Ratio";

			// update assist fluid display
			UpdateData();
			UpdateStatus();
		}

		#region Grid Handling

		/// <summary>
		/// Column 0 holds only labels. Any selection that would include it is cancelled, so the
		/// user can select and edit only column 1.
		/// </summary>
		private void flxAssistFluid_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// stop user selecting col 0
			CellRange NewRange=e.NewRange;
			if(NewRange.ContainsCol(0))
			{
				e.Cancel=true;
			}
		}

		/// <summary>
		/// Column 1 has a single ComboList shared by all its rows, so it is reset before each edit.
		/// A row gets a choice list, or an empty string, which gives a plain text editor for the
		/// numeric rows. Edits on any other row are cancelled.
		/// </summary>
		private void flxAssistFluid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// determine which combo box to offer; or none
			if(e.Col==1)
			{
				switch (e.Row) 
				{
					case 1: //assist fluid type
						flxAssistFluid.Cols[1].ComboList=_assistFluidObj.AssistFluidTypeString.ChoiceText;
						break;
					case 2: //assist fluid basis
						flxAssistFluid.Cols[1].ComboList=_assistFluidObj.AssistFluidBasisString.ChoiceText;
						break;
					case 3: //assist fluid method
						// The method list depends on the fluid type: air has its own list, and
						// every other type uses the steam list.
						if (_assistFluidObj.AssistFluidType==globals.fswAssistFluidTypeEnum.atAir)
						{
							flxAssistFluid.Cols[1].ComboList=_assistFluidObj.SmokelessAirMethodString.ChoiceText;
						}
						else
						{
							flxAssistFluid.Cols[1].ComboList=_assistFluidObj.SmokelessSteamMethodString.ChoiceText;
						}
						break;
					case 4: //assist fluid flow ratio
						flxAssistFluid.Cols[1].ComboList="";
						break;
					case 5: //LP Air saturated
						flxAssistFluid.Cols[1].ComboList="";
						break;
					default:
						flxAssistFluid.Cols[1].ComboList="";
						e.Cancel=true;
						break;
				}
			}
		}

		/// <summary>
		/// After a column 1 edit, the cell text goes to the matching validator, and then UpdateData
		/// redraws the whole grid, because one change (type, basis or method) can change which rows
		/// and labels are shown. Any failure is rethrown wrapped with this handler's name.
		/// </summary>
		private void flxAssistFluid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
            try
            {
                // save last edited grid
                fswFlaresim.LastFocus = flxAssistFluid;

                // validate and update values
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1: //assist fluid type
                            // The validator is called only when the text differs from the stored
                            // string, so closing the editor without a change does not validate
                            // again.
                            if (flxAssistFluid[1, 1].ToString() != _assistFluidObj.AssistFluidTypeString.Value)
                            {
                                _assistFluidObj.AssistFluidTypeString.ValidateString(flxAssistFluid[1, 1].ToString(), false);
                            }
                            break;
                        case 2: //assist fluid basis
                            if (flxAssistFluid[2, 1].ToString() != _assistFluidObj.AssistFluidBasisString.Value)
                            {
                                _assistFluidObj.AssistFluidBasisString.ValidateString(flxAssistFluid[2, 1].ToString(), false);
                            }
                            break;
                        case 3: //assist fluid method
                            if (_assistFluidObj.AssistFluidType == globals.fswAssistFluidTypeEnum.atAir)
                            {
                                if (flxAssistFluid[3, 1].ToString() != _assistFluidObj.SmokelessAirMethodString.Value)
                                {
                                    _assistFluidObj.SmokelessAirMethodString.ValidateString(flxAssistFluid[3, 1].ToString(), false);
                                }
                            }
                            else
                            {
                                if (flxAssistFluid[3, 1].ToString() != _assistFluidObj.SmokelessSteamMethodString.Value)
                                {
                                    _assistFluidObj.SmokelessSteamMethodString.ValidateString(flxAssistFluid[3, 1].ToString(), false);
                                }
                            }
                            break;
                        case 4: //assist fluid user flow ratio or LP air ratio for saturated comps
                            // Row 4 means different things by method. Under API LP air it is the
                            // saturated-components percentage, validated with a "%" unit;
                            // otherwise it is the unitless user flow ratio.
                            if (_assistFluidObj.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPILPAir)
                            {
                                _assistFluidObj.LPAirRatioSaturated.ValidateUnitValue(flxAssistFluid[4, 1].ToString(), "%", false);
                            }
                            else
                            {
                                _assistFluidObj.UserFlowRatio.ValidateUnitValue(flxAssistFluid[4, 1].ToString(), "", false);
                            }
                            break;
                        case 5: //assist fluid user LP air ratio for unsaturated comps
                            // only relevant to LP air option
                            if (_assistFluidObj.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPILPAir)
                            {
                                _assistFluidObj.LPAirRatioUnSaturated.ValidateUnitValue(flxAssistFluid[5, 1].ToString(), "%", false);
                            }
                            break;
                    }

                    UpdateData();
                }
            }
            catch (Exception exc)
            {
                throw new fsexFlaresimException("flxAssistFluid_AfterEdit:", exc);
            }
        }

		#endregion

		#region Updaters
		/*******************************************************************
		** Updaters
		*******************************************************************/ 
		public void UpdateStatus()
		{
			// update status text box
			_inupdate=true;
			// When the fluid is not ready, the object's own Status text is shown in place of the
			// complete text, on the incomplete background colour.
			if (_assistFluidObj.IsReady ())
			{
				tbAssistFluidStatus.BackColor =globals.CompleteBackColour;
				tbAssistFluidStatus.Text=globals.CompleteText;
			}
			else
			{
				tbAssistFluidStatus.BackColor=globals.InCompleteBackColour;
				tbAssistFluidStatus.Text=_assistFluidObj.Status;
			}
			_inupdate=false;
		}

		/// <summary>
		/// Rows 1–2 (type and basis) are always shown. Rows 3–5 depend on basis and method. For
		/// example, a smokeless basis with air type and the API LP air method shows the air method
		/// in row 3, the saturated % in row 4, the unsaturated % in row 5, and makes the footnote
		/// label visible.
		/// </summary>
		public void UpdateData()
		{
			// update the grid

			_inupdate =true;
 
			// assist fluid name
			tbAssistFluidName.Text=_assistFluidObj.Name;
            // The footnote starts hidden on every redraw and is shown again only in the LP air
            // branch below.
            lblLPAirNote.Visible = false;

            // display appropriate rows
            grids.UpdateString(flxAssistFluid, 1, 1,_assistFluidObj.AssistFluidTypeString);
            grids.UpdateString(flxAssistFluid, 2, 1, _assistFluidObj.AssistFluidBasisString);
            // Only a smokeless basis uses rows 3–5. Any other basis falls to the final else, which
            // blanks all three rows.
            if (_assistFluidObj.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abSmokeless)
            {
                flxAssistFluid[3, 0] = "Smokeless Method";
                if (_assistFluidObj.AssistFluidType == globals.fswAssistFluidTypeEnum.atAir)
                {
                    grids.UpdateString(flxAssistFluid, 3, 1,_assistFluidObj.SmokelessAirMethodString);
                }
                else
                {
                    grids.UpdateString(flxAssistFluid, 3, 1, _assistFluidObj.SmokelessSteamMethodString);
                }
                // A user ratio fills only row 4 and blanks row 5, because row 5 is needed only by
                // the LP air method.
                if (_assistFluidObj.SmokelessMethod==globals.fswAssistSmokelessMethodEnum.smUserRatio)
                {
                    flxAssistFluid[4, 0] = "Smokeless Flow Ratio";
                    grids.UpdateValue(flxAssistFluid, 4, 1, _assistFluidObj.UserFlowRatio, "", "sigfig");
                    flxAssistFluid[5, 0] = "     ";
                    flxAssistFluid[5, 1] = "      ";
                }
                else if (_assistFluidObj.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPILPAir)
                {
                    flxAssistFluid[4, 0] = "LP Air %* Sat'd Comps.";
                    flxAssistFluid[5, 0] = "LP Air %* UnSat'd Comps.";
                    grids.UpdateValue(flxAssistFluid, 4, 1, _assistFluidObj.LPAirRatioSaturated, "", "sigfig");
                    grids.UpdateValue(flxAssistFluid, 5, 1, _assistFluidObj.LPAirRatioUnSaturated, "", "sigfig");
                    lblLPAirNote.Visible = true;
                }
                else
                {
                    // Any other smokeless method needs no ratio, so both rows 4 and 5 are blanked,
                    // labels included.
                    flxAssistFluid[4, 0] = "   ";
                    flxAssistFluid[4, 1] = "    ";
                    flxAssistFluid[5, 0] = "     ";
                    flxAssistFluid[5, 1] = "      ";
                }
            }
            else
            {
                flxAssistFluid[3, 0] = " ";
                flxAssistFluid[3, 1] = "  ";
                flxAssistFluid[4, 0] = "   ";
                flxAssistFluid[4, 1] = "    ";
                flxAssistFluid[5, 0] = "     ";
                flxAssistFluid[5, 1] = "      ";
            }

            // emissivity correction
            chkCorrectFFactor.Checked = _assistFluidObj.ApplyEmissivityCorrection.Value;

            // flame length correction
            chkCorrectFlameLength.Checked = _assistFluidObj.ApplyLengthCorrection.Value;

            _inupdate =false;
		}

		#endregion	

		#region Event Handlers

		/// <summary>
		/// The name is sent to the object only when the text box loses focus, not on each
		/// keystroke. UpdateData then shows the name the object actually stores.
		/// </summary>
		private void tbAssistFluidName_Leave(object sender, System.EventArgs e)
		{
			// assist fluid name changed
			if (!_inupdate)
			{
				_assistFluidObj.SetName(tbAssistFluidName.Text);
				UpdateData ();
			}
		}

		/// <summary>
		/// Only asks the object to delete itself; this handler neither closes nor hides the form.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			_assistFluidObj.Delete();
		}


		/// <summary>
		/// When the user closes the form, the close is cancelled and the form is hidden, so this
		/// instance stays alive and can be shown again. Any other close reason proceeds normally.
		/// The reason is matched by its enum name as text.
		/// </summary>
		private void viewAssistFluid_FormClosing(object sender, FormClosingEventArgs e)
		{
			// should hide rather than dispose if user closing 
			// for modal dialogues
			if (e.CloseReason.ToString()=="UserClosing") 
			{
				e.Cancel=true;
				this.Hide();
			}
		}

        private void chkCorrectFFactor_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkCorrectFFactor;
                // The XOR is true only when the box and the stored value differ, so SpecifiedValue
                // is written only on a real change.
                if (chkCorrectFFactor.Checked ^ _assistFluidObj.ApplyEmissivityCorrection.Value)
                {
                    _assistFluidObj.ApplyEmissivityCorrection.SpecifiedValue = chkCorrectFFactor.Checked;
                }
            }

        }

        private void chkCorrectFlameLength_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkCorrectFlameLength;
                // As with the emissivity box, the flag is written only when the check state
                // differs from the stored value.
                if (chkCorrectFlameLength.Checked ^ _assistFluidObj.ApplyLengthCorrection.Value)
                {
                    _assistFluidObj.ApplyLengthCorrection.SpecifiedValue = chkCorrectFlameLength.Checked;
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer's component container, which holds any components the designer
        /// registered there, before the base form disposes itself.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewAssistFluid));
            this.tbAssistFluidName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tbAssistFluidStatus = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.grpAssistFluid = new System.Windows.Forms.GroupBox();
            this.chkCorrectFlameLength = new System.Windows.Forms.CheckBox();
            this.chkCorrectFFactor = new System.Windows.Forms.CheckBox();
            this.flxAssistFluid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.lblLPAirNote = new System.Windows.Forms.Label();
            this.grpAssistFluid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxAssistFluid)).BeginInit();
            this.SuspendLayout();
            // 
            // tbAssistFluidName
            // 
            this.tbAssistFluidName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAssistFluidName.Location = new System.Drawing.Point(54, 12);
            this.tbAssistFluidName.Name = "tbAssistFluidName";
            this.tbAssistFluidName.Size = new System.Drawing.Size(200, 20);
            this.tbAssistFluidName.TabIndex = 1;
            this.tbAssistFluidName.Leave += new System.EventHandler(this.tbAssistFluidName_Leave);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(7, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // tbAssistFluidStatus
            // 
            this.tbAssistFluidStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAssistFluidStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tbAssistFluidStatus.Location = new System.Drawing.Point(97, 242);
            this.tbAssistFluidStatus.Name = "tbAssistFluidStatus";
            this.tbAssistFluidStatus.ReadOnly = true;
            this.tbAssistFluidStatus.Size = new System.Drawing.Size(164, 20);
            this.tbAssistFluidStatus.TabIndex = 18;
            this.tbAssistFluidStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(5, 236);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 32);
            this.btnDelete.TabIndex = 17;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // grpAssistFluid
            // 
            this.grpAssistFluid.Controls.Add(this.lblLPAirNote);
            this.grpAssistFluid.Controls.Add(this.chkCorrectFlameLength);
            this.grpAssistFluid.Controls.Add(this.chkCorrectFFactor);
            this.grpAssistFluid.Controls.Add(this.flxAssistFluid);
            this.grpAssistFluid.Location = new System.Drawing.Point(5, 38);
            this.grpAssistFluid.Name = "grpAssistFluid";
            this.grpAssistFluid.Size = new System.Drawing.Size(252, 192);
            this.grpAssistFluid.TabIndex = 2;
            this.grpAssistFluid.TabStop = false;
            this.grpAssistFluid.Text = "Assist Fluid Details";
            // 
            // chkCorrectFlameLength
            // 
            this.chkCorrectFlameLength.AutoSize = true;
            this.chkCorrectFlameLength.Location = new System.Drawing.Point(6, 166);
            this.chkCorrectFlameLength.Name = "chkCorrectFlameLength";
            this.chkCorrectFlameLength.Size = new System.Drawing.Size(182, 17);
            this.chkCorrectFlameLength.TabIndex = 16;
            this.chkCorrectFlameLength.Text = "Apply Correction to Flame Length";
            this.chkCorrectFlameLength.UseVisualStyleBackColor = true;
            this.chkCorrectFlameLength.CheckedChanged += new System.EventHandler(this.chkCorrectFlameLength_CheckedChanged);
            // 
            // chkCorrectFFactor
            // 
            this.chkCorrectFFactor.AutoSize = true;
            this.chkCorrectFFactor.Location = new System.Drawing.Point(6, 143);
            this.chkCorrectFFactor.Name = "chkCorrectFFactor";
            this.chkCorrectFFactor.Size = new System.Drawing.Size(228, 17);
            this.chkCorrectFFactor.TabIndex = 15;
            this.chkCorrectFFactor.Text = "Apply Correction to Fraction Heat Radiated";
            this.chkCorrectFFactor.UseVisualStyleBackColor = true;
            this.chkCorrectFFactor.CheckedChanged += new System.EventHandler(this.chkCorrectFFactor_CheckedChanged);
            // 
            // flxAssistFluid
            // 
            this.flxAssistFluid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxAssistFluid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
            this.flxAssistFluid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxAssistFluid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxAssistFluid.ColumnInfo = resources.GetString("flxAssistFluid.ColumnInfo");
            this.flxAssistFluid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxAssistFluid.Location = new System.Drawing.Point(6, 18);
            this.flxAssistFluid.Name = "flxAssistFluid";
            this.flxAssistFluid.Rows.Count = 6;
            this.flxAssistFluid.Rows.DefaultSize = 17;
            this.flxAssistFluid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.flxAssistFluid.Size = new System.Drawing.Size(242, 104);
            this.flxAssistFluid.TabIndex = 14;
            this.flxAssistFluid.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxAssistFluid_BeforeSelChange);
            this.flxAssistFluid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxAssistFluid_BeforeEdit);
            this.flxAssistFluid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxAssistFluid_AfterEdit);
            // 
            // lblLPAirNote
            // 
            this.lblLPAirNote.AutoSize = true;
            this.lblLPAirNote.Location = new System.Drawing.Point(5, 124);
            this.lblLPAirNote.Name = "lblLPAirNote";
            this.lblLPAirNote.Size = new System.Drawing.Size(235, 13);
            this.lblLPAirNote.TabIndex = 17;
            this.lblLPAirNote.Text = "* relative to comp\'s stoichiometric air requirement";
            // 
            // viewAssistFluid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(263, 272);
            this.Controls.Add(this.grpAssistFluid);
            this.Controls.Add(this.tbAssistFluidStatus);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.tbAssistFluidName);
            this.Controls.Add(this.lblName);
            this.hlpFile.SetHelpKeyword(this, "1260");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = global::Flaresim.globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 284);
            this.Name = "viewAssistFluid";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Assist Fluid";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewAssistFluid_FormClosing);
            this.Load += new System.EventHandler(this.viewAssistFluid_Load);
            this.grpAssistFluid.ResumeLayout(false);
            this.grpAssistFluid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxAssistFluid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
