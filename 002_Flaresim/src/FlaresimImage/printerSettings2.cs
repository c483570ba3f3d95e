/*
 * Keeps one set of graphic print settings, namely printer name, paper kind, margins and
 * orientation, and moves them between the Windows registry and .NET printing objects. The
 * constructor sets defaults, and InitPrintSettings overwrites them from the registry, falling back
 * to the default printer when the stored one is no longer valid. The Recall methods and the
 * QueryPageSettings handler push the stored values into page or printer settings. The Set methods
 * take them back from a dialog's result, and SaveSettings writes them to the registry. Most
 * methods wrap failures in fsexFlaresimException and carry on without rethrowing.
 */
using System;
using System.Drawing.Printing;

using Flaresim.ErrorHandling;
using Microsoft.Win32;

namespace Flaresim.FlaresimImage
{
    public class printerSettings2
    {
        /// <summary>
        /// Margins are in hundredths of an inch, the unit Margins uses, so the default 39 is about
        /// 0.39 inch.
        /// </summary>
        private int         _top;                    //Print margins
        private int         _bottom;
        private int         _left;
        private int         _right;
        private string      _printerName;
        /// <summary>
        /// System default printer at construction, used whenever no valid stored printer name
        /// exists.
        /// </summary>
        private string      _defPrinter;
        /// <summary>
        /// The raw int of a paper kind, so it can go straight into the registry; PaperKind and
        /// RawKind expose it.
        /// </summary>
        private int         _paperKind;
        private bool        _landscape;

        private string _keyName = "";

		public printerSettings2()
		{
			_keyName = globals.FSWRegKey;
			_top = 39;
			_bottom = 39;
			_left = 39;
			_right = 39;
			_landscape = true;
            PrinterSettings Settings = new PrinterSettings();
            _defPrinter = Settings.PrinterName;
            // Letter is the default paper only under a forced en-US culture; every other case
            // starts with A4.
            if(globals.ForceCulture == "en-US")
                _paperKind = (int) PaperKind.Letter;
            else
                _paperKind = (int) PaperKind.A4;
        }

        public void InitPrintSettings()
        {
            //**********************************************************
            // Routine to set up the print settings from the registry.
            //**********************************************************
            //  Revision History:
            //	V2.1.0			16/10/02 Major change to only read in from registry
            //	Original:		12/10/02
            //**********************************************************

            try
            {
                ReadSettings();
                //check if this printer still there - if not then restore to default printer
                PrinterSettings settings = new PrinterSettings();
                // Assigning the name lets IsValid report whether that printer is installed; if
                // not, the default printer replaces it while the paper and margins read alongside
                // it are kept.
                settings.PrinterName = _printerName;
                if (!settings.IsValid)
                    _printerName = _defPrinter;
            }
            catch(Exception ee)
            {
                fsexFlaresimException myEErr = new fsexFlaresimException("Unexpected error InitPrintSettings", ee);
                myEErr = null;
            }
        }

		public int Left
		{
			get {return _left;}
		}

		public int Right
		{
			get {return _right;}
		}

		public int Top
		{
			get {return _top;}
		}

		public int Bottom
		{
			get {return _bottom;}
		}

		public bool Landscape
		{
			get {return _landscape;}
		}

        public PaperKind PaperKind
        {
            // Enum.ToObject accepts any int, so a stored value with no named PaperKind still
            // converts.
            get{return (PaperKind) Enum.ToObject(typeof(PaperKind), _paperKind);}
        }
        public int RawKind
        {
            get{return _paperKind;}
        }

        public string PrinterName
        {
            get{return _printerName;}
        }


		public void RecallPageSettings(PageSettings thePS)
		{
			try
			{
				// The printer name is set first so that GetPaperSize searches that printer's paper
				// sizes.
				thePS.PrinterSettings.PrinterName = _printerName;
                thePS.PaperSize = GetPaperSize(thePS.PrinterSettings);
				thePS.Margins.Left = _left;
				thePS.Margins.Top = _top;
				thePS.Margins.Bottom = _bottom;
				thePS.Margins.Right = _right;
				thePS.Landscape = _landscape;
			}
			catch(Exception ee)
			{
				new fsexFlaresimException(string.Format("Error RecallPageSettings: {0}", ee.Message), ee);
			}
		}

		public void RecallPrinterSettings(PrinterSettings thePR)
		{
			try
			{
				thePR.PrinterName = _printerName;
				thePR.DefaultPageSettings.PaperSize = GetPaperSize(thePR);
				thePR.DefaultPageSettings.Margins.Left = _left;
				thePR.DefaultPageSettings.Margins.Top = _top;
				thePR.DefaultPageSettings.Margins.Bottom = _bottom;
				thePR.DefaultPageSettings.Margins.Right = _right;
				thePR.DefaultPageSettings.Landscape = _landscape;
			}
			catch(Exception ee)
			{
				fsexFlaresimException myEErr = new fsexFlaresimException(string.Format("Error RecallPrinterSettings: {0}", ee.Message), ee);
				myEErr = null;
			}
		}
		/// <summary>
		/// Takes paper, margins and orientation from a page setup result; the printer name is left
		/// unchanged.
		/// </summary>
		public void SetPageSettings(PageSettings thePS)
		{
			try
			{
				_paperKind = (int) thePS.PaperSize.RawKind;
				_left = thePS.Margins.Left;
				_top = thePS.Margins.Top;
				_bottom = thePS.Margins.Bottom;
				_right = thePS.Margins.Right;
				_landscape = thePS.Landscape;
			}
			catch(Exception ee)
			{
				fsexFlaresimException myEErr = new fsexFlaresimException(string.Format("Error SetPageSettings: {0}", ee.Message), ee);
				myEErr = null;
			}
		}

