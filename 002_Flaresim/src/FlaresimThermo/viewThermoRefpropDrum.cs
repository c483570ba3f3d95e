/*
 * Builds an options panel for a Refprop thermo object, showing a two-row grid. Row 0 is a merged
 * header naming the method. Row 1 pairs the label "Flash Method" with an editable cell holding the
 * object's FlashMethod choice. Selection and editing are limited to that single value cell. Each
 * edit is validated by the thermo object and then redisplayed from it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using Flaresim.FlaresimThermo;

namespace Flaresim.FlaresimThermo
{
	public class viewThermoRefpropDrum : System.Windows.Forms.UserControl
	{
		private thermoRefprop _thermoObj;
		private System.Windows.Forms.GroupBox grpOptions;
		private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
		private System.ComponentModel.IContainer components = null;

		public viewThermoRefpropDrum(thermoRefprop TheThermoObj)
		{
			_thermoObj=TheThermoObj;
			InitializeComponent();
		}
		private void viewThermoRefpropDrum_Load(object sender, System.EventArgs e)
		{
			// Runs on Load rather than in the constructor, so the grid already exists when its
			// size, header merge and label are set.
			grids.UpdateSize(flxOptions,2,false);
			flxOptions.Rows[0].AllowMerging=true;
			CellRange cr = flxOptions.GetCellRange(0,0,0,1);
			cr.Data = string.Format("Options for {0} method",_thermoObj.MethodName);
			flxOptions.Rows[0].Style = grids.HeaderStyle;
			
			flxOptions[1,0]="Flash Method";
			UpdateData();
			
		}
		private void flxOptions_BeforeSelChange(object sender, 
			C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange cr = e.NewRange;
			// Blocks selection of the label column and of the header row, leaving cell (1,1) as
			// the only selectable cell.
			if (cr.ContainsCol(0)) 
			{
				e.Cancel=true;
			}
			if(e.NewRange.r1==0) 
			{
				e.Cancel = true;
				return;
			}

		}
		private void flxOptions_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if(e.Col == 1)
			{
				if(e.Row==1)
				{
					// Fills the combo list with FlashMethod's choices just before the edit. Any
					// other row in column 1 is cancelled, and its list is cleared.
					flxOptions.Cols[1].ComboList=_thermoObj.FlashMethod.ChoiceText;
				}
				else
				{
					e.Cancel=true;
					flxOptions.Cols[1].ComboList="";
				}
			}
		}
		private void flxOptions_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			fswFlaresim.LastFocus=flxOptions;
			if(e.Col==1 && e.Row==1)
			{
				// Validates the typed text and then rewrites the cell from FlashMethod, so the
				// grid shows the value that was accepted rather than the raw text.
				_thermoObj.FlashMethod.ValidateString(flxOptions[1,1].ToString(),false);
				grids.UpdateString(flxOptions,1,1,_thermoObj.FlashMethod);
			}

		}
		public void UpdateData()
		{
			grids.UpdateString(flxOptions,1,1,_thermoObj.FlashMethod);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose, not on finalisation.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewThermoRefpropDrum));
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
			((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
			this.grpOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.grpOptions.Controls.Add(this.flxOptions);
			this.grpOptions.Location = new System.Drawing.Point(12, 15);
			this.grpOptions.Margin = new System.Windows.Forms.Padding(4);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Padding = new System.Windows.Forms.Padding(4);
			this.grpOptions.Size = new System.Drawing.Size(549, 84);
			this.grpOptions.TabIndex = 8;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Flash Options";
			// 
			// flxOptions
			// 
			this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxOptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxOptions.ColumnInfo = resources.GetString("flxOptions.ColumnInfo");
			this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxOptions.Location = new System.Drawing.Point(8, 23);
			this.flxOptions.Margin = new System.Windows.Forms.Padding(4);
			this.flxOptions.Name = "flxOptions";
			this.flxOptions.Rows.Count = 2;
			this.flxOptions.Rows.DefaultSize = 17;
			this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxOptions.Size = new System.Drawing.Size(469, 44);
			this.flxOptions.TabIndex = 5;
			this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
			this.flxOptions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_BeforeEdit);
			this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
			// 
			// viewThermoRefpropDrum
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpOptions);
			this.Name = "viewThermoRefpropDrum";
			this.Size = new System.Drawing.Size(573, 150);
			this.Load += new System.EventHandler(this.viewThermoRefpropDrum_Load);
			((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
			this.grpOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
