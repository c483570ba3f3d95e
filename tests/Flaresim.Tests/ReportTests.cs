using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Flaresim.FlaresimImage;
using Xunit;

namespace Flaresim.Tests
{
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Closes the forms a test left open, so the OpenForms...Single() lookups in later tests
        /// see only their own window.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void GraphicReportsOfAGridAndAWindRoseSaveAsJpgAndAsPdfShowingThePlots()
        {
            fswCase c = Ui.CalculatedCase(true);
            string folder = CaseJobs.TempDir();
            // Saving gives the case its FolderName, and the report buttons write into that folder;
            // it is created here because the save does not create it.
            Assert.True(c.SaveCase(Path.Combine(folder, "Report.fsw")));
            Directory.CreateDirectory(c.FolderName);
            viewOutputGReport2 f = new viewOutputGReport2(c);
            f.Show();
            Application.DoEvents();
            Ui.Find<ListBox>(f, "lbItems").SelectedIndex = 0;     // All
            foreach (string type in new[] { "JPG", "PDF" })
            {
                Ui.Find<ComboBox>(f, "sbFileType").SelectedItem = type;
                // The save raises a dialog, and OK is pressed on it while the click runs.
                Ui.Answering(d => Ui.Press(d, "OK"), () => Ui.Find<Button>(f, "btnSaveGReports").PerformClick());
            }
            string jpg = Path.Combine(c.FolderName, "Radiation - Grid 1.jpg");
            using (Bitmap b = new Bitmap(jpg))
                Assert.True(Ui.Coloured(b));
            // A coloured page shows the plot itself was drawn into the PDF, not just a blank or
            // text-only page.
            using (Bitmap b = Ui.PdfPage(Path.Combine(c.FolderName, "Radiation - Grid 1.pdf")))
                Assert.True(Ui.Coloured(b));
            // The wind rose of Point 1 is written in both formats as well.
            foreach (string type in new[] { "jpg", "pdf" })
                Assert.True(File.Exists(Path.Combine(c.FolderName, "Windrose Point 1." + type)));
            using (Bitmap b = Ui.PdfPage(Path.Combine(c.FolderName, "Windrose Point 1.pdf")))
                Assert.True(Ui.Coloured(b));
            f.Close();

            // The grid's own report window (View Graphic Report) draws the same report.
            c.RGrids.Cast<fswRGrid>().Single().ShowGraphicReport();
            Application.DoEvents();
            Form view = Application.OpenForms.OfType<viewGraphicReport2>().Single();
            Control panel = Ui.Find<Control>(view, "pGraphics");
            using (Bitmap shown = new Bitmap(panel.Width, panel.Height))
            {
                // DrawToBitmap captures the panel as it painted, so this checks the on-screen
                // drawing rather than a file.
                panel.DrawToBitmap(shown, new Rectangle(0, 0, shown.Width, shown.Height));
                Assert.True(Ui.Coloured(shown));
            }
            view.Close();
        }

