/*
 * Holds one case's report options as a Report_Preferences XElement tree. Each section holds "True"
 * or "False"; a section with subsections keeps its own switch in a Value attribute and its
 * subsections as child elements. The constructor loads PrintPreferences.xml from the application
 * folder and falls back to a built-in tree when that fails, and XmlSavePrintPreferences writes the
 * tree to a file. XmlRead replaces the tree with the one stored in a case file, first adding the
 * sections that earlier file versions lack. XmlSave appends the tree to a case element being
 * written.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

using Flaresim.ErrorHandling;

namespace Flaresim
{
	public class fswReportOpts
	{
		//
		// Attributes
		//
		private fswCase _caseObj;
		/// <summary>
		/// Each load replaces the whole tree; nothing is merged with the previous one.
		/// </summary>
		private XElement _repOptions;

		#region Contructors

		//
		// Constructors
		//
		public fswReportOpts(fswCase TheCase)
		{
			// Store a reference to the case this report applies to
			_caseObj = TheCase;

			SetDefaults();
		}
		#endregion

		#region Methods

		public XElement Options
		{
			get { return _repOptions; }
		}

		/// <summary>
		/// Set default preferences if valid preferences
		/// not available
		/// </summary>
		public void SetDefaults()
		{
			// Any failure to read the file, such as a missing file or a different root element,
			// leads to the built-in defaults.
			if (!XmlReadPrintPreferences(fswFlaresim.AppFolderPath + globals.FSWAppFolder + "PrintPreferences.xml"))
			{
				SetInternalDefaults();
			}
		}

		private void SetInternalDefaults()
		{
			// Every section is on except Grid_Tables, and LinesPerPage starts at 63.
			_repOptions = new XElement("Report_Preferences",
					new XAttribute("Value", "True"),
					new XAttribute("LinesPerPage", "63"),
					new XElement("Page_Header", "True"),
					new XElement("QA_Sheet", "True"),
					new XElement("Calculation_Options", "True"),
					new XElement("Environments", "True"),
					new XElement("Stack_Configuration",
						   new XAttribute("Value", "True"),
						   new XElement("Stack_Data", "True"),
						   new XElement("Sterile_Area", "True")),
					new XElement("Fluid_Data",
						new XAttribute("Value", "True"),
						new XElement("Input_Data", "True"),
						new XElement("Results", "True")),
					new XElement("Assist_Fluids", "True"),
					new XElement("Tips",
						   new XAttribute("Value", "True"),
						   new XElement("Input_Data", "True"),
						   new XElement("Results",
							  new XAttribute("Value", "True"),
							  new XElement("General", "True"),
							  new XElement("Flame_Shape",
								 new XAttribute("Value", "True"),
								 new XElement("Show_3D_Chart", "True"),
								 new XElement("Show_2D_Charts", "True")),
							  new XElement("Noise", "True"),
							  new XElement("StackGas", "True")),
						   new XElement("Purge_Gas", "True"),
						   new XElement("Dynamics",
							  new XAttribute("Value", "True"),
							  new XElement("Dynamic_Input", "True"),
							  new XElement("Dynamic_Results", "True"),
							  new XElement("Dynamic_Plot", "True"))),
					new XElement("Receptor_Points",
						   new XAttribute("Value", "True"),
						   new XElement("Receptor_Summary", "True"),
						   new XElement("Receptor_InputData", "True"),
						   new XElement("Receptor_Results",
							  new XAttribute("Value", "True"),
							  new XElement("Temperature_Curve", "True"),
							  new XElement("Temperature_Chart", "True"),
							  new XElement("WindRose_Curve", "True"),
							  new XElement("WindRose_Chart", "True")),
						   new XElement("Dynamics",
							  new XAttribute("Value", "True"),
							  new XElement("Dynamic_Results", "True"),
							  new XElement("Dynamic_Plot", "True"))),
					new XElement("Receptor_Grids",
						   new XAttribute("Value", "True"),
						   new XElement("Grid_InputData", "True"),
						   new XElement("Grid_Tables", "False"),
						   new XElement("Grid_Charts", "True")),
					new XElement("Shields", "True"),
					new XElement("Dispersions",
						   new XAttribute("Value", "True"),
						   new XElement("Disp_Input_Data", "True"),
						   new XElement("Disp_Results",
							  new XAttribute("Value", "True"),
							  new XElement("Disp_Table", "True"),
							  new XElement("Disp_Plot", "True"))),
					new XElement("KODrums",
						   new XAttribute("Value", "True"),
						   new XElement("Input_Data", "True"),
						   new XElement("Results", "True")),
					new XElement("SealDrums",
						   new XAttribute("Value", "True"),
						   new XElement("Input_Data", "True"),
						   new XElement("Results", "True")),
					new XElement("Case_Studies",
						   new XAttribute("Value", "True"),
						   new XElement("Input_Data", "True"),
						   new XElement("Results",
							  new XAttribute("Value", "True"),
							  new XElement("Tables", "True"),
							  new XElement("Plots", "True"))),
					new XElement("Messages", "True"));
		}

		/// <summary>
		/// Reads the print preferences from the specified file
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns>True if successful</returns>
		public bool XmlReadPrintPreferences(string FileName)
		{
			try
			{
				// Try to read the selection file
				XDocument xdoc = XDocument.Load(FileName);

				// Parse the file an update caseview selection
				if (xdoc != null)
				{
					// Only a root named Report_Preferences is accepted; any other root throws, and
					// the catch below turns that into a false return.
					XElement pref = xdoc.Element("Report_Preferences");
					if (pref != null)
					{
						// The element is copied, so the stored tree does not stay attached to the
						// loaded document.
						_repOptions = new XElement(pref);
						xdoc = null;
					}
					else
					{
						// Caught in this same method, so the caller only sees false.
						throw new fsexFlaresimException( string.Format("Unable to load {0}", FileName));
					}
				}
				else
				{
					throw new fsexFlaresimException( string.Format("Unable to load {0}", FileName));
				}
				// Done
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Save to the specified XML printPreference file
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		public bool XmlSavePrintPreferences(string FileName)
		{
			try
			{
				XDocument doc = new XDocument(new XDeclaration("1.0", "ISO-8859-1", "yes"), _repOptions);

				if (doc != null)
				{
					doc.Save(FileName);
					// Logs the save on the case with the current time in short time format.
					_caseObj.ActionMessage(string.Format("{0} : Saved {1}",
						 DateTime.Now.ToString("t"), FileName));
				}
				else
				{
					throw new fsexFileException(string.Format("Unable to create PrintPreferences file {0}", FileName));
				}
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Reads preference information from a flaresim case file
		/// </summary>
		/// <param name="caseEl"></param>
		/// <param name="NewCase"></param>
		public void XmlRead(XElement caseEl, bool NewCase)
		{
			try
			{
				// For a new case the stored options are ignored, the current tree is kept, and a
				// message is logged through the case.
				if (!NewCase)
				{
					XElement pref = caseEl.Element("Report_Preferences");
					if (pref != null)
					{
						// The upgrade blocks add up. A version 2 file passes through all three: it
						// gains Dispersions, then KODrums, Case_Studies, Messages and the Dynamics
						// branches, then SealDrums.
						if (_caseObj.FileVersionRead < 3)
						{
							//Update report tip message properties
							XElement tipEl = pref.Element("Fluid_Data");
							if (tipEl != null)
							{
								// Turns a plain on/off element into a parent: its text moves into
								// a Value attribute and also seeds both children. For example,
								// Fluid_Data "False" becomes Value="False" with Input_Data and
								// Results both "False".
								string val = tipEl.Value;
								tipEl.Value = "";
								tipEl.Add(new XAttribute("Value", val));
								tipEl.Add(new XElement("Input_Data", val));
								tipEl.Add(new XElement("Results", val));
							}

							XElement tipsEl = pref.Element("Tips");
							if (tipsEl != null)
							{
								// Purge_Gas is added only when it is absent.
								if (tipsEl.Element("Purge_Gas") == null)
								{
									tipsEl.Add(new XElement("Purge_Gas", "True"));
								}

								XElement result = tipsEl.Element("Results");
								if (result != null)
								{
									result.Add(new XElement("StackGas", "True"));
								}
							}

							XElement dispEl = new XElement("Dispersions",
								new XAttribute("Value", "True"),
								new XElement("Disp_Input_Data", "True"),
								new XElement("Disp_Results",
									   new XAttribute("Value", "True"),
									   new XElement("Disp_Table", "True"),
									   new XElement("Disp_Plot", "True")));
							pref.Add(dispEl);
						}
						if (_caseObj.FileVersionRead < 4)
						{
							// Files older than version 4 carry no page length, so the default of
							// 63 is set.
							pref.Add(new XAttribute("LinesPerPage", "63"));

							XElement tipEl1 = pref.Element("Stack_Configuration");
							if (tipEl1 != null)
							{
								// Applies the same text-to-attribute conversion to
								// Stack_Configuration and its two subsections.
								string val = tipEl1.Value;
								tipEl1.Value = "";
								tipEl1.Add(new XAttribute("Value", val));
								tipEl1.Add(new XElement("Stack_Data", val));
								tipEl1.Add(new XElement("Sterile_Area", val));
							}
							XElement tipEl2 = pref.Element("Tips");
							if (tipEl2 != null)
							{
								// Tips and Receptor_Points gain a Dynamics branch only if they
								// exist, while KODrums, Case_Studies and Messages are added at the
								// root regardless.
								XElement newEl = new XElement("Dynamics",
									new XAttribute("Value", "True"),
									new XElement("Dynamic_Input", "True"),
									new XElement("Dynamic_Results", "True"),
									new XElement("Dynamic_Plot", "True"));
								tipEl2.Add(newEl);
							}
							XElement tipEl3 = pref.Element("Receptor_Points");
							if (tipEl3 != null)
							{
								XElement newEl = new XElement("Dynamics",
									new XAttribute("Value", "True"),
									new XElement("Dynamic_Results", "True"),
									new XElement("Dynamic_Plot", "True"));
								tipEl3.Add(newEl);
							}

							XElement koEl = new XElement("KODrums",
									new XAttribute("Value", "True"),
									new XElement("Input_Data", "True"),
									new XElement("Results", "True"));
							pref.Add(koEl);

							XElement caseEl2 = new XElement("Case_Studies",
									new XAttribute("Value", "True"),
									new XElement("Input_Data", "True"),
									new XElement("Results",
									   new XAttribute("Value", "True"),
									   new XElement("Tables", "True"),
									   new XElement("Plots", "True")));
							pref.Add(caseEl2);

							XElement mesEl = new XElement("Messages", "True");
							pref.Add(mesEl);
						}
						if (_caseObj.FileVersionRead < 5)
						{
							XElement newEl = new XElement("SealDrums",
								   new XAttribute("Value", "True"),
								   new XElement("Input_Data", "True"),
								   new XElement("Results", "True"));
							pref.Add(newEl);
						}

						// The copy is taken after the upgrades, so the stored tree has the current
						// shape; the upgrades also change caseEl itself in place. If the case has
						// no Report_Preferences element, the previous tree stays.
						_repOptions = new XElement(pref);
					}
				}
				else
				{
					_caseObj.ErrorMessage("Using default report preferences");
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a null caseEl when NewCase is false, surfaces as
				// fsexFileException with the cause as its inner exception.
				throw new fsexFileException("Unknown error reading report preferences", ex);
			}

		}

		/// <summary>
		/// Saves all data considered case specific to a FlaresimCase file
		/// </summary>
		/// <param name="caseEl"></param>
		public void XmlSave(XElement caseEl)
		{
			try
			{
				// Adds the live tree; LINQ to XML adds it directly when it has no parent and adds
				// a copy when it already has one.
				caseEl.Add(_repOptions);
			}
			catch (Exception ex)
			{
				throw new fsexFileException("Unknown error saving report preferences", ex);
			}
		}

		#endregion

	}
}