		/// <summary>
		/// Takes printer, paper and orientation from a print dialog result; margins are left
		/// unchanged.
		/// </summary>
		public void SetPrinterSettings(PrinterSettings thePR)
		{
			try
			{
				_printerName = thePR.PrinterName;
                _paperKind = (int) thePR.DefaultPageSettings.PaperSize.RawKind;
				_landscape = thePR.DefaultPageSettings.Landscape;
			}
			catch(Exception ee)
			{
				fsexFlaresimException myEErr = new fsexFlaresimException(string.Format("Error SetPrinterSettings: {0}", ee.Message), ee);
				myEErr = null;
			}
		}

		/// <summary>
		/// Returns the first of the printer's paper sizes whose Kind equals the stored kind; with
		/// no match, or on any error, the default printer's default paper size is returned instead.
		/// </summary>
		public PaperSize GetPaperSize(PrinterSettings PR)
		{
			try
			{
				foreach(PaperSize ps in PR.PaperSizes)
				{
					if ((int) ps.Kind == _paperKind)
						return ps;
				}
				// cant find kind - so use default
				PrinterSettings TempPR = new PrinterSettings();
				return  TempPR.DefaultPageSettings.PaperSize;
			}
			catch(Exception ee)
			{
				fsexFlaresimException myEErr = new fsexFlaresimException(string.Format("Error GetPaperSize: {0}", ee.Message), ee);
				myEErr = null;
				PrinterSettings TempPR = new PrinterSettings();
				return  TempPR.DefaultPageSettings.PaperSize;
			}
		}
		private void ReadSettings()
        {
            //**********************************************************
            // Routine to read the printer settings from the registry.
            //**********************************************************
            //  Revision History:
            //	V2.3.0			12/03 modified for paper size fix and extra error checking
            //	V2.2.0			21/01/04 changed return type
            //	V2.1.0			16/10/02 major change to only use the registry
            //	V2.0.0			30/09/02 revised to extra registry usage
            //	Original:		12/10/02
            //**********************************************************

            try
            {
                // Nothing is read unless the recall preference is on, so the constructor defaults
                // stay in force.
                if(fswFlaresim.Preferences.RecallGraphicPrinter == true)
                {
                    try
                    {
                        _printerName = null;
                        // A failed read of the name is swallowed, leaving it null.
                        _printerName = (string) Registry.GetValue(_keyName, "PrinterName", _printerName);
                    }
                    catch
                    {}
                    
                    // With no stored name the default printer is used and no other value is read,
                    // so margins, paper and orientation keep their defaults.
                    if(_printerName == null || _printerName == string.Empty)
                    {
                        _printerName = _defPrinter;
                    }
                    else
                    {
                        // Each value is cast straight to int, so it must be stored as a number, as
                        // SaveSettings does; a failing read jumps to the outer catch, keeping the
                        // values already assigned.
                        _paperKind = (int) Registry.GetValue(_keyName, "PageSize", _paperKind);
                        _top = (int) Registry.GetValue(_keyName, "TopMargin", _top);
                        _bottom = (int) Registry.GetValue(_keyName, "BottomMargin", _bottom);
                        _left = (int) Registry.GetValue(_keyName, "LeftMargin", _left);
                        _right = (int) Registry.GetValue(_keyName, "RightMargin", _right);
                        // SaveSettings writes a bool, which the registry holds as text, so it
                        // comes back as a string for GetTrueFalse to parse.
                        _landscape = generics.GetTrueFalse((string)Registry.GetValue(_keyName, "Landscape", _landscape));                    
                    }
                }
            }
            catch (Exception ee)
            {
                fsexFlaresimException myEErr = new fsexFlaresimException(string.Format("Error ReadSettings: {0}", ee.Message), ee);
                myEErr = null;
            }
        }


        public void SaveSettings()
        {
            //**********************************************************
            // Routine to save the current draft printout settings.
            //**********************************************************
            //  Revision History:
            //	V2.3.0			12/03 modified for paper size fix
            //	V2.2.0			1/01/04 typo fix
            //	V2.1.0			30/09/02 revised to extra registry usage
            //	Original:		12/10/02
            //**********************************************************
            try
            {
                // A null name is not written, leaving any earlier stored name in place; every
                // other value is always written.
                if (_printerName != null)
                    Registry.SetValue(_keyName, "PrinterName", _printerName);
                Registry.SetValue(_keyName, "TopMargin", _top);
                Registry.SetValue(_keyName, "BottomMargin", _bottom);
                Registry.SetValue(_keyName, "LeftMargin", _left);
                Registry.SetValue(_keyName, "RightMargin", _right);
                Registry.SetValue(_keyName, "PageSize", _paperKind);
                Registry.SetValue(_keyName, "Landscape", _landscape);
            }
            catch(Exception ee)
            {
                fsexFlaresimException myEErr = new fsexFlaresimException(string.Format("Error SaveSettings: {0}", ee.Message), ee);
                myEErr = null;
            }
        }

        /// <summary>
        /// Handler for a print document's QueryPageSettings event that applies the stored paper,
        /// orientation and margins to each page. Unlike the other methods it has no catch, so any
        /// error reaches the print run.
        /// </summary>
        public void QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            e.PageSettings.PaperSize = GetPaperSize(e.PageSettings.PrinterSettings);
            e.PageSettings.Landscape = _landscape;
            e.PageSettings.Margins.Left = _left;
            e.PageSettings.Margins.Right = _right;
            e.PageSettings.Margins.Top = _top;
            e.PageSettings.Margins.Bottom = _bottom;
        }
    }
}
