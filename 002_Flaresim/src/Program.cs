/*
 * Loads named noise curves from an XML file, keeps them for lookup and writes user-made curves
 * back to that file; two small forms follow. The file path comes from preferences and is used
 * as-is when it contains a backslash, otherwise it is joined to the application folder.
 * ReadNoiseCurvesFile passes the root element to XmlRead, which builds each curve and hands it to
 * Add, and SaveCurve reloads the file, creates or updates one curve and saves the file again.
 * viewAbout2 shows part of a wizard help XML file. viewFlaresimServer is a minimized form whose
 * button sets the shared fswFlaresim.KillServer flag, which a one-second timer polls before
 * closing the form.
 */
using Flaresim.ErrorHandling;
using C1.Win.C1SuperTooltip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Flaresim
{
    public class NoiseCurves
    {
        /// <summary>
        /// Static, so all NoiseCurves instances share one list, and each constructor call replaces
        /// it with an empty list for every instance.
        /// </summary>
        private static List<NoiseCurve> _noiseCurveList;
        public NoiseCurves()
        {
            _noiseCurveList = new List<NoiseCurve>();
        }
        public List<NoiseCurve> NoiseCurveList { get { return _noiseCurveList; } }
        /// <summary>
        /// Pipe-separated curve names, rebuilt only by UpdateNoiseCurveText after a curve is added
        /// or removed.
        /// </summary>
        private static string _noiseCurveText;
        public string NoiseCurveText { get { return _noiseCurveText; } }
        public string NoiseCurvesFile
        {
            get
            {
                // For example, a preference of "Curves.xml" has no backslash, so it resolves to
                // AppFolderPath + FSWAppFolder + "Curves.xml".
                if (fswFlaresim.Preferences.NoiseCurves.Contains("\\"))
                    return fswFlaresim.Preferences.NoiseCurves;
                else
                    return fswFlaresim.AppFolderPath + globals.FSWAppFolder + fswFlaresim.Preferences.NoiseCurves;
            }
        }
        public NoiseCurve GetNoiseCurve(string CurveName)
        {
            var fountCurves = _noiseCurveList.FindAll(c => c.CurveName == CurveName);
            // Returns a curve only when exactly one name matches; no match or several matches both
            // give null.
            if (fountCurves.Count() == 1)
                return fountCurves[0];
            else
                return null;
       }
        public void ReadNoiseCurvesFile()
        {
            try
            {
                // XDocument.Load throws when the file is missing or malformed, and the generic
                // catch below wraps that as a fatal fsexFlaresimException.
                XDocument xDoc = XDocument.Load(NoiseCurvesFile);
                if (xDoc != null)
                {
                    XElement Arch = xDoc.Element("NoiseCurve_Definitions");
                    if (Arch != null)
                        XmlRead(Arch);
                    else
                        throw new fsexFlaresimException(string.Format("Unable to find any NoiseCurve data in {0}", fswFlaresim.Preferences.NoiseCurves));
                    xDoc = null;
                }
                else
                    throw new fsexFlaresimException("Fatal Error, unable to find NoiseCurves file");
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Fatal Error, unable to read NoiseCurves file", e);
            }
        }
        public void XmlRead(XElement El)
        {
            try
            {
                // Curves added before a failing element stay in the list, because the exception is
                // raised after those Add calls.
                foreach (XElement curveElement in from xc in El.Elements("NoiseCurve") select xc)
                {
                    // A NoiseCurve element without a Name or Type attribute makes .Value throw,
                    // which ends up as an fsexFileException.
                    NoiseCurve nc = new NoiseCurve(curveElement.Attribute("Name").Value, curveElement.Attribute("Type").Value);
                    // Curves of type "Internal" set themselves up through InitNoiseCurve and
                    // ignore the element's children; any other type reads its data from the
                    // element.
                    if (nc.CurveType == "Internal")
                        nc.InitNoiseCurve();
                    else
                        nc.XmlRead(curveElement);
                    Add(nc);
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading NoiseCurves", e);
            }
        }
        public void Add(NoiseCurve NewCurve)
        {
            // A curve whose name is already listed is silently ignored, so the first definition of
            // a name wins and the name text is left unchanged.
            if (_noiseCurveList.FindAll(c => c.CurveName == NewCurve.CurveName).Count() == 0)
            {
                _noiseCurveList.Add(NewCurve);
                UpdateNoiseCurveText();
            }
        }
        private void UpdateNoiseCurveText()
        {
            if (_noiseCurveList.Count == 0)
            {
                _noiseCurveText = "";
                return;
            }
            // For curves named A, B and C the text becomes "A|B|C"; an empty list gives "".
            _noiseCurveText = _noiseCurveList[0].CurveName;
            for (int n = 1; n < _noiseCurveList.Count; n++)
                _noiseCurveText = _noiseCurveText + "|" + _noiseCurveList[n].CurveName;
        }
        public NoiseCurve SaveCurve(fswTip TheTip, NoiseCurve TheCurve, string TheName)
        {
            // Remembered so the catch block can tell whether a new curve was appended before the
            // failure.
            int OriginalCount = _noiseCurveList.Count;
            try
            {
                // The file is reloaded on every save, so the file's current contents are written
                // back with only this curve's element added or changed.
                XDocument xDoc = XDocument.Load(NoiseCurvesFile);
                if (xDoc == null)
                    throw new fsexFileException(string.Format("Unable to open {0}", NoiseCurvesFile));
                XElement Arch = xDoc.Element("NoiseCurve_Definitions");
                if (Arch == null)
                    throw new fsexFlaresimException(string.Format("{0} does not appear to contain Noise Data",  NoiseCurvesFile));
                NoiseCurve nc = GetNoiseCurve(TheName);
                if (nc == null)
                {   //create new set elements
                    nc = new NoiseCurve(TheName,"User");
                    nc.UpdateFromTip(TheTip);
                    // The new curve goes into memory before the file is written; the catch block
                    // removes it again if a later step fails.
                    _noiseCurveList.Add(nc);
                    UpdateNoiseCurveText();
                    XElement newCurve = new XElement("NoiseCurve", new XAttribute("Name", TheName), new XAttribute("Type", "User"));
                    nc.XmlSave(newCurve);
                    Arch.Add(newCurve);
                }
                else
                {   //find existing and update
                    // This in-memory update is kept even when locating the element or saving the
                    // file fails afterwards.
                    nc.UpdateFromTip(TheTip);
                    var curveElements = from xc in Arch.Elements("NoiseCurve") select xc;
                    XElement updateElement = null;
                    foreach (XElement curveElement in curveElements)
                    {
                        // Matches on the Name attribute only; an element without that attribute
                        // throws here and the catch returns TheCurve.
                        if (curveElement.Attribute("Name").Value == TheName)
                        {
                            updateElement = curveElement;
                            break;
                        }
                    }
                    if (updateElement == null)
                        throw new fsexFlaresimException(string.Format("Unable to update existing curve {0}", TheName));
                    nc.XmlSave(updateElement); 
                }
                xDoc.Save(NoiseCurvesFile);
                return nc;
            }
            catch (Exception EX)
            {
                // The list grows only in the new-curve branch, and that curve was appended last,
                // so removing the final entry undoes exactly that addition.
                if (_noiseCurveList.Count > OriginalCount)
                {
                    _noiseCurveList.RemoveAt(_noiseCurveList.Count - 1);
                    UpdateNoiseCurveText();
                }
                new fsexFileException(string.Format("Unable to save noise curve {0} to {1}", TheName, NoiseCurvesFile), EX);
                // After a failure the caller gets back the curve it passed in instead of the saved
                // one.
                return TheCurve;
            }
        }
    }
    /// <summary> Display error info and software acknowledgements </summary>
    public class viewAbout2 : Form
    {
        XDocument _wizDoc;
        /// <summary>
        /// Root WizardHelp element; the Load handler reads its HelpAbout child.
        /// </summary>
        XElement _wizEl;
        private IContainer components;
        private C1SuperLabel slTerms;
        private Button btnOk;
        /// <summary> Display error info and software acknowledgements </summary>
        public viewAbout2()
        {
            InitializeComponent();
            string F = fswFlaresim.Preferences.WizardHelpFile;
            // Same path rule as NoiseCurvesFile: a name without a backslash is looked up in the
            // application folder.
            if (!F.Contains("\\"))
                F = fswFlaresim.AppFolderPath + globals.FSWAppFolder + F;
            _wizDoc = XDocument.Load(F);
            if (_wizDoc != null)
                _wizEl = _wizDoc.Element("WizardHelp");
        }
        private void viewAbout_Load(object sender, EventArgs e)
        {
            XElement AboutEl = _wizEl.Element("HelpAbout");
            if (AboutEl == null)
                return;
            // XElement.ToString gives the element's full XML markup, including the OpenSource tags
            // themselves, and that markup becomes the label text.
            slTerms.Text = AboutEl.Element("OpenSource").ToString();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // OK to the caller.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(viewAbout2));
            this.slTerms = new C1SuperLabel();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // slTerms
            // 
            this.slTerms.BorderStyle = BorderStyle.FixedSingle;
            this.slTerms.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.slTerms.Location = new Point(8, 9);
            this.slTerms.Name = "slTerms";
            this.slTerms.Size = new Size(433, 577);
            this.slTerms.TabIndex = 7;
            this.slTerms.Text = "c1SuperLabel1";
            this.slTerms.UseMnemonic = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(362, 592);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(79, 20);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOK_Click);
            // 
            // viewAbout2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(451, 617);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.slTerms);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "viewAbout2";
            this.Text = "Open Source Acknowledgements";
            this.Load += new EventHandler(this.viewAbout_Load);
            this.ResumeLayout(false);
        }
    }
    /// <summary>Simple control to allow the WCS Server Flaresim process to be ended/closed </summary>
    public class viewFlaresimServer : Form
    {
        private IContainer components;
        private Button btnStopServer;
        private Timer timerStop;
        /// <summary>Simple control to allow the WCS Server Flaresim process to be ended/closed </summary>
        public viewFlaresimServer()
        {
            InitializeComponent();
            // Starts minimized and off the taskbar.
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
        }

        private void viewFlaresimServer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A true result from fswFlaresim.Closing cancels the close and keeps the server form
            // open.
            e.Cancel = fswFlaresim.Closing();
        }

        private void btnStopServer_Click(object sender, EventArgs e)
        {
            // Only raises the shared flag; the form closes on the next timer tick, within about a
            // second.
            fswFlaresim.KillServer = true;
            btnStopServer.Text = "Stop Requested";
        }

        private void timerStop_Tick(object sender, EventArgs e)
        {
            // If FormClosing cancels the close, the flag stays set and the timer tries to close
            // the form again every second.
            if (fswFlaresim.KillServer)
                this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(viewFlaresimServer));
            this.btnStopServer = new Button();
            this.timerStop = new Timer(this.components);
            this.SuspendLayout();
            // 
            // btnStopServer
            // 
            this.btnStopServer.Location = new Point(6, 5);
            this.btnStopServer.Name = "btnStopServer";
            this.btnStopServer.Size = new Size(266, 43);
            this.btnStopServer.TabIndex = 0;
            this.btnStopServer.Text = "Stop Server";
            this.btnStopServer.UseVisualStyleBackColor = true;
            this.btnStopServer.Click += new EventHandler(this.btnStopServer_Click);
            // 
            // timerStop
            // 
            this.timerStop.Enabled = true;
            this.timerStop.Interval = 1000;
            this.timerStop.Tick += new EventHandler(this.timerStop_Tick);
            // 
            // viewFlaresimServer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(280, 55);
            this.Controls.Add(this.btnStopServer);
            this.Icon = globals.AppIcon;
            this.Name = "viewFlaresimServer";
            this.Text = "Flaresim Server";
            this.FormClosing += new FormClosingEventHandler(this.viewFlaresimServer_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
