/*
 * Keeps one hidden master FlexGrid whose style collection holds a set of named cell styles, built
 * once by CreateStandardStyles and then applied to cells of any other grid. The update methods
 * write a value's text into a cell and pick its colour style from the value's status through
 * ValueStyle, or from a status string through StatusStyle. CreateStandardStyles must run before
 * any style is read or applied, and SetSizeInfo before any sizing call, because the static fields
 * stay null or zero until then. The save methods write grids and 2D or 3D charts to files, either
 * through a save dialog or to a given name and type.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Flaresim.ErrorHandling;
using System.IO;
using System.Linq;

namespace Flaresim {
    /// <summary>
    /// Static array type classes and for showing output information via C1Grid controls
    /// </summary>
    public static class grids {

        /// <summary>
        /// C1FlexGrid control which determines the styles
        /// </summary>
        private static C1.Win.C1FlexGrid.C1FlexGrid _masterGrid = new C1.Win.C1FlexGrid.C1FlexGrid();

        /// <summary>
        /// These style fields are null until CreateStandardStyles assigns them; the public style
        /// properties, ValueStyle, StatusStyle and every Update method hand them out or apply them
        /// as they are at that moment.
        /// </summary>
        private static C1.Win.C1FlexGrid.CellStyle _csNormal, _csFD, _csUD, _csCD, _csCA, _csFI, _csHdr, _csCHdr, _csFocus, _csComp, _csIgd, _csInC;
        private static C1.Win.C1FlexGrid.CellStyle _csTableHdr, _csCTableHdr, _csBoldInHdr;
        /// <summary>
        /// Row height in pixels, column scale factor and scroll bar width, all set only by
        /// SetSizeInfo; before that they are zero, so UpdateSize would give a grid 2 pixels high
        /// and scale every column to zero width.
        /// </summary>
        private static int _rowSize;
        private static double _colRatio;
        private static int _scrollBar;

        /// <summary>
        /// Create the standard styles
        /// </summary>
        public static void CreateStandardStyles() {
            // Each status colour style is added to the master grid's style collection under a
            // name; the foreground colours come from globals.TextColor and are matched to value
            // statuses in ValueStyle.
            _csFD = _masterGrid.Styles.Add("FixDefault");
            _csFD.ForeColor = globals.TextColor.FixDefault;

            _csUD = _masterGrid.Styles.Add("UserDefined");
            _csUD.ForeColor = globals.TextColor.UserDefined;

            _csCD = _masterGrid.Styles.Add("CalcDefault");
            _csCD.ForeColor = globals.TextColor.CalcDefault;

            _csCA = _masterGrid.Styles.Add("Calculated");
            _csCA.ForeColor = globals.TextColor.Calculated;

            _csFI = _masterGrid.Styles.Add("FixInput");
            _csFI.ForeColor = globals.TextColor.FixInput;

            // These three styles set only a background colour and are the ones returned by
            // StatusStyle for the strings "Complete", "Ignored" and "InComplete".
            _csComp = _masterGrid.Styles.Add("Complete");
            _csComp.BackColor = globals.CompleteBackColour;

            _csIgd = _masterGrid.Styles.Add("Ignored");
            _csIgd.BackColor = globals.IgnoreBackColour;

            _csInC = _masterGrid.Styles.Add("InComplete");
            _csInC.BackColor = globals.InCompleteBackColour;

            // Both header styles use the same header colours with no border; the centred one
            // differs only in its centre alignment.
            _csHdr = _masterGrid.Styles.Add("Header");
            _csHdr.BackColor = globals.HeaderBackColour;
            _csHdr.ForeColor = globals.HeaderForeColour;
            _csHdr.Border.Width = 0;

            _csCHdr = _masterGrid.Styles.Add("CentreHeader");
            _csCHdr.BackColor = globals.HeaderBackColour;
            _csCHdr.ForeColor = globals.HeaderForeColour;
            _csCHdr.Border.Width = 0;
            _csCHdr.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // Focus and, further down, Normal are the master grid's built-in styles rather than
            // new named ones, so the selection colour is set on the master's own focus style.
            _csFocus = _masterGrid.Styles.Focus;
            _csFocus.BackColor = globals.SelectedBackColour;

            _csTableHdr = _masterGrid.Styles.Add("TableHeader");
            _csTableHdr.BackColor = globals.TableHeaderBackColour;
            _csTableHdr.ForeColor = globals.TableHeaderForeColour;
            _csTableHdr.Border.Width = 0;
            _csTableHdr.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;

            // Added with the table header style as its base, so it inherits that style's colours
            // and zero border and only the alignment is changed here.
            _csCTableHdr = _masterGrid.Styles.Add("CentreTableHeader", _csTableHdr);
            _csCTableHdr.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            _csBoldInHdr = _masterGrid.Styles.Add("BoldInHeader");
            _csBoldInHdr.BackColor = globals.TableHeaderBackColour;
            _csBoldInHdr.ForeColor = globals.TableHeaderForeColour;
            // The bold font is built from the style's current font, so it keeps that font's family
            // and size and only adds bold.
            System.Drawing.Font fnt = new System.Drawing.Font(_csBoldInHdr.Font, System.Drawing.FontStyle.Bold);
            _csBoldInHdr.Font = fnt;
            _csBoldInHdr.Border.Width = 0;
            _csBoldInHdr.Border.Direction = C1.Win.C1FlexGrid.BorderDirEnum.Left;
            _csBoldInHdr.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;

            _csNormal = _masterGrid.Styles.Normal;
        }

        /// <summary>
        /// Get the BoldInHeader style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle BoldInHeader { get { return _csBoldInHdr; } }

        /// <summary>
        /// Get the normal header style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle HeaderStyle { get { return _csHdr; } }

        /// <summary>
        /// Get the centred header style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle CentredHeaderStyle { get { return _csCHdr; } }

        /// <summary>
        /// Get the focus style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle FocusStyle { get { return _csFocus; } }

        /// <summary>
        /// Get the normal style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle NormalStyle { get { return _csNormal; } }

        /// <summary>
        /// Get the table header cell style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle TableHeaderStyle { get { return _csTableHdr; } }

        /// <summary>
        /// Get the centred table header cell style
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle CentredTableHeaderStyle { get { return _csCTableHdr; } }

        /// <summary>
        /// Find the approprite dn style from the Status settings.
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle ValueStyle(globals.StatusEnum Status) {
            // Maps a value status to a colour style; for example dnsSpecified gives the
            // "UserDefined" style, and any status not listed falls back to the Calculated style.
            switch (Status) {
                case globals.StatusEnum.dnsFixDefault: return _csFD;
                case globals.StatusEnum.dnsSpecified: return _csUD;
                case globals.StatusEnum.dnsCalculated: return _csCA;
                case globals.StatusEnum.dnsCalcDefault: return _csCD;
                case globals.StatusEnum.dnsFixInput: return _csFI;
                default: return _csCA;
            }
        }

        /// <summary>
        /// Find the approprite style from the Status settings.
        /// </summary>
        public static C1.Win.C1FlexGrid.CellStyle StatusStyle(string Status) {
            // The match is exact and case-sensitive, so "Incomplete" with a lower-case c is not
            // matched and gets the Calculated style.
            switch (Status) {
                case "Complete": return _csComp;
                case "Ignored": return _csIgd;
                case "InComplete": return _csInC;
                default: return _csCA;
            }
        }
        
        /// <summary>
        /// Get the master grid
        /// </summary>
        public static C1.Win.C1FlexGrid.C1FlexGrid MasterGrid {
            get {
                return _masterGrid;
            }
        }

        /// <summary>
        /// Update the given position (row, colgo) 
        /// in the [grid] with the [number] value
        /// </summary>
        public static void UpdateValue(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, dimnumber DNum,
            string UText = "", string Fmt = "sigfig") {
            // A null dimnumber leaves the cell untouched, keeping its previous text and style.
            if (DNum != null) {
                // With the defaults the value is formatted with an empty unit text and the
                // "sigfig" format; the style then follows the value's own status.
                Grid[Row, Col] = DNum.GetValueWithFormat(UText, Fmt);
                C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
                Cr.Style = ValueStyle(DNum.Status);
            }
        }

        /// <summary>
        /// Update the given position in the Grid with the
        /// numeric value of the intnumber
        /// </summary>
        public static void UpdateInt(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, intnumber INum) {
            // The "0" format writes the integer as plain digits with no group separators or
            // decimals.
            Grid[Row, Col] = INum.Value.ToString("0");
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
            Cr.Style = ValueStyle(INum.Status);
        }

        /// <summary>
        /// Update the position in the Grid with the string (filling left to right)
        /// </summary>
        public static void UpdateString(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, stringvalue SVal) {
            Grid[Row, Col] = SVal.Value;
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
            Cr.Style = ValueStyle(SVal.Status);
        }

        /// <summary>
        /// Update the merged area (between the 2 positions) in the Grid with the string (filling left to right)
        /// </summary>
        public static void UpdateString(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, int Row2, int Col2, stringvalue SVal) {
            // The range spans Row to Row2 and Col to Col2, and the text and style are set on the
            // whole range at once.
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col, Row2, Col2);
            if (SVal.Value.Length > 0) {
                Cr.Data = SVal.Value;
            } else {
                // An empty value is written as a single space, so the range never receives an
                // empty string.
                Cr.Data = " ";
            }
            Cr.Style = ValueStyle(SVal.Status);
        }

        /// <summary>
        /// Update the position in the Grid with the Yes (True) or No (False) string
        /// </summary>
        public static void UpdateYesNo(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, boolvalue BVal) {
            // The cell shows the boolvalue's YesNo text, coloured by its status.
            Grid[Row, Col] = BVal.YesNo;
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
            Cr.Style = ValueStyle(BVal.Status);
        }

        /// <summary>
        /// Update the position in the Grid with the calculated result, output in specified unit type 
        /// </summary>
        public static void UpdateResult(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, dnumResultArray ResArray,
                            int Idx, string UText, string Fmt) {
            // The output unit is set on the array before the element is read and formatted, and
            // the cell is always styled as Calculated whatever state the array holds.
            ResArray.SetOutputUnit(UText);
            double Value = ResArray[Idx];
            Grid[Row, Col] = ResArray.FormatValue(Value, Fmt);
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
            Cr.Style = ValueStyle(globals.StatusEnum.dnsCalculated);
        }

        /// <summary>
        /// Update the position in the Grid with the calculated  result
        /// </summary>
        public static void UpdateResult(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, dnumResultArray ResArray,
                            int Idx, int Jdx, string UText, string Fmt) {
            // Same as the single-index overload, but reads the element at Idx, Jdx of a
            // two-dimensional result array.
            ResArray.SetOutputUnit(UText);
            double Value = ResArray[Idx, Jdx];
            Grid[Row, Col] = ResArray.FormatValue(Value, Fmt);
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
            Cr.Style = ValueStyle(globals.StatusEnum.dnsCalculated);
        }

        /// <summary>
        /// Set the colour of the cell for the approprite Status
        /// </summary>
        /// 
        public static void SetStatusColour(C1.Win.C1FlexGrid.C1FlexGrid Grid, int Row, int Col, globals.StatusEnum Status) {
            // Only the cell's style changes; its text is left as it is.
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(Row, Col);
            Cr.Style = ValueStyle(Status);
        }

        /// <summary>
        /// Save the given grid as  file
        /// </summary>
        /// 
        public static void SaveGrid(C1.Win.C1FlexGrid.C1FlexGrid Grid) {
            try {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.InitialDirectory = fswFlaresim.UserFolderPath;
                sfd.Filter = "Excel (*.xls)|*.xls|Comma Separated (*.csv)|*.csv" +
                    "|Text (*.txt)|*.txt";
                sfd.OverwritePrompt = true;
                // If the dialog is cancelled nothing is written.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    string FileName = sfd.FileName;
                    // Opening a StreamWriter with append false creates the file, or empties an
                    // existing one, and closes it before the grid is saved over it.
                    StreamWriter Str = new StreamWriter(FileName, false);
                    Str.Close();

                    // The format is chosen by a case-sensitive file extension test; a name ending
                    // in ".xls" gives Excel, ".csv" comma text, and anything else, ".txt"
                    // included, tab-delimited text; IncludeFixedCells writes the fixed header rows
                    // and columns as well.
                    if (FileName.EndsWith(".xls")) {
                        Grid.SaveGrid(FileName, C1.Win.C1FlexGrid.FileFormatEnum.Excel, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                    } else if (FileName.EndsWith(".csv")) {
                        Grid.SaveGrid(FileName, C1.Win.C1FlexGrid.FileFormatEnum.TextComma, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                    } else {
                        Grid.SaveGrid(FileName, C1.Win.C1FlexGrid.FileFormatEnum.TextTab, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                    }
                }
            } catch (Exception e) {
                new fsexFlaresimException("Exception:", e);
            }
        }

        /// <summary>
        /// The save the given gird to the specified file and type
        /// </summary>
        public static void SaveGrid(string FileName, string Type, C1.Win.C1FlexGrid.C1FlexGrid Grid) {
            try {
                // The type is given without a dot, as "xls", "csv" or "txt"; any other string
                // matches no case and no file is written.
                switch (Type) {
                    case "xls":
                        Grid.SaveGrid(FileName, C1.Win.C1FlexGrid.FileFormatEnum.Excel, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                        break;
                    case "csv":
                        Grid.SaveGrid(FileName, C1.Win.C1FlexGrid.FileFormatEnum.TextComma, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                        break;
                    case "txt":
                        Grid.SaveGrid(FileName, C1.Win.C1FlexGrid.FileFormatEnum.TextTab, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                        break;
                }
            } catch (Exception e) {
                new fsexFlaresimException("Exception:", e);
            }
        }

        /// <summary>
        /// Save the given chart as  file
        /// </summary>
        /// 
        public static void SaveChart(C1.Win.C1Chart.C1Chart Chart) {
            try {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.InitialDirectory = fswFlaresim.UserFolderPath;
                sfd.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Windows Bitmap (*.bmp)|*.bmp" +
                    "|Windows Metafile (*.wmf)|*.wmf|Enhanced Metafile (*.emf)|*.emf";
                sfd.OverwritePrompt = true;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    string FileName = sfd.FileName;
                    StreamWriter Str = new StreamWriter(FileName, false);
                    Str.Close();

                    // If the chosen name ends in none of the five extensions, the file stays as
                    // the empty one just created.
                    if (FileName.EndsWith(".jpg")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    } else if (FileName.EndsWith(".png")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Png);
                    } else if (FileName.EndsWith(".bmp")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    } else if (FileName.EndsWith(".wmf")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Wmf);
                    } else if (FileName.EndsWith(".emf")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Emf);
                    }
                }
            } catch (Exception e) {
                new fsexFlaresimException("Exception:", e);
            }
        }

        /// <summary>
        /// Save the given chart to the named file in the specified format
        /// </summary>
        /// 
        public static void SaveChart(C1.Win.C1Chart.C1Chart TheChart, string FileName, string Option) {
            try {
                // Unlike the dialog version, images here are rendered at globals.ImageWidth by
                // globals.ImageHeight; "wmf" has no case, so that option, like any unlisted one,
                // writes nothing.
                switch (Option) {
                    case "jpg":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Jpeg,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "bmp":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Bmp,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "png":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Png,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "emf":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Emf,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "pdf":
                        // For PDF the chart is rendered as PNG into memory, loaded into an ABCpdf
                        // image, and placed on a page rectangle 100 units in from the left and
                        // bottom and sized to the image, then the document is saved and the
                        // document, image and stream are released.
                        System.IO.MemoryStream ImageStream = new System.IO.MemoryStream();
                        TheChart.SaveImage(ImageStream, System.Drawing.Imaging.ImageFormat.Png,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        WebSupergoo.ABCpdf13.XImage Image = new WebSupergoo.ABCpdf13.XImage();
                        Image.SetStream(ImageStream);
                        WebSupergoo.ABCpdf13.Doc Doc = new WebSupergoo.ABCpdf13.Doc();
                        Doc.Rect.Left = 100.0;
                        Doc.Rect.Bottom = 100.0;
                        Doc.Rect.Width = Image.Width;
                        Doc.Rect.Height = Image.Height;
                        Doc.AddImageObject(Image, false);
                        Doc.Save(FileName);
                        Doc.Clear();
                        Image.Clear();
                        ImageStream.Close();
                        break;
                }
            } catch { }
        }

        /// <summary>
        /// Save the given chart3dD as  file
        /// </summary>
        /// 
        public static void Save3DChart(C1.Win.C1Chart3D.C1Chart3D Chart) {
            // Works like SaveChart for a 3D chart: same dialog filter, the same empty file created
            // first, and the same choice of format by extension.
            try {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.InitialDirectory = fswFlaresim.UserFolderPath;
                sfd.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Windows Bitmap (*.bmp)|*.bmp" +
                    "|Windows Metafile (*.wmf)|*.wmf|Enhanced Metafile (*.emf)|*.emf";
                sfd.OverwritePrompt = true;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    string FileName = sfd.FileName;
                    StreamWriter Str = new StreamWriter(FileName, false);
                    Str.Close();

                    if (FileName.EndsWith(".jpg")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    } else if (FileName.EndsWith(".png")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Png);
                    } else if (FileName.EndsWith(".bmp")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    } else if (FileName.EndsWith(".wmf")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Wmf);
                    } else if (FileName.EndsWith(".emf")) {
                        Chart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Emf);
                    }
                }
            } catch (Exception e) {
                new fsexFlaresimException("Exception:", e);
            }
        }

        /// <summary>
        /// Save the given 3Dchart to the named file in the specified format
        /// </summary>
        /// 
        public static void Save3DChart(C1.Win.C1Chart3D.C1Chart3D TheChart, string FileName, string Option) {
            // Works like the named-file SaveChart for a 3D chart, with the same fixed image size,
            // PDF path and silent catch.
            try {
                switch (Option) {
                    case "jpg":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Jpeg,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "bmp":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Bmp,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "png":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Png,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "emf":
                        TheChart.SaveImage(FileName, System.Drawing.Imaging.ImageFormat.Emf,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        break;
                    case "pdf":
                        System.IO.MemoryStream ImageStream = new System.IO.MemoryStream();
                        TheChart.SaveImage(ImageStream, System.Drawing.Imaging.ImageFormat.Png,
                            new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
                        WebSupergoo.ABCpdf13.XImage Image = new WebSupergoo.ABCpdf13.XImage();
                        Image.SetStream(ImageStream);
                        WebSupergoo.ABCpdf13.Doc Doc = new WebSupergoo.ABCpdf13.Doc();
                        Doc.Rect.Left = 100.0;
                        Doc.Rect.Bottom = 100.0;
                        Doc.Rect.Width = Image.Width;
                        Doc.Rect.Height = Image.Height;
                        Doc.AddImageObject(Image, false);
                        Doc.Save(FileName);
                        Doc.Clear();
                        Image.Clear();
                        ImageStream.Close();
                        break;
                }
            } catch { }
        }

        /// <summary>
        /// The width of the grid on the main window relative to the width of 
        /// the grid in the InputsOutputs window
        /// </summary>
        public static double ColSizeRatio { get { return _colRatio; } }

        /// <summary>
        /// The height of the row in pixels
        /// </summary>
        public static int RowSize { get { return _rowSize; } }

        /// <summary>
        /// Update the row and column formatting for that grid when containing n rows
        /// </summary>
        public static void UpdateSize(C1.Win.C1FlexGrid.C1FlexGrid Grid, bool ScrollBar) {
            // Sizes the grid for the number of rows it currently holds.
            UpdateSize(Grid, Grid.Rows.Count, ScrollBar);
        }

        /// <summary>
        /// Update the row and column formatting for that grid when containing n rows
        /// </summary>
        public static void UpdateSize(C1.Win.C1FlexGrid.C1FlexGrid Grid, int NRows, bool ScrollBar) {
            // Each row is _rowSize pixels high and the grid gets 2 extra pixels; for example 10
            // rows of 20 pixels give a height of 202.
            Grid.Rows.MinSize = _rowSize;
            Grid.Height = (_rowSize * NRows) + 2;

            int s = 0;
            // Every column but the last is scaled from its current width by _colRatio and
            // truncated to an int, so calling this twice on the same grid scales those columns
            // twice; s sums the new widths.
            for (int i = 0; i < (Grid.Cols.Count ) - 1; i++) {
                Grid.Cols[i].Width = (int)(Grid.Cols[i].Width * _colRatio);
                s = s + Grid.Cols[i].Width;
            }
            // The last column takes the width that is left; for example a 500-pixel grid with
            // columns of 100 and 100, a ratio of 1.5 and a 17-pixel scroll bar gives 150 and 150,
            // s of 300, and a last column of 182, or 198 without the scroll bar.
            if (ScrollBar) {
                Grid.Cols[Grid.Cols.Count - 1].Width = Grid.Width - _scrollBar - s - 1;
            } else {
                Grid.Cols[Grid.Cols.Count - 1].Width = Grid.Width - s - 2;
            }
        }

        /// <summary>
        /// Set up the size information from the given grids
        /// </summary>
        /// 
        public static void SetSizeInfo(C1.Win.C1FlexGrid.C1FlexGrid Grid1, C1.Win.C1FlexGrid.C1FlexGrid Grid2) {
            // Grid1's height less 2 pixels becomes the row height and its width less 2 over 100
            // the column ratio; for example a 102 by 22 Grid1 gives a ratio of 1.0 and a row size
            // of 20, and a 119-pixel Grid2 gives a scroll bar width of 17.
            _rowSize = Grid1.Height - 2;
            _colRatio = (double)(Grid1.Width - 2) / 100.0;
            _scrollBar = Grid2.Width - Grid1.Width;
        }

        /// <summary>
        /// Update the row size
        /// </summary>
        public static void UpdateRowSize(C1.Win.C1FlexGrid.C1FlexGrid Grid) {
            // Only the minimum row height is set; the grid's own height is not changed.
            Grid.Rows.MinSize = _rowSize;
        }

        /// <summary>
        /// Update the column size
        /// </summary>
        public static void UpdateColSize(C1.Win.C1FlexGrid.C1FlexGrid Grid) {
            // Unlike UpdateSize, every column including the last is scaled, and repeated calls
            // compound the scaling.
            for (int i = 0; i < Grid.Cols.Count; i++) {
                Grid.Cols[i].Width = (int)(Grid.Cols[i].Width * _colRatio);
            }
        }

        /// <summary>
        /// Format the columns within a row as text (left align)
        /// </summary>
        public static void FormatColsAsString(C1.Win.C1FlexGrid.C1FlexGrid Grid, int StartRow, int EndRow) {
            // The range runs from StartRow to EndRow across every column of the grid.
            C1.Win.C1FlexGrid.CellRange Cr = Grid.GetCellRange(StartRow, 0, EndRow, Grid.Cols.Count - 1);
            // A new style for the range, so styles shared with other cells are left as they are.
            C1.Win.C1FlexGrid.CellStyle Cs = Cr.StyleNew;
            // With a string data type the grid treats values in these cells as text, shown
            // left-aligned and centred vertically.
            Cs.DataType = typeof(string);
            Cs.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
        }
    }
}
