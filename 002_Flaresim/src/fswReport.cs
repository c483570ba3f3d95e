/*
 * Ties one HTML report to a case. BuildDefaultReport saves the case to a .fsw file named from its
 * last calculation time, then runs an XSLT stylesheet over that file to write HTML under a folder
 * of the same name. LoadStyleSheet must succeed first, because the transform uses the compiled
 * stylesheet it stores. Delete closes any open viewReport window, removes the folder and the .fsw
 * copy, and detaches the report from the case. The static BuildReport runs the same kind of
 * transform for any given file, without a report object.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Windows.Forms;

using Flaresim.ErrorHandling;

namespace Flaresim
{
	public class fswReport
	{
		fswCase _caseObj;

		private XslCompiledTransform _styler;
		private viewReport _reportView;
		private string _reportFile;
		private string _reportName;

		private string _errorMessage;

		/// <summary>
		/// Set on the first Delete call and never cleared, so any later call returns at once.
		/// </summary>
		private bool _inDelete = false;

		public fswReport( fswCase TheCase)
		{
			// Store a reference to the case
			_caseObj = TheCase;

			// Empty means nothing has been built yet: BuildDefaultReport sets the name on the
			// first build, and Delete skips file removal while it stays empty.
			_reportFile = "";
	
		}

		public fswCase CaseObject
		{
			get {return _caseObj;}
		}

		public XElement Options
		{
			get {return _caseObj.ReportOptions.Options;}
		}


		public string ErrorMessage
		{
			get {return _errorMessage;}
		}

		public string ReportName
		{
			get {return _reportName;}
		}

		public void ViewData()
		{
			string cs = _caseObj.Name + " " + _caseObj.CaseSummary.LastCalculatedTime;
			_reportView = new viewReport(this,cs);
			_reportView.Show();

		}

		public void Delete(bool FromView)
		{
			if (_inDelete)
			{
				return;
			}
			_inDelete = true;

			try
			{
				// If this report was created in a viewCase ensure that it is closed
				if (_reportView != null)
				{
					// When FromView is true, Close is not called and the window is left to the
					// caller; the reference is dropped either way.
					if (!FromView)
					{
						_reportView.Close();
					}
					_reportView = null;
				}

				// Delete all files associated with report
				if (_reportFile.Length > 0)
				{
					// The recursive delete removes the output folder and the HTML inside it, and
					// the saved case copy beside it is removed next.
					DirectoryInfo di = new DirectoryInfo(fswFlaresim.AppFolderPath +
						 globals.FSWAppFolder + _reportFile);
					if (di.Exists)
						di.Delete(true);

					FileInfo fi = new FileInfo(fswFlaresim.AppFolderPath +
						 globals.FSWAppFolder + _reportFile + ".fsw");
					if (fi.Exists)
						fi.Delete();
				}

				// This is inside the try, so if a file deletion throws, the report stays attached
				// to the case and the exception is swallowed.
				_caseObj.RemoveReport(this);
			}
			catch(Exception)
			{
			}
		}

		public bool LoadStyleSheet()
		{
			try
			{
				_styler = new XslCompiledTransform();
				string fn;
				// A layout name without a backslash is taken as a file in the application folder;
				// one with a backslash is used as a full path.
				if (!(fswFlaresim.Preferences.ReportLayout.Contains(@"\")))
				{
					fn = fswFlaresim.AppFolderPath + globals.FSWAppFolder +
						fswFlaresim.Preferences.ReportLayout;

				}
				else
				{
					fn = fswFlaresim.Preferences.ReportLayout;
				}
				_styler.Load(fn, XsltSettings.TrustedXslt, null);
				_errorMessage = "";
				return true;
			}
			catch(Exception ex)
			{
				_errorMessage = ex.Message;
				return false;
			}
		}

		public bool BuildDefaultReport()
		{
			try
			{
				// Create a folder for report outputs
				if (_reportFile == "")
				{
					// The name is "rep" plus the case's last calculation file time, so each name
					// matches one calculation.
					_reportFile = "rep" + _caseObj.CaseSummary.LastCalcFileTime;
				}
				else if ("rep" + _caseObj.CaseSummary.LastCalcFileTime != _reportFile)
				{
					// After a recalculation the expected name differs. This exception is caught
					// below and returns true with no message, leaving the earlier output
					// unchanged.
					throw new fsexFlaresimException("Unable to refresh this report since case has been recalculated");
				}

				// Save the case
				 string fn = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _reportFile + ".fsw";
				 _caseObj.SaveCase(fn, true);

				// Set up output parameters
				_reportName = fswFlaresim.AppFolderPath + globals.FSWAppFolder + 
					_reportFile + @"\" + _reportFile + "_report.html";
				// Reads the saved .fsw copy and writes <reportFile>\<reportFile>_report.html under
				// the application folder.
				_styler.Transform(fn, _reportName);

				// Done
				_errorMessage = "";
				return true;
			}
			catch(fsexFlaresimException)
			{
				_errorMessage = "";
				return true;
			}
			catch(Exception ex)
			{
				_errorMessage = ex.Message;
				return false;
			}
		}

		public static bool BuildReport(string folderPath, string fileName)
		{
			try
			{
				XslCompiledTransform styler;

				// Load the sytlesheet 
				styler = new XslCompiledTransform();
				string fn;
				if (!(fswFlaresim.Preferences.ReportLayout.Contains(@"\")))
				{
					fn = fswFlaresim.AppFolderPath + globals.FSWAppFolder +
						fswFlaresim.Preferences.ReportLayout;

				}
				else
				{
					fn = fswFlaresim.Preferences.ReportLayout;
				}
				styler.Load(fn, XsltSettings.TrustedXslt, null);

				// folderPath is joined without a separator, so it must end with one.
				string inp = folderPath + fileName;

				// Everything before the last dot names the output folder, e.g. "run1.fsw" gives
				// "run1\run1-report.html" under folderPath. A name with no dot makes Substring
				// throw, so the method returns false.
				string outputFolder = fileName.Substring(0, fileName.LastIndexOf("."));
				string outp = folderPath + outputFolder +
						@"\" + outputFolder + "-report.html";

				// Perform the transformation
				styler.Transform(inp, outp);

				// Done
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public bool SaveReportAsCase(string FileName)
		{
			try
			{
				// Retrieve the case from the report folder
				string fn = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _reportFile + ".fsw";
				fswCase TheCase = new fswCase();
				TheCase.ReadCase(fn);

				// Save the case to the new location
				TheCase.SaveCase(FileName);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

	}

}
