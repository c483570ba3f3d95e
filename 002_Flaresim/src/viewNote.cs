/*
 * Edits a single fswNote through a form that shows its name, author, revision and description,
 * plus its Created and Modified values. On load, the grids get their labels and UpdateData and
 * UpdateResults copy the note's values into the controls. Edits go back to the note when a grid
 * cell finishes editing or a text box loses focus. After each accepted change, the note's
 * UpdateModified value is written into the Modified cell. When the user closes the form it is only
 * hidden, so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;




namespace Flaresim
{
    public class viewNote : Form	
    {

        #region Private fields
        private fswNote _noteObj;
        private IContainer components;
        private GroupBox grpNoteData;
        private Label lblDesc;
        private TextBox tbDescription;
        private GroupBox grpNoteDetails;
        private C1FlexGrid flxNoteDetails;
        private HelpProvider hlpFile;
        private C1FlexGrid flxNoteData;
        public TextBox tbNoteName;
        private Label noteLabel;
        private Button btnDelete;
        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// The note is kept for the life of the form. The help keyword set here replaces the
        /// form-level keyword set in InitializeComponent.
        /// </summary>
        public viewNote(fswNote theNote)
        {
            this.InitializeComponent();
            this._noteObj = theNote;
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "1600");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(viewNote));
            this.grpNoteData = new GroupBox();
            this.flxNoteData = new C1FlexGrid();
            this.lblDesc = new Label();
            this.tbDescription = new TextBox();
            this.grpNoteDetails = new GroupBox();
            this.flxNoteDetails = new C1FlexGrid();
            this.hlpFile = new HelpProvider();
            this.tbNoteName = new TextBox();
            this.noteLabel = new Label();
            this.btnDelete = new Button();
            this.grpNoteData.SuspendLayout();
            ((ISupportInitialize)this.flxNoteData).BeginInit();
            this.grpNoteDetails.SuspendLayout();
            ((ISupportInitialize)this.flxNoteDetails).BeginInit();
            this.SuspendLayout();
            // 
            // grpNoteData
            // 
            this.grpNoteData.Controls.Add(this.flxNoteData);
            this.grpNoteData.Controls.Add(this.lblDesc);
            this.grpNoteData.Controls.Add(this.tbDescription);
            this.grpNoteData.Location = new Point(7, 50);
            this.grpNoteData.Margin = new Padding(4);
            this.grpNoteData.Name = "grpNoteData";
            this.grpNoteData.Padding = new Padding(4);
            this.grpNoteData.Size = new Size(592, 364);
            this.grpNoteData.TabIndex = 17;
            this.grpNoteData.TabStop = false;
            this.grpNoteData.Text = "Note Data";
            // 
            // flxNoteData
            // 
            this.flxNoteData.AllowDragging = AllowDraggingEnum.None;
            this.flxNoteData.AllowMerging = AllowMergingEnum.RestrictCols;
            this.flxNoteData.AllowSorting = AllowSortingEnum.None;
            this.flxNoteData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxNoteData.ColumnInfo = resources.GetString("flxNoteData.ColumnInfo");
            this.flxNoteData.HighLight = HighLightEnum.WithFocus;
            this.flxNoteData.Location = new Point(8, 23);
            this.flxNoteData.Margin = new Padding(4);
            this.flxNoteData.Name = "flxNoteData";
            this.flxNoteData.Rows.Count = 3;
            this.flxNoteData.Rows.DefaultSize = 17;
            this.flxNoteData.SelectionMode = SelectionModeEnum.Cell;
            this.flxNoteData.Size = new Size(575, 59);
            this.flxNoteData.TabIndex = 2;
            this.flxNoteData.BeforeSelChange += new RangeEventHandler(this.flxNoteData_BeforeSelChange);
            this.flxNoteData.AfterEdit += new RowColEventHandler(this.flxNoteData_AfterEdit);
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new Point(8, 93);
            this.lblDesc.Margin = new Padding(4, 0, 4, 0);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new Size(79, 17);
            this.lblDesc.TabIndex = 16;
            this.lblDesc.Text = "Description";
            // 
            // tbDescription
            // 
            this.tbDescription.AcceptsReturn = true;
            this.tbDescription.Location = new Point(9, 116);
            this.tbDescription.Margin = new Padding(4);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ScrollBars = ScrollBars.Vertical;
            this.tbDescription.Size = new Size(573, 240);
            this.tbDescription.TabIndex = 3;
            this.tbDescription.Leave += new EventHandler(this.tbDescription_Leave);
            // 
            // grpNoteDetails
            // 
            this.grpNoteDetails.Controls.Add(this.flxNoteDetails);
            this.grpNoteDetails.Location = new Point(7, 421);
            this.grpNoteDetails.Margin = new Padding(4);
            this.grpNoteDetails.Name = "grpNoteDetails";
            this.grpNoteDetails.Padding = new Padding(4);
            this.grpNoteDetails.Size = new Size(592, 75);
            this.grpNoteDetails.TabIndex = 19;
            this.grpNoteDetails.TabStop = false;
            this.grpNoteDetails.Text = "Note Details";
            // 
            // flxNoteDetails
            // 
            this.flxNoteDetails.AllowDragging = AllowDraggingEnum.None;
            this.flxNoteDetails.AllowMerging = AllowMergingEnum.RestrictCols;
            this.flxNoteDetails.AllowSorting = AllowSortingEnum.None;
            this.flxNoteDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxNoteDetails.ColumnInfo = resources.GetString("flxNoteDetails.ColumnInfo");
            this.flxNoteDetails.HighLight = HighLightEnum.WithFocus;
            this.flxNoteDetails.Location = new Point(8, 23);
            this.flxNoteDetails.Margin = new Padding(4);
            this.flxNoteDetails.Name = "flxNoteDetails";
            this.flxNoteDetails.Rows.Count = 2;
            this.flxNoteDetails.Rows.DefaultSize = 17;
            this.flxNoteDetails.Rows.Fixed = 0;
            this.flxNoteDetails.ScrollBars = ScrollBars.None;
            this.flxNoteDetails.SelectionMode = SelectionModeEnum.Cell;
            this.flxNoteDetails.Size = new Size(575, 44);
            this.flxNoteDetails.TabIndex = 4;
            // 
            // tbNoteName
            // 
            this.hlpFile.SetHelpKeyword(this.tbNoteName, "1251");
            this.hlpFile.SetHelpNavigator(this.tbNoteName, HelpNavigator.TopicId);
            this.tbNoteName.Location = new Point(73, 13);
            this.tbNoteName.Margin = new Padding(4);
            this.tbNoteName.Name = "tbNoteName";
            this.hlpFile.SetShowHelp(this.tbNoteName, true);
            this.tbNoteName.Size = new Size(521, 22);
            this.tbNoteName.TabIndex = 1;
            this.tbNoteName.Leave += new EventHandler(this.tbNoteName_Leave);
            // 
            // noteLabel
            // 
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new Point(13, 15);
            this.noteLabel.Margin = new Padding(4, 0, 4, 0);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new Size(45, 17);
            this.noteLabel.TabIndex = 20;
            this.noteLabel.Text = "Name";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(7, 504);
            this.btnDelete.Margin = new Padding(4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(105, 39);
            this.btnDelete.TabIndex = 22;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // viewNote
            // 
            this.AutoScaleDimensions = new SizeF(8f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(607, 553);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.tbNoteName);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.grpNoteDetails);
            this.Controls.Add(this.grpNoteData);
            this.hlpFile.SetHelpKeyword(this, "1210");
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimumSize = new Size(609, 526);
            this.Name = "viewNote";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Note";
            this.FormClosing += new FormClosingEventHandler(this.viewNote_FormClosing);
            this.Load += new EventHandler(this.viewNote_Load);
            this.grpNoteData.ResumeLayout(false);
            this.grpNoteData.PerformLayout();
            ((ISupportInitialize)this.flxNoteData).EndInit();
            this.grpNoteDetails.ResumeLayout(false);
            ((ISupportInitialize)this.flxNoteDetails).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void viewNote_Load(object sender, System.EventArgs e)
        {
            {

                grids.UpdateSize(this.flxNoteData, false);
                // Row 0 is merged across columns 0 and 1 into one "Note Data" header. Column 0 of
                // the rows below holds the labels and column 1 holds the values.
                this.flxNoteData.Rows[0].AllowMerging = true;
                CellRange thisRange = this.flxNoteData.GetCellRange(0, 0, 0, 1);
                thisRange.Data = "Note Data";
                this.flxNoteData.Rows[0].Style = grids.HeaderStyle;
                this.flxNoteData[1, 0] = "Author";
                this.flxNoteData[2, 0] = "Revision";


                // flxNoteDetails has no fixed rows, so row 0 is Created and row 1 is Modified,
                // with their values in column 1.
                grids.UpdateRowSize(this.flxNoteDetails);
                this.flxNoteDetails[0, 0] = "Created";
                this.flxNoteDetails[1, 0] = "Modified";

                this.UpdateData();
                this.UpdateResults();
            }
        }

        /// <summary>
        /// Cancelling any selection that includes column 0 keeps the label column from being
        /// selected or edited.
        /// </summary>
        private void flxNoteData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            CellRange thisRange = e.NewRange;

            if (thisRange.ContainsCol(0))
            {
                e.Cancel = true;
            }
        }

        private void flxNoteData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = this.flxNoteData;

                // Only column 1 holds note values, so edits elsewhere are ignored.
                if (e.Col == 1)
                {
                    // If validation fails, the cell is reset to the note's current value. The
                    // comparison below then finds no change, so the note is not written and
                    // Modified is not touched.
                    if (!generics.ValidateUserInput(this.flxNoteData[e.Row, e.Col].ToString(), "@()", 150))
                    {
                        if (e.Row == 1)
                        {
                            this.flxNoteData[1, 1] = this._noteObj.Author;
                        }
                        else if (e.Row == 2)
                        {
                            this.flxNoteData[2, 1] = this._noteObj.Revision;
                        }
                    }
                    switch (e.Row)
                    {
                        case 1:
                            // Example: the author is "Smith" and the user enters "Jones". The cell
                            // no longer matches, so the note gets "Jones" and the Modified cell is
                            // refreshed. Re-entering "Smith" over "Smith" changes nothing.
                            if (this.flxNoteData[1, 1].ToString() != this._noteObj.Author)
                            {
                                this._noteObj.Author = this.flxNoteData[1, 1].ToString();
                                this.flxNoteDetails[1, 1] = this._noteObj.UpdateModified;
                            }
                            break;
                        case 2:
                            if (this.flxNoteData[2, 1].ToString() != this._noteObj.Revision)
                            {
                                this._noteObj.Revision = this.flxNoteData[2, 1].ToString();
                                this.flxNoteDetails[1, 1] = this._noteObj.UpdateModified;
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure is rethrown wrapped, with the handler name as a prefix.
                throw new fsexFlaresimException("flxNoteData_AfterEdit:", exception);
            }
        }

        /// <summary>
        /// Copies only the user-editable fields. Timestamps are handled by UpdateResults.
        /// </summary>
        public void UpdateData()
        {
            this.tbNoteName.Text = this._noteObj.Name;
            this.flxNoteData[1, 1] = this._noteObj.Author;
            this.flxNoteData[2, 1] = this._noteObj.Revision;
            this.tbDescription.Text = this._noteObj.Description;
        }

        public void UpdateResults()
        {
            this.flxNoteDetails[0, 1] = this._noteObj.Created;
            this.flxNoteDetails[1, 1] = this._noteObj.Modified;
        }

        private void viewNote_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close is cancelled and turned into Hide. Every other close
            // reason lets the form close normally.
            if (e.CloseReason.ToString() == "UserClosing")
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void tbNoteName_Leave(object sender, System.EventArgs e)
        {
            if (this.tbNoteName.Text != this._noteObj.Name)
            {
                // The name goes through SetName instead of direct assignment. UpdateData then
                // reloads the controls so they show the note's values after the call.
                this._noteObj.SetName(this.tbNoteName.Text);
                this.UpdateData();
                this.flxNoteDetails[1, 1] = this._noteObj.UpdateModified;
            }
        }

        private void tbDescription_Leave(object sender, System.EventArgs e)
        {
            if (this.tbDescription.Text != this._noteObj.Description)
            {
                // Invalid text is replaced by the stored description, and the method returns
                // before the note or Modified is touched.
                if (!generics.ValidateUserInput(this.tbDescription.Text, "<>'\"&%;={}()@!|\\/?#:", 10000))
                {
                    this.tbDescription.Text = this._noteObj.Description;
                    return;
                }

                fswFlaresim.LastFocus = this.tbDescription;
                this._noteObj.Description = this.tbDescription.Text;
                this.flxNoteDetails[1, 1] = this._noteObj.UpdateModified;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // LastFocus is cleared before the note is deleted.
            fswFlaresim.LastFocus = null;
            this._noteObj.Delete();
        }
    }
}
