using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Flaresim;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
	public partial class viewOutputGReport2 : System.Windows.Forms.Form
	{
		private fswCase _case;

		//These are bits that make up the GraphicReportsOutputOption
		private const int _outputRadiation   = 1;
		private const int _outputNoise       = 2;
		private const int _outputTemperature = 4;
		private const int _outputConcentration = 8;

		private List<gReportItem> _reportList; //This list contains entries for the reports to be generated
		private int _lastReport;               //This is the number of the last report printed
		private graphicReport2 _GR;            //Use this for all graphicReport2 operations


		public viewOutputGReport2(fswCase TheCase)
		{ 
			InitializeComponent();

			_case = TheCase;

            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1530");

            _reportList = new List<gReportItem>();
			// One instance is reused for every page of a print run.
			_GR          = new graphicReport2();
		}

		private void viewOutputGReport_Load(object sender, System.EventArgs e)
		{
			this.lbItems.Items.Clear();
			this.lbItems.Items.Add("All");
			foreach(fswRGrid g in _case.RGrids) //Add Receptor Grids
			{
				this.lbItems.Items.Add("Grid:" + g.Name);
			}
			if(_case.CalcOptions.ActiveEnvironment != null) 
			{
           		if(_case.CalcOptions.ActiveEnvironment.DoWindSpeedArray.Value || _case.CalcOptions.ActiveEnvironment.DoWindSpeedvsDirection.Value)
				{
					foreach(fswRPoint p in _case.RPoints) //Add Points if we do winds
					{
						this.lbItems.Items.Add("Point:" + p.Name);
					}
				}
			}
			foreach(fswGDisp d in _case.GDispersions) //Add Dispersions
			{
				// Only contour dispersions are offered in the list.
				if (d.CalcType == globals.fswDispCalcType.dctContour) this.lbItems.Items.Add("Dispersion:" + d.Name);
			}

			//Default: Show all plot types
			chkRadiation.Checked     = true;
			chkNoise.Checked         = true;
			chkTemperature.Checked   = true;
			chkConcentration.Checked = true;	
			//If options were previously saved then apply them.
			int opts = GetOutputOptions();
			// A negative result means nothing was saved, so every plot type stays checked. A saved
			// 0 is still applied and clears all four. A saved 5 (radiation 1 + temperature 4)
			// unchecks noise and concentration.
			if(opts >= 0)
			{
				if ((opts & _outputRadiation) == 0)     chkRadiation.Checked     = false;
				if ((opts & _outputNoise) == 0)         chkNoise.Checked         = false;
				if ((opts & _outputTemperature) == 0)   chkTemperature.Checked   = false;
				if ((opts & _outputConcentration) == 0) chkConcentration.Checked = false;
			}

			//Set default file type to JPG
			this.sbFileType.SelectedItem = "JPG";
		
			//Set up the output progress bar
			this.tbOutputProgress.BackColor = globals.TableHeaderBackColour;
			// Kept hidden until an output run shows progress in it.
			this.tbOutputProgress.Visible   = false;
		}
 		
		private void PrintGReports(int Mode) 
		/// <summary>
		/// Print graphic reports. A list representing the reports to be printed is built up and then the print and print-preview events page through
		/// this list.
		/// Mode = 0 then go straight to printer
		///      = 1 goto print preview
		/// </summary>
		{
			try
			{
				// The shared print document is locked for the whole run. Every path after this
				// succeeds must release it, as the normal path and the catch both do.
				if(!fswFlaresim.LockPrintDocument()) 
				{
					MessageBox.Show("Flaresim is already busy printing");
					return;
				}
				// Reset before building, so a second print or preview from the same dialog starts
				// again at the first report.
				_reportList.Clear();
				_lastReport = 0;
				//Firstly lets build up the list of graphic reports to be printed.
				//This will be included in the print event
				//Go thru grids
				foreach(fswRGrid rg in _case.RGrids) {
					bool addG = false;
					// Index 0 is the "All" entry added first in Load. When it is the first
					// selected item, every object is included whatever else is selected.
					if(lbItems.SelectedIndex == 0) 
					{
						addG = true;
					}
					else if(lbItems.SelectedItems.IndexOf("Grid:" + rg.Name) >= 0) 
					{
						addG = true;
					}
					if(addG) 
					{
						//Radiation for this grid?
						if(chkRadiation.Checked) 
						{
							// The third argument is the plot type: 0 radiation, 1 noise, 2
							// temperature, 3 concentration. The same numbering is used when saving
							// files.
							gReportItem rad1 = new gReportItem(globals.fswGraphicReportType.grtGrid, rg, 0, rg.LayoutFileFull);
							_reportList.Add(rad1);
						}
						//Noise for this grid?
						if(chkNoise.Checked) 
						{
							gReportItem noise1 = new gReportItem(globals.fswGraphicReportType.grtGrid, rg, 1, rg.LayoutFileFull);
							_reportList.Add(noise1);
						}			
						//Temperature for this grid?
						if(chkTemperature.Checked) 
						{
							gReportItem temp1 = new gReportItem(globals.fswGraphicReportType.grtGrid, rg, 2, rg.LayoutFileFull);
							_reportList.Add(temp1);
						}						
						//Concentration for this grid?
						if(chkConcentration.Checked && _case.CalcOptions.JetDispersion.Value)
						{
							gReportItem conc1 = new gReportItem(globals.fswGraphicReportType.grtGrid, rg, 3, rg.LayoutFileFull);
							_reportList.Add(conc1);
						}							
					}
					
				}	
				//Loop thru the points
				foreach(fswRPoint rp in _case.RPoints) {
					bool addP = false;
					if(lbItems.SelectedIndex == 0) 
					{
						addP = true;
					}
					else if(lbItems.SelectedItems.IndexOf("Point:" + rp.Name) >= 0) 
					{
						addP = true;
					}
					if(addP) 
					{
                        // Wind-rose reports are added only under the same wind options that made
                        // Load list the points.
                        if (_case.CalcOptions.ActiveEnvironment != null && (_case.CalcOptions.ActiveEnvironment.DoWindSpeedArray.Value || _case.CalcOptions.ActiveEnvironment.DoWindSpeedvsDirection.Value))
						{
							gReportItem pr = new gReportItem(globals.fswGraphicReportType.grtPoint, rp, 0, rp.LayoutFileFull); 
							_reportList.Add(pr);
						}
					} //endif added
				}
				//Loop thru dispersions
				foreach(fswGDisp d in _case.GDispersions) 
				{
					bool addD = false;
					if(lbItems.SelectedIndex == 0) 
					{
						addD = true;
					}
					else if(lbItems.SelectedItems.IndexOf("Dispersion:" + d.Name) >= 0) 
					{
						addD = true;
					}
					if(addD) 
					{
						gReportItem dr = new gReportItem(globals.fswGraphicReportType.grtDisp, d, 0, d.LayoutFileFull); 
						_reportList.Add(dr);
					}
			}
			

		  //Now print	
			System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
			pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pd_PrintPage);
			// Page settings are taken from the saved print settings for each page.
			pd.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(fswFlaresim.SavedPrintSettings.QueryPageSettings);
			pd.PrinterSettings.PrinterName = fswFlaresim.SavedPrintSettings.PrinterName;
			if(Mode == 1) 
			{
				viewPrintPreview pv = new viewPrintPreview(pd);
				pv.ShowDialog();
				pv.Dispose();
				// Forces a generation-1 collection once the preview and its rendered pages are
				// disposed.
				GC.Collect(1, GCCollectionMode.Forced);	//Free this memory
			}
			else if(Mode == 0) 
			{
				tbOutputProgress.Visible  = true;
				// Print runs here on the UI thread and raises PrintPage once per page before
				// returning.
				pd.Print();
				tbOutputProgress.Visible  = false;
			}
			fswFlaresim.ReleasePrintDocument();
			pd.Dispose();	//Free the memory
		    GC.Collect(1, GCCollectionMode.Forced);	//Free this memory
            }
			catch(Exception exc)
			{
				fswFlaresim.ReleasePrintDocument();
				new fsexFlaresimException("Print Error", exc);					
			}

		}

		public void pd_PrintPage(object sender,
			System.Drawing.Printing.PrintPageEventArgs ev) 
		{
			//Prints a page from _reportList, If all pages have been printed 
			//we do nothing. If not we print the next page from the list.
			//The printing proper is handled by the graphicReport2 class
			try
			{
				// Pages through _reportList with _lastReport as cursor. Each call prints one
				// entry, and HasMorePages stays true only while entries remain, so 3 entries give
				// exactly 3 pages.
				if(_reportList.Count == 0 || _lastReport >= _reportList.Count) 
				{
					ev.HasMorePages = false;
				}
				else 
				{
					gReportItem cr = _reportList[_lastReport];
					// Refresh repaints now so the progress text shows while the UI thread is busy
					// printing.
					tbOutputProgress.Text = "Printing " + cr.TheObject.Name;
					Refresh();
					if(cr.ReportType == globals.fswGraphicReportType.grtGrid)
					{
						_GR.PrintIsoplethReport(ev, cr.TheObject, cr.IsoType, cr.LayoutFile); 
					}
					else if(cr.ReportType == globals.fswGraphicReportType.grtDisp)
					{
						_GR.PrintIsoplethReport(ev, cr.TheObject, cr.IsoType, cr.LayoutFile); 
					}
					else if(cr.ReportType == globals.fswGraphicReportType.grtPoint)
					{
						fswRPoint rpoint = (fswRPoint)cr.TheObject;
						_GR.PrintWindRoseReport(ev, rpoint, cr.LayoutFile); 
					}
					_lastReport ++;
					if(_lastReport < _reportList.Count) 
					{
						ev.HasMorePages = true;
					}
				}
			}
			catch(Exception exc)
			{
				// Stops paging on error so a failing report cannot keep requesting pages.
				ev.HasMorePages = false;
				new fsexFlaresimException("Print Error", exc);					
			}
		}

		private void SavePoints(int OutputOption) 
		/// <summary>
		/// Go thru selected receptor grids and dispersions and save isopleth data to files
		/// </summary>
		{
			//First obtain directory to save things
			string startDir = "";
			System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
			fd.Description = "Select output directory for Isopleth points output";
			fd.ShowNewFolderButton = true;
			// The folder picker starts in the case folder. Cancelling it returns before anything
			// is written.
			fd.SelectedPath = _case.FolderName;
			if(fd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) 
			{
				startDir = fd.SelectedPath;
			}
			else return;

			foreach(fswRGrid rg in _case.RGrids) //Go thru grids
			{
				bool save = false;
				if(lbItems.SelectedIndex == 0) 
				{
					save = true;
				}
				else if(lbItems.SelectedItems.IndexOf("Grid:" + rg.Name) >= 0) 
				{
					save = true;
				}
				if(save) 
				{
					//"Grid names can all have any old characters: we need to concoct valid file names in the form 
					// "<reporttype> - <grid-name>.xyz"
					string fileBaseName = generics.CheckName(rg.Name);
					tbOutputProgress.Visible = true;
					tbOutputProgress.Text = String.Format("Saving {0}", fileBaseName);
					Refresh();
					//Radiation for this grid?
					if(chkRadiation.Checked) 
					{
						string fileName = startDir + "\\Radiation - " + fileBaseName;
						// 0 writes CSV, 1 XML and 2 a DXF script. Any other value writes no file
						// and logs nothing.
						switch(OutputOption)
					{
						case 0:
								rg.SaveToCSV(fileName + ".csv", 0);
						        break;
						case 1:
							rg.SaveToXml(fileName + ".xml", 0);
						    break;
						case 2:
                                rg.SaveToScript(fileName + ".scr", 0);
							break;
					}
					}
					//Noise for this grid?
					if(chkNoise.Checked) 
					{
						string fileName = startDir + "\\Noise - " + fileBaseName;
						switch(OutputOption)
					{
						case 0:
								rg.SaveToCSV(fileName + ".csv", 1);
						        break;
						case 1:
							rg.SaveToXml(fileName + ".xml", 1);
						    break;
						case 2:
                                rg.SaveToScript(fileName + ".scr", 1);
							break;
					}
					}			
					//Temperature for this grid?
					if(chkTemperature.Checked) 
					{
						string fileName = startDir + "\\Temperature - " + fileBaseName;
						switch(OutputOption)
					{
						case 0:
								rg.SaveToCSV(fileName + ".csv", 2);
						        break;
						case 1:
							rg.SaveToXml(fileName + ".xml", 2);
						    break;
						case 2:
                                rg.SaveToScript(fileName + ".scr", 2);
							break;
					}
					}						
					//Concentration for this grid?
					if(chkConcentration.Checked) 
					{
						string fileName = startDir + "\\Concentration - " + fileBaseName;
						switch(OutputOption)
					{
						case 0:
								rg.SaveToCSV(fileName + ".csv", 3);
						        break;
						case 1:
							rg.SaveToXml(fileName + ".xml", 3);
						    break;
						case 2:
                                rg.SaveToScript(fileName + ".scr", 3);
							break;
					}
					}							
					tbOutputProgress.Visible = false;
				}
			}

			//Now save selected dispersions
			foreach(fswGDisp d in _case.GDispersions) 
			{
				bool save = false;
				if(lbItems.SelectedIndex == 0) 
				{
					save = true;
				}
				else if(lbItems.SelectedItems.IndexOf("Dispersion:" + d.Name) >= 0) 
				{
					save = true;
				}
				if(save) 
				{
					string fileBaseName = generics.CheckName(d.Name);
					tbOutputProgress.Visible = true;
					tbOutputProgress.Text = String.Format("Saving {0}", fileBaseName);
					Refresh();					
					string fileName = startDir + "\\Dispersion - " + fileBaseName;
					switch(OutputOption)
					{
						case 0:
							d.SaveToCSV(fileName + ".csv");
							break;
						case 1:
							d.SaveToXml(fileName + ".xml");
							break;
						case 2:
							d.SaveToScript(fileName + ".scr");
							break;
					}
					tbOutputProgress.Visible = false;

				}
			}
			
			//Log message
			switch(OutputOption)
			{
				case 0:
				// "t" is the short time pattern of the current culture.
				_case.ActionMessage(String.Format("{0} : Saved isopleth CSV files to {1}", DateTime.Now.ToString("t"), startDir)); 
					break;
				case 1:
				_case.ActionMessage(String.Format("{0} : Saved isopleth XML files to {1}", DateTime.Now.ToString("t"), startDir)); 
					break;
				case 2:
				_case.ActionMessage(String.Format("{0} : Saved isopleth DXF scripts to {1}", DateTime.Now.ToString("t"), startDir)); 
					break;
			}




		}
    
		private void SaveGReports()
		{
			string startDir = "";
			System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
			fd.Description = "Select output directory for graphic report files";
			fd.ShowNewFolderButton = true;
			fd.SelectedPath = _case.FolderName;
			if(fd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) 
			{
				startDir = fd.SelectedPath;
			}
			else return;
		
			// The wait cursor is set back only after all files are written.
			Cursor.Current = Cursors.WaitCursor; 
			graphicReport2 gr = new graphicReport2();
			foreach(fswRGrid rg in _case.RGrids) { //Go thru grids
			bool save = false;
			if(lbItems.SelectedIndex == 0) 
			{
					save = true;
				}
			else if(lbItems.SelectedItems.IndexOf("Grid:" + rg.Name) >= 0) 
			{
				save = true;
			}
			if(save) 
			{
				//Grid names can all have any old characters: we need to concoct valid file names in the form 
				// "<reporttype> - <grid-name>.xyz"
				string fileBaseName = generics.CheckName(rg.Name);
				tbOutputProgress.Visible = true;
				tbOutputProgress.Text = String.Format("Saving {0}", fileBaseName);
				Refresh();
				//Radiation for this grid?
				if(chkRadiation.Checked) 
				{
					string fileName = startDir + "\\Radiation - " + fileBaseName
						+ "." + ((string)sbFileType.SelectedItem).ToLower();
					gr.SaveIsoplethReport(fileName, rg, 0, rg.LayoutFileFull);
				}
				//Noise for this grid?
				if(chkNoise.Checked) 
				{
					string fileName = startDir + "\\Noise - " + fileBaseName
						+ "." + ((string)sbFileType.SelectedItem).ToLower();
					gr.SaveIsoplethReport(fileName, rg, 1, rg.LayoutFileFull);
				}			
				//Temperature for this grid?
				if(chkTemperature.Checked) 
				{
					string fileName = startDir + "\\Temperature - " + fileBaseName
						+ "." + ((string)sbFileType.SelectedItem).ToLower();
					gr.SaveIsoplethReport(fileName, rg, 2, rg.LayoutFileFull);					
				}						
				//Concentration for this grid?
				if(chkConcentration.Checked) 
				{
					string fileName = startDir + "\\Concentration - " + fileBaseName
						+ "." + ((string)sbFileType.SelectedItem).ToLower();
					gr.SaveIsoplethReport(fileName, rg, 3, rg.LayoutFileFull);					
				}					
				tbOutputProgress.Visible = false;
			}
			}
			//Now the points
			foreach(fswRPoint rp in _case.RPoints) {
			bool save = false;
			if(lbItems.SelectedIndex == 0) 
			{
				save = true;
			}
			else if(lbItems.SelectedItems.IndexOf("Point:" + rp.Name) >= 0) 
			{
				save = true;
			}
			if(save) 
			{
				string fileBaseName = generics.CheckName(rp.Name);
            // A wind-rose file is written only when the point has a WRA or WRD result, even if it
            // is selected.
            if (rp.HasWRAResult || rp.HasWRDResult) {
					tbOutputProgress.Visible = true;
					tbOutputProgress.Text = String.Format("Saving {0}", fileBaseName);
					Refresh();
					// Graphic files use "Windrose <name>" and "Dispersion <name>" without the dash
					// used by the isopleth data exports.
					string fileName = startDir + "\\Windrose " + fileBaseName
						+ "." + ((string)sbFileType.SelectedItem).ToLower();
					gr.SaveWindRoseReport(fileName, rp, rp.LayoutFileFull);					
					tbOutputProgress.Visible = false;
				}
			}
			}
		//And the dispersions
			foreach(fswGDisp d in _case.GDispersions) {
			bool save = false;
			if(lbItems.SelectedIndex == 0) 
			{
				save = true;
			}
			else if(lbItems.SelectedItems.IndexOf("Dispersion:" + d.Name) >= 0) 
			{
				save = true;
			}
			if(save) 
			{
				string fileBaseName = generics.CheckName(d.Name);
				tbOutputProgress.Visible = true;
				tbOutputProgress.Text = String.Format("Saving {0}", fileBaseName);
				Refresh();
				string fileName = startDir + "\\Dispersion " + fileBaseName
					+ "." + ((string)sbFileType.SelectedItem).ToLower();
				gr.SaveIsoplethReport(fileName, d, 0, d.LayoutFileFull);					
				tbOutputProgress.Visible = false;
			}
			}
			//Done
			_case.ActionMessage(String.Format("{0} : Saved graphic report files to {1}", DateTime.Now.ToString("t"), startDir)); 
			Cursor.Current = Cursors.Default; 

		}
		
		private int GetOutputOptions() {
		//Get the saved output options from the registry
			int ret;
			try		{
				// Returns -1 when no value is stored. If the key itself is missing, GetValue
				// returns null and unboxing it to int throws, so the catch also yields -1. A value
				// of a type other than DWORD ends up as -1 the same way.
				ret = (int)(Registry.GetValue(globals.FSWRegKey, "GraphicReportOutputOptions", -1));
			}
			catch
			{
				ret = -1;
			}
			return ret;
		}

		private void SaveOutputOptions() {
		//Save the selected output options in the registry
			try		{
				string KeyName = globals.FSWRegKey;
				// The bits are distinct, so adding them equals OR-ing them. All four checked gives
				// 1+2+4+8 = 15.
				int val = 0;
				if(chkRadiation.Checked) val += _outputRadiation;
				if(chkNoise.Checked) val += _outputNoise;
				if(chkTemperature.Checked) val += _outputTemperature;
				if(chkConcentration.Checked) val += _outputConcentration;
				// SetValue creates the key if it is missing and stores the int as a DWORD, which
				// GetOutputOptions unboxes back to int.
				Registry.SetValue(KeyName, "GraphicReportOutputOptions", val);
			}
			catch
			{
			}
		}

		private void btnPrintGReports_Click(object sender, System.EventArgs e)
		{
			PrintGReports(0);
		}

		private void btnPrintPreview_Click(object sender, System.EventArgs e)
		{
			PrintGReports(1);
		}

		private void btnPDF_Click(object sender, System.EventArgs e)
		{
			PrintGReports(2);
		}

		private void btnSaveToCSV_Click(object sender, System.EventArgs e)
		{
	        SavePoints(0);
		}

		private void btnSaveToXML_Click(object sender, System.EventArgs e)
		{
		  SavePoints(1);
		}

		private void btnDXFScript_Click(object sender, System.EventArgs e)
		{
			SavePoints(2);
		}

		private void btnSaveGReports_Click(object sender, System.EventArgs e)
		{
				SaveGReports();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// FormClosed fires however the dialog is closed, so the plot choices are always
		/// remembered.
		/// </summary>
		private void viewOutputGReport_FormClosed(object sender, FormClosedEventArgs e)
		{
			//Save output options
			SaveOutputOptions();
		}


	}
}