        // The grid form's radiation plot exported as a file (a metafile drawing for a metafile:
        // Mono's GDI+ records no metafile), then chosen as the overlay of the grid's plots: the
        // file is read back and drawn behind the isopleths.
        [Theory]
        [InlineData("dxf")]
        [InlineData("pdf")]
        [InlineData("png")]
        [InlineData("emf")]
        public void IsoplethPlotExportServesAsThePlotsOverlay(string type)
        {
            fswCase c = Ui.CalculatedCase();
            fswRGrid grid = c.RGrids.Cast<fswRGrid>().Single();
            Form f = Ui.Open(grid);
            Ui.Tab(f, "tcpRadiation");
            Ui.Find<ComboBox>(f, "cbRadiationDisplay").Text = "Plot";
            Assert.True(Ui.Find<Control>(f, "viRadiation").Visible);
            string folder = CaseJobs.TempDir(), file = Path.Combine(folder, "radiation." + type);
            // The export button cannot produce an EMF here, so the metafile is written directly.
            if (type == "emf")
                Ui.WriteEmf(file);
            else
                Ui.Answering(d => Ui.SaveAs(d, file), () => Ui.Find<Button>(f, "btnRadiationExport").PerformClick());
            Assert.True(File.Exists(file));
            string before = Path.Combine(folder, "before.png"), after = Path.Combine(folder, "after.png");
            // The plot is exported before the overlay is set, so it can be compared with the
            // export made afterwards.
            Assert.True(grid.ExportIsoFile(1, true, before));

            Ui.Tab(f, "tcpOverlay");
            string waitBox = null;
            // The handler records the wait box text and picks the first layout of a DXF file; any
            // other dialog is left alone by returning false.
            Ui.Answering(d =>
            {
                if (d is viewOverlayLoad)
                    waitBox = Ui.Find<Label>(d, "lblMessage").Text;
                if (!(d is viewACadLayout))
                    return false;
                ((viewACadLayout)d).SelectLayout.SelectedIndex = 0;
                return Ui.Press(d, "OK");
            }, () => Ui.Type(Ui.Find<TextBox>(f, "tbOverlayFile"), file), type == "dxf");
            Assert.NotNull(grid.OlayImage);
            if (type == "pdf")      // shown while pdftoppm draws the page
                Assert.Equal("Loading PDF File, please wait...", waitBox);
            using (Bitmap preview = new Bitmap(grid.OlayImage.GetPreview()))
                Assert.True(Ui.Coloured(preview));

            // The file spans the grid's extents, from the origin.
            C1.Win.C1FlexGrid.C1FlexGrid ext = Ui.Find<C1.Win.C1FlexGrid.C1FlexGrid>(f, "flxOlayFileExtents");
            // Rows 1–2 and 4–5 take -100 and 100 as the two extent pairs; rows 9 and 10 put the
            // origin at 0.
            foreach (int r in new[] { 1, 4 })
                Assert.True(Ui.Edit(ext, r, 2, "-100") && Ui.Edit(ext, r + 1, 2, "100"));
            Assert.True(Ui.Edit(ext, 9, 2, "0") && Ui.Edit(ext, 10, 2, "0"));
            Ui.Find<CheckBox>(f, "chkShowOverlay").Checked = true;
            Assert.True(grid.ShowOverlay.Value);
            Assert.True(grid.ExportIsoFile(1, true, after));
            using (Bitmap b0 = new Bitmap(before), b1 = new Bitmap(after))
                Assert.True(Ui.Coloured(b1) && Ui.Differ(b0, b1));

            // A copy of the grid (the case tree's Copy) keeps the overlay.
            fswRGrid copy = (fswRGrid)c.CopyObject(grid.Key);
            Assert.NotNull(copy.OlayImage);
        }

        [Fact]
        public void TextReportShowsTheCaseObjectsInHtmlAndGoesWithItsWindow()
        {
            fswCase c = Ui.CalculatedCase();
            c.AddNewReport();     // the toolbar's Print
            Application.DoEvents();
            viewReport view = Application.OpenForms.OfType<viewReport>().Single();
            Assert.True(Ui.Find<WebBrowser>(view, "wbRepBrowser").Visible);   // Mono's browser shows nothing
            // The report object's ReportName is the path of the HTML file the browser shows.
            string html = Ui.Field<fswReport>(view, "_repObj").ReportName;
            string text = File.ReadAllText(html);
            foreach (string shown in new[] { "<h2>Fluid: Fluid 1</h2>", "(Methane)", "<h2>Stack: Stack 1</h2>", "<h2>Tip: Tip 1</h2>", "<h2>ReceptorGrid: Grid 1</h2>" })
                Assert.Contains(shown, text);

            // A section switched off in the report's options and Refresh pressed: gone; on again: back.
            C1.Win.C1FlexGrid.C1FlexGrid opts = Ui.Find<C1.Win.C1FlexGrid.C1FlexGrid>(view, "flxReportOpts");
            // The option row is looked up by its name rather than its index, so a change in option
            // order does not break this.
            int row = Enumerable.Range(1, opts.Rows.Count - 1).Single(r => opts[r, 0].ToString() == "Receptor_Grids");
            foreach (bool on in new[] { false, true })
            {
                Assert.True(Ui.Edit(opts, row, 1, on));
                Ui.Press(view, "Refresh");
                // Refresh rewrites the same HTML file, so it is read again on each pass.
                Assert.Equal(on, File.ReadAllText(html).Contains("<h2>ReceptorGrid: Grid 1</h2>"));
                // Tip stays in both passes: only the chosen section is switched.
                Assert.Contains("<h2>Tip: Tip 1</h2>", File.ReadAllText(html));
            }

            view.Close();
            // Closing the window deletes its HTML file.
            Assert.False(File.Exists(html));
        }

