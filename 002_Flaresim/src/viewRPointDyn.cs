/*
 * Shows a receptor point's time-step results as a read-only table and as a chart, each on its own
 * tab of a window. On load both tabs are set up, and then the name box and the selected tab are
 * filled from the point. Switching tabs refreshes the name and rebuilds only the newly selected
 * tab. The _inupdate flag is set while these refreshes run, so the name box's Leave handler does
 * not write back to the point. Closing by the user hides the window rather than destroying it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
	public class viewRPointDyn : Form
	{
		/// <summary>
		/// Receptor point whose name, time-step series, plot variable and chart this window
		/// displays and edits.
		/// </summary>
		private fswRPoint _rpointObj;

		/// <summary>
		/// True while UpdateData or UpdateResults runs, so tbRPointName_Leave skips SetName during
		/// programmatic text changes.
		/// </summary>
		private bool _inupdate;

		private System.ComponentModel.IContainer components;

        private TabControl tcRPointDyn;

        private TabPage tcpResults;

		private Button btnExportResults;

		private TabPage tcpPlots;

		private Button btnExportPlot;

		private C1Chart ch2Chart;

		private C1FlexGrid flxPlotSelect;

		public TextBox tbRPointName;

		private System.Windows.Forms.Label envLabel;

		private HelpProvider hlpFile;

		private C1FlexGrid flxResults;

		/// <summary>
		/// Keeps the given point and gives the whole form help topic 1357 in the shared help file.
		/// UpdateResults later switches the topic to match the open tab.
		/// </summary>
		public viewRPointDyn(fswRPoint ThePoint)
		{
			InitializeComponent();
			_rpointObj = ThePoint;
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1357");
		}

		private void viewRPointDyn_Load(object sender, EventArgs e)
		{
			InitialiseResultsTab();
			InitialisePlotSelectTab();
			UpdateData();
			UpdateResults();
		}

		private void tbRPointName_Leave(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_rpointObj.SetName(tbRPointName.Text);
				UpdateData();
			}
		}

		/// <summary>
		/// Sizes the results grid to the point's step count and centres both fixed header rows
		/// (unit name and unit symbol).
		/// </summary>
		public void InitialiseResultsTab()
		{
			FormatResultsData();
			grids.UpdateSize(flxResults, 15, true);
			flxResults.Rows[0].Style = grids.CentredHeaderStyle;
			flxResults.Rows[1].Style = grids.CentredHeaderStyle;
		}

		private void FormatResultsData()
		{
			// Two header rows plus one row per time step, so 10 steps give 12 rows. The designer
			// marks the first two rows as fixed.
			flxResults.Rows.Count = 2 + _rpointObj.DynNumTimeSteps;
			flxResults.Cols.Count = 8;
			for (int i = 0; i < flxResults.Cols.Count; i++)
			{
				flxResults.Cols[i].Width = 110;
				flxResults.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
			}
		}

		/// <summary>
		/// Cancelling both selection and editing makes the results grid display-only.
		/// </summary>
		private void flxResults_BeforeSelChange(object sender, RangeEventArgs e)
		{
			e.Cancel = true;
		}

		private void flxResults_BeforeEdit(object sender, RowColEventArgs e)
		{
			e.Cancel = true;
		}

		private void UpdateResults_Results()
		{
			FormatResultsData();
			flxResults[0, 0] = "Time";
			flxResults[1, 0] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;
			flxResults[0, 1] = "Radiation";
			flxResults[1, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
			flxResults[0, 2] = "Temperature";
			flxResults[1, 2] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
			flxResults[0, 3] = "Noise";
			flxResults[1, 3] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
			flxResults[0, 4] = "Noise A";
			flxResults[1, 4] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
			flxResults[0, 5] = "Average Noise";
			flxResults[1, 5] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
			flxResults[0, 6] = "Concentration";
			flxResults[1, 6] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
			flxResults[0, 7] = "TDU";
			flxResults[1, 7] = fswFlaresim.UnitMgr.TDU.InterfaceUnit.Symbol;
			for (int i = 0; i < _rpointObj.DynNumTimeSteps; i++)
			{
				// Data rows start below the two header rows, so time step 0 lands in row 2.
				int num = i + 2;
				flxResults[num, 0] = _rpointObj.DynTime.GetInterfaceValue(i, "sigfig");
				flxResults[num, 1] = _rpointObj.DynRadiation.GetInterfaceValue(i, "sigfig");
				flxResults[num, 2] = _rpointObj.DynTemperature.GetInterfaceValue(i, "sigfig");
				flxResults[num, 3] = _rpointObj.DynNoise.GetInterfaceValue(i, "sigfig");
				flxResults[num, 4] = _rpointObj.DynNoiseA.GetInterfaceValue(i, "sigfig");
				flxResults[num, 5] = _rpointObj.DynNoiseAvg.GetInterfaceValue(i, "sigfig");
				flxResults[num, 6] = _rpointObj.DynConcentration.GetInterfaceValue(i, "sigfig");
				flxResults[num, 7] = _rpointObj.DynTDU.GetInterfaceValue(i, "sigfig");
			}
		}

		public void InitialisePlotSelectTab()
		{
			grids.UpdateSize(flxPlotSelect, false);
			flxPlotSelect.Rows[0].Style = grids.HeaderStyle;
			flxPlotSelect[0, 0] = "Plot Variable";
			flxPlotSelect[0, 1] = "Select";
		}

		private void flxPlotSelect_BeforeSelChange(object sender, RangeEventArgs e)
		{
			// Only the Select column (column 1) can receive the selection.
			if (e.NewRange.c1 != 1)
			{
				e.Cancel = true;
			}
		}

		private void flxPlotSelect_BeforeEdit(object sender, RowColEventArgs e)
		{
			if (e.Col != 1)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// When a Select box is ticked, that row's label is passed to the point's PlotVar.
		/// Header-row or label-column edits are cancelled.
		/// </summary>
		private void flxPlotSelect_AfterEdit(object sender, RowColEventArgs e)
		{
			if (e.Col != 1 || e.Row == 0)
			{
				e.Cancel = true;
			}
			else if ((bool)flxPlotSelect[e.Row, 1])
			{
				_rpointObj.PlotVar.ValidateString(flxPlotSelect[e.Row, 0].ToString(), false);
			}
		}

		private void UpdateResults_Plots()
		{
			flxPlotSelect[1, 0] = "Radiation";
			flxPlotSelect[2, 0] = "Temperature";
			flxPlotSelect[3, 0] = "Noise";
			flxPlotSelect[4, 0] = "NoiseA";
			flxPlotSelect[5, 0] = "Average Noise";
			flxPlotSelect[6, 0] = "Concentration";
			flxPlotSelect[7, 0] = "TDU";
			// Rows 1 to 7 are ticked when their label equals PlotVar.Value. The labels are all
			// different, so at most one box shows as ticked.
			for (int i = 1; i < 8; i++)
			{
				flxPlotSelect[i, 1] = ((flxPlotSelect[i, 0].ToString() == _rpointObj.PlotVar.Value) ? true : false);
			}
			// With no time steps there is nothing to draw, so the chart is hidden instead of
			// built.
			if (_rpointObj.DynNumTimeSteps > 0)
			{
				_rpointObj.CreateDynPlot(ch2Chart);
				ch2Chart.Visible = true;
			}
			else
			{
				ch2Chart.Visible = false;
			}
		}

		public void UpdateData()
		{
			_inupdate = true;
			tbRPointName.Text = _rpointObj.Name;
			hlpFile.SetHelpKeyword(this, "1357");
			_inupdate = false;
		}

		public void UpdateResults()
		{
			_inupdate = true;
			// Chooses by the selected page's Name, so renaming a tab page in the designer sends it
			// to the default branch. Each tab also sets its own help topic.
			switch (tcRPointDyn.TabPages[tcRPointDyn.SelectedIndex].Name)
			{
			case "tcpResults":
				hlpFile.SetHelpKeyword(this, "1358");
				UpdateResults_Results();
				break;
			case "tcpPlots":
				hlpFile.SetHelpKeyword(this, "1359");
				UpdateResults_Plots();
				break;
			default:
				hlpFile.SetHelpKeyword(this, "1357");
				break;
			}
			_inupdate = false;
		}

		private void viewRPointDyn_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close is cancelled and the form hidden so it can be shown again. Other close
			// reasons carry on to FormClosed.
			if (e.CloseReason.ToString() == "UserClosing")
			{
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>
		/// Unregisters this form from the owning case's view and tells the point its dynamics view
		/// is closed.
		/// </summary>
		private void viewRPointDyn_FormClosed(object sender, FormClosedEventArgs e)
		{
			((viewCase)_rpointObj.GetCase().GetView()).RemoveFormView(this);
			_rpointObj.CloseDynView();
		}

		private void tcRPointDyn_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateData();
			UpdateResults();
		}

		private void btnExportResults_Click(object sender, EventArgs e)
		{
			grids.SaveGrid(flxResults);
		}

		private void btnExportPlot_Click(object sender, EventArgs e)
		{
			grids.SaveChart(ch2Chart);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires every event handler used above. The grids' column layouts
		/// and the chart's properties are loaded from resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewRPointDyn));
			tcRPointDyn = new TabControl();
			tcpResults = new TabPage();
			btnExportResults = new Button();
			flxResults = new C1FlexGrid();
			tcpPlots = new TabPage();
			btnExportPlot = new Button();
			ch2Chart = new C1Chart();
			flxPlotSelect = new C1FlexGrid();
			tbRPointName = new TextBox();
			envLabel = new System.Windows.Forms.Label();
			hlpFile = new HelpProvider();
			tcRPointDyn.SuspendLayout();
			tcpResults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)flxResults).BeginInit();
			tcpPlots.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)ch2Chart).BeginInit();
			((System.ComponentModel.ISupportInitialize)flxPlotSelect).BeginInit();
			SuspendLayout();
			tcRPointDyn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcRPointDyn.Controls.Add(tcpResults);
			tcRPointDyn.Controls.Add(tcpPlots);
			tcRPointDyn.Location = new Point(3, 37);
			tcRPointDyn.Name = "tcRPointDyn";
			tcRPointDyn.SelectedIndex = 0;
			tcRPointDyn.Size = new Size(524, 350);
			tcRPointDyn.TabIndex = 12;
			tcRPointDyn.SelectedIndexChanged += new EventHandler(tcRPointDyn_SelectedIndexChanged);
			tcpResults.Controls.Add(btnExportResults);
			tcpResults.Controls.Add(flxResults);
			tcpResults.Location = new Point(4, 22);
			tcpResults.Name = "tcpResults";
			tcpResults.Padding = new Padding(3);
			tcpResults.Size = new Size(516, 324);
			tcpResults.TabIndex = 1;
			tcpResults.Text = "Results";
			tcpResults.UseVisualStyleBackColor = true;
			btnExportResults.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnExportResults.Location = new Point(3, 286);
			btnExportResults.Name = "btnExportResults";
			btnExportResults.Size = new Size(138, 32);
			btnExportResults.TabIndex = 23;
			btnExportResults.Text = "Export Results";
			btnExportResults.UseVisualStyleBackColor = true;
			btnExportResults.Click += new EventHandler(btnExportResults_Click);
			flxResults.AllowDragging = AllowDraggingEnum.None;
			flxResults.AllowEditing = false;
			flxResults.AllowMerging = AllowMergingEnum.RestrictCols;
			flxResults.AllowSorting = AllowSortingEnum.None;
			flxResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			flxResults.ColumnInfo = resources.GetString("flxResults.ColumnInfo");
			flxResults.HighLight = HighLightEnum.WithFocus;
			flxResults.Location = new Point(4, 6);
			flxResults.Name = "flxResults";
			flxResults.Rows.Count = 20;
			flxResults.Rows.DefaultSize = 17;
			flxResults.Rows.Fixed = 2;
			flxResults.SelectionMode = SelectionModeEnum.Cell;
			flxResults.Size = new Size(509, 274);
			flxResults.TabIndex = 22;
			flxResults.BeforeSelChange += new RangeEventHandler(flxResults_BeforeSelChange);
			flxResults.BeforeEdit += new RowColEventHandler(flxResults_BeforeEdit);
			tcpPlots.Controls.Add(btnExportPlot);
			tcpPlots.Controls.Add(ch2Chart);
			tcpPlots.Controls.Add(flxPlotSelect);
			tcpPlots.Location = new Point(4, 22);
			tcpPlots.Name = "tcpPlots";
			tcpPlots.Size = new Size(516, 324);
			tcpPlots.TabIndex = 2;
			tcpPlots.Text = "Plots";
			tcpPlots.UseVisualStyleBackColor = true;
			btnExportPlot.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnExportPlot.Location = new Point(6, 282);
			btnExportPlot.Name = "btnExportPlot";
			btnExportPlot.Size = new Size(160, 32);
			btnExportPlot.TabIndex = 40;
			btnExportPlot.Text = "Export Plot";
			btnExportPlot.UseVisualStyleBackColor = true;
			btnExportPlot.Click += new EventHandler(btnExportPlot_Click);
			ch2Chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ch2Chart.BackColor = Color.Transparent;
			ch2Chart.Location = new Point(172, 9);
			ch2Chart.Name = "ch2Chart";
			ch2Chart.PropBag = resources.GetString("ch2Chart.PropBag");
			ch2Chart.Size = new Size(334, 305);
			ch2Chart.TabIndex = 39;
			flxPlotSelect.AllowDragging = AllowDraggingEnum.None;
			flxPlotSelect.AllowMerging = AllowMergingEnum.RestrictCols;
			flxPlotSelect.AllowResizing = AllowResizingEnum.None;
			flxPlotSelect.AllowSorting = AllowSortingEnum.None;
			flxPlotSelect.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			flxPlotSelect.ColumnInfo = resources.GetString("flxPlotSelect.ColumnInfo");
			flxPlotSelect.HighLight = HighLightEnum.WithFocus;
			flxPlotSelect.Location = new Point(6, 8);
			flxPlotSelect.Name = "flxPlotSelect";
			flxPlotSelect.Rows.Count = 8;
			flxPlotSelect.Rows.DefaultSize = 17;
			flxPlotSelect.ScrollBars = ScrollBars.None;
			flxPlotSelect.SelectionMode = SelectionModeEnum.Cell;
			flxPlotSelect.Size = new Size(162, 138);
			flxPlotSelect.StyleInfo = resources.GetString("flxPlotSelect.StyleInfo");
			flxPlotSelect.TabIndex = 38;
			flxPlotSelect.BeforeSelChange += new RangeEventHandler(flxPlotSelect_BeforeSelChange);
			flxPlotSelect.BeforeEdit += new RowColEventHandler(flxPlotSelect_BeforeEdit);
			flxPlotSelect.AfterEdit += new RowColEventHandler(flxPlotSelect_AfterEdit);
			tbRPointName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbRPointName.Location = new Point(58, 7);
			tbRPointName.Name = "tbRPointName";
			tbRPointName.Size = new Size(465, 20);
			tbRPointName.TabIndex = 11;
			tbRPointName.Leave += new EventHandler(tbRPointName_Leave);
			envLabel.AutoSize = true;
			envLabel.Location = new Point(6, 9);
			envLabel.Name = "envLabel";
			envLabel.Size = new Size(35, 13);
			envLabel.TabIndex = 10;
			envLabel.Text = "Name";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(529, 391);
			Controls.Add(tcRPointDyn);
			Controls.Add(tbRPointName);
			Controls.Add(envLabel);
			Icon = globals.AppIcon;
			MinimumSize = new Size(545, 429);
			Name = "viewRPointDyn";
			Text = "Receptor Point Dynamics";
			FormClosing += new FormClosingEventHandler(viewRPointDyn_FormClosing);
			FormClosed += new FormClosedEventHandler(viewRPointDyn_FormClosed);
			Load += new EventHandler(viewRPointDyn_Load);
			tcRPointDyn.ResumeLayout(false);
			tcpResults.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)flxResults).EndInit();
			tcpPlots.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)ch2Chart).EndInit();
			((System.ComponentModel.ISupportInitialize)flxPlotSelect).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