        // A sized KO drum and seal drum (calculated as CalculateLocal does past its licence
        // check), each report opened from the drum's form, drawn and saved as a PDF.
        [Fact]
        public void DrumReportsDrawTheSizedDrumsAndSaveAsPdf()
        {
            fswCase c = Ui.NewCase();
            fswKODrum ko = Ui.Add<fswKODrum>(c);
            ko.GasMassFlow.ValidateUnitValue("10", "kg/s");
            ko.LiquidMassFlow.ValidateUnitValue("2", "kg/s");
            ko.PumpOutMassFlow.ValidateUnitValue("1", "kg/s");
            ko.GasDensity.ValidateUnitValue("1.2", "kg/m3");
            ko.LiquidDensity.ValidateUnitValue("700", "kg/m3");
            ko.GasViscosity.ValidateUnitValue("0.00001", "Pa.s");
            ko.InNozzleSpecVelocity.ValidateUnitValue("30", "m/s");
            ko.OutNozzleSpecVelocity.ValidateUnitValue("30", "m/s");
            Assert.True(ko.IsReady());
            ko.ClearResults(true);
            ko.Calculate(true);
            string text = Report(ko, "btnViewGraphicReport", typeof(viewDrumReport2));
            // Regex.Escape is used because the formatted diameter can contain '.' or other regex
            // characters.
            Assert.Matches(@"Diameter\s+" + System.Text.RegularExpressions.Regex.Escape(ko.DiameterSize.GetInterfaceValueFormat("sigfig")), text);
            Assert.Matches(@"Liquid level\s+\S+\s+%", text);

            fswSealDrum seal = Ui.Add<fswSealDrum>(c);
            Assert.True(seal.IsReady());
            seal.ClearResults(true);
            // The seal drum needs PreCalculate before Calculate.
            seal.PreCalculate();
            seal.Calculate(true);
            text = Report(seal, "btnViewGraphicReport", typeof(viewSealReport2));
            Assert.Matches(@"Diameter\s+" + System.Text.RegularExpressions.Regex.Escape(seal.CalcDiameter.GetInterfaceValueFormat("sigfig")) + @"\s+m", text);
        }

        // The drum form's report button, the report drawn on screen, saved as a PDF; its text.
        static string Report(fswObj drum, string button, Type view)
        {
            Form f = Ui.Open(drum);
            Ui.Tab(f, "tcpReport");
            Ui.Find<Button>(f, button).PerformClick();
            Application.DoEvents();
            // Requiring a visible form skips any hidden report form of the same type that is still
            // open.
            Form report = Application.OpenForms.Cast<Form>().Single(x => x.GetType() == view && x.Visible);
            Control panel = Ui.Find<Control>(report, "pGraphics");
            using (Bitmap shown = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(shown, new Rectangle(0, 0, panel.Width, panel.Height));
                Assert.True(Ui.Coloured(shown));
            }
            string pdf = Path.Combine(CaseJobs.TempDir(), "drum.pdf");
            Ui.Answering(d => Ui.SaveAs(d, pdf), () => Ui.Find<Button>(report, "btnSaveToFile").PerformClick());
            using (Bitmap page = Ui.PdfPage(pdf))
                Assert.True(Ui.Coloured(page));
            // Print while another print holds the print document: refused, and the other keeps it.
            Assert.True(fswFlaresim.LockPrintDocument());
            Ui.Answering(d => Ui.Press(d, "OK"), () => Ui.Find<Button>(report, "btnPrint").PerformClick());
            // The lock is still held after the click, so the refused print did not release it.
            Assert.False(fswFlaresim.LockPrintDocument());
            fswFlaresim.ReleasePrintDocument();
            report.Close();
            // -layout keeps each label and its value on one line, which the Diameter patterns rely
            // on; "-" sends the text to standard output.
            using (Process p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false }))
                return p.StandardOutput.ReadToEnd();
        }

        // The graphic report dialog's isopleth point exports: the same contour curves in each.
        [Fact]
        public void IsoplethPointsExportAsCsvXmlAndScriptWithTheSameCurves()
        {
            fswCase c = Ui.CalculatedCase();
            Assert.True(c.SaveCase(Path.Combine(CaseJobs.TempDir(), "Points.fsw")));
            Directory.CreateDirectory(c.FolderName);
            viewOutputGReport2 f = new viewOutputGReport2(c);
            f.Show();
            Application.DoEvents();
            Ui.Find<ListBox>(f, "lbItems").SelectedIndex = 0;
            foreach (string button in new[] { "btnSaveToCSV", "btnSaveToXML", "btnDXFScript" })
                Ui.Answering(d => Ui.Press(d, "OK"), () => Ui.Find<Button>(f, button).PerformClick());
            f.Close();

            string name = Path.Combine(c.FolderName, "Radiation - Grid 1");
            string[] csv = File.ReadAllLines(name + ".csv");
            // The second CSV line names the grid's orientation.
            Assert.Equal("\"" + c.RGrids.Cast<fswRGrid>().Single().GridOrientationString.Value + " Isopleth\"", csv[1]);
            int curves = csv.Count(l => l.StartsWith("\"Radiation Curve, No. Points"));
            Assert.True(curves > 3);
            Assert.Equal(curves, File.ReadAllLines(name + ".scr").Count(l => l == "pline") - 1);   // and the flame
            Assert.Equal(curves, System.Xml.Linq.XDocument.Load(name + ".xml").Root.Descendants("ContourSection").Count());
        }

        // The report prints on the machine's printer: build.sh sets up CUPS's PDF printer, which writes each
        // print to ~/PDF. The print document is free again afterwards.
        [Fact]
        public void GraphicReportPrintsOnThePrinter()
        {
            string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
            // The one-second margin lets a page written in the same second as the test start still
            // count as new.
            DateTime before = DateTime.Now.AddSeconds(-1);
            fswCase c = Ui.CalculatedCase();
            viewOutputGReport2 f = new viewOutputGReport2(c);
            f.Show();
            Application.DoEvents();
            Ui.Find<ListBox>(f, "lbItems").SelectedIndex = 0;
            Ui.Find<Button>(f, "btnPrintGReports").PerformClick();
            f.Close();
            // The lock is taken only if the print has released the print document.
            Assert.True(fswFlaresim.LockPrintDocument());
            fswFlaresim.ReleasePrintDocument();

            string page = null;
            // The page appears after the call returns, so the folder is polled for up to 60 × 500
            // ms = 30 s.
            for (int i = 0; i < 60 && page == null; i++, Thread.Sleep(500))
                page = Directory.Exists(printed) ? Directory.GetFiles(printed, "*.pdf").FirstOrDefault(p => File.GetLastWriteTime(p) > before) : null;
            Assert.NotNull(page);
            using (Bitmap b = Ui.PdfPage(page))
                Assert.True(Ui.Coloured(b));
        }
    }
}
