using System;
using System.Linq;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Drawing;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage {
	public partial class viewImage : Form {
		#region attributes

		private fswImage _imageObj = null;								// Image Object being used
		private Image _displayImage = null;								// The disply version of the image
		private ViewImageStatus _status = ViewImageStatus.Inactive;		// What is the status of the overlay
		private bool _inupdate = false;									// Data update in progress
		private Pen _narrowPen = null;									// Narrow pen for drawing points
		private Pen _broadPen = null;									// Broad pen for drawing points
		private SolidBrush _pointBrush = null;							// Brush for Point1 and Point2
		private StringFormat _pointFormat = null;						// How to draw Point strings
		private Color _pointColor = Color.Blue;							// Color for Point1 and Point2
		private Color _locColor = Color.Red;							// Color for Location
		private Cursor _cursor1 = null;									// The cursor for selecting Point 1
		private Cursor _cursor2 = null;									// The cursor for selecting Point 2
		private Cursor _locCursor = null;								// The cursor for selecting Location

		private XDocument _wizDoc = null;								// The Wizard Help File
		private XElement _wizEl = null;                                 // The WizardHelp element
		
		#endregion

		#region Constructor

		public viewImage(fswImage TheImage) {
			InitializeComponent();

			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1700");

			_imageObj = TheImage;

			_narrowPen = new Pen(Color.Black, 1);
			_broadPen = new Pen(Color.Black, 3);
			_pointBrush = new SolidBrush(Color.Blue);
			_pointFormat = new StringFormat();
			_pointFormat.Alignment = StringAlignment.Near;
			_pointFormat.LineAlignment = StringAlignment.Center;

            // A bare file name is resolved under the application folder. Any value containing a
            // backslash is used as a full path.
            String xmlfn = fswFlaresim.Preferences.WizardHelpFile;
            if (!(xmlfn.Contains("\\")))
            {
                xmlfn = fswFlaresim.AppFolderPath + globals.FSWAppFolder + xmlfn;
            }
			// XDocument.Load throws if the file is missing or is not well-formed XML, so the
			// dialog fails to construct.
			_wizDoc = XDocument.Load(xmlfn);
            if (_wizDoc != null) {
				_wizEl = _wizDoc.Element("WizardHelp");
			}
		}
		#endregion

		#region Form Control

		private void viewImage_Load(object sender, EventArgs e) {
			// set the cursors
			MemoryStream ms1 = new MemoryStream(global::Flaresim.Properties.Resources.Cursor1);
			_cursor1 = new Cursor(ms1);
			MemoryStream ms2 = new MemoryStream(global::Flaresim.Properties.Resources.Cursor2);
			_cursor2 = new Cursor(ms2);
			MemoryStream msloc = new MemoryStream(global::Flaresim.Properties.Resources.CursorL);
			_locCursor = new Cursor(msloc);

			// populate the Bitmap
			_displayImage = _imageObj.GetBitmap(1);
			_imageObj.UpdateZoom(1);

			// make sure we are not active
			_status = ViewImageStatus.Inactive;

			// pupulate the references
			UpdateReferences();

			// setup the grids
			InitialiseScaling();
			InitialiseLocation();

			// setup the file name
			tbImageFile.Text = _imageObj.ImageName;

			// Populate the picture box with the image
			pbImage.Image = _imageObj.TheImage;

			// Disable the button to go to the next page
			btnNextScale.Enabled = false;
			// Selecting tab 0 when it is already selected raises no SelectedIndexChanged, so the
			// status is set explicitly on the next line.
			tcOverlayWizard.SelectedIndex = 0;
			_status = ViewImageStatus.Point1;

			// check the layout and update the data
			SetLayout();
			// Runs after the status and tab are set, because UpdateData picks the page by
			// SelectedIndex and the cursor by _status.
			UpdateData();
		}
		// Form Control
		#endregion

		#region Setup Grids

		private void InitialiseScaling() {
			// size the grid though it should already be the correct size from design
			grids.UpdateSize(flxScaling, false);

			// Allow the cell content to wrap to new lines
			flxScaling.Styles.Normal.WordWrap = true;

			// allow merging
			flxScaling.Rows[0].AllowMerging = true;
			// merge the cells
			CellRange cr = flxScaling.GetCellRange(0, 0, 0, 2);
			cr.Data = "Input Scaling Distance";
			// make the cell a nice grey
			flxScaling.Rows[0].Style = grids.HeaderStyle;

			// Scaling points
			flxScaling[1, 0] = "Distance P1 <-> P2";

			// allow merging
			flxScaling.Rows[2].AllowMerging = true;
			// merge the cells
			cr = flxScaling.GetCellRange(2, 0, 2, 2);
			cr.Data = "Calculated Picture Dimensions";
			// make the cell a nice grey
			flxScaling.Rows[2].Style = grids.HeaderStyle;

			// picture sizes
			flxScaling[3, 0] = (_imageObj != null ? _imageObj.Axis1Label : "Axis 1") + " Dimension";
			flxScaling[4, 0] = (_imageObj != null ? _imageObj.Axis2Label : "Axis 2") + " Dimension";

			// select the distance value cell
			flxScaling.Select(1, 2);

			// Set the instructions
			slScaling.Text = "Set scaling by clicking the drawing to select 2 points then input the distance between them";
            // When the help XML has WizardHelp/OverlayWizard/Scaling, that element replaces the
            // default text. XElement.ToString includes its tags.
            if ( _wizEl == null ) return;
			XElement el = _wizEl.Element("OverlayWizard");
			if (el == null) return;
			slScaling.Text = el.Element("Scaling").ToString();
        }

		/// <summary>
		/// Column 0 holds labels and rows 0 and 2 are merged headers, so none of them can be
		/// selected. Only the top row of the new range is checked.
		/// </summary>
		private void flxScaling_BeforeSelChange(object sender, RangeEventArgs e) {
			CellRange rng = e.NewRange;

			if (rng.ContainsCol(0)) e.Cancel = true;
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 2) e.Cancel = true;
		}

		/// <summary>
		/// Column 1 edits through a list of length units for the data rows. Column 2 is plain text,
		/// and the header row 2 cannot be edited.
		/// </summary>
		private void flxScaling_BeforeEdit(object sender, RowColEventArgs e) {
			// Check if selecting units if so set the combo box list to the allowable conversions if not reset it
			if (e.Col == 1) {
				switch (e.Row) {
					case 1:
					case 3:
					case 4:
						flxScaling.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					default:
						flxScaling.Cols[1].ComboList = "";
						e.Cancel = true;
						break;
				}
			} else if (e.Col == 2) {
				// reset the combo
				flxScaling.Cols[2].ComboList = "";
				if (e.Row == 2) e.Cancel = true;
			}
		}

		// The user has finished editing a cell - want to check that the new value is valid.
		private void flxScaling_AfterEdit(object sender, RowColEventArgs e) {
			try {
				// Remember last focus
				fswFlaresim.LastFocus = flxScaling;

				if (e.Col == 2) {
					switch (e.Row) {
						case 1:
							_imageObj.ScaleDistance.ValidateUnitValue(flxScaling[1, 2].ToString(), flxScaling[1, 1].ToString());
							grids.UpdateValue(flxScaling, 1, 2, _imageObj.ScaleDistance, flxScaling[1, 1].ToString());
							break;
						case 3:
							_imageObj.Axis1.ValidateUnitValue(flxScaling[3, 2].ToString(), flxScaling[3, 1].ToString());
							grids.UpdateValue(flxScaling, 3, 2, _imageObj.Axis1, flxScaling[3, 1].ToString());
							break;
						case 4:
							_imageObj.Axis2.ValidateUnitValue(flxScaling[4, 2].ToString(), flxScaling[4, 1].ToString());
							grids.UpdateValue(flxScaling, 4, 2, _imageObj.Axis2, flxScaling[4, 1].ToString());
							break;
						default:
							e.Cancel = true;
							break;
					}
				} else if (e.Col == 1) {
					switch (e.Row) {
						case 1:
							grids.UpdateValue(flxScaling, 1, 2, _imageObj.ScaleDistance, flxScaling[1, 1].ToString());
							break;
						case 3:
							grids.UpdateValue(flxScaling, 3, 2, _imageObj.Axis1, flxScaling[3, 1].ToString());
							break;
						case 4:
							grids.UpdateValue(flxScaling, 4, 2, _imageObj.Axis2, flxScaling[4, 1].ToString());
							break;
					}
				}
			} catch (Exception ex) {
				// Wrapped with the handler name so the failure can be traced to this grid.
				throw new fsexFlaresimException("flxScaling_AfterEdit:", ex);
			}
		}

		public void UpdateData_Scaling() {
			// While true, sbReferenceLocation_SelectedIndexChanged ignores the programmatic text
			// changes made during the refresh.
			_inupdate = true;
			// The cursor shows which point the next click will set.
			pbImage.Cursor = (_status == ViewImageStatus.Point1 ? _cursor1 : _cursor2);
			flxScaling[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxScaling[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxScaling[4, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

			grids.UpdateValue(flxScaling, 1, 2, _imageObj.ScaleDistance, flxScaling[1, 1].ToString());
			grids.UpdateValue(flxScaling, 3, 2, _imageObj.Axis1, flxScaling[3, 1].ToString());
			grids.UpdateValue(flxScaling, 4, 2, _imageObj.Axis2, flxScaling[4, 1].ToString());

			// The Next button is only usable once the scaling is complete.
			btnNextScale.Enabled = _imageObj.ScalingOk;
			_inupdate = false;
		}
		#endregion

		#region Location Methods

		private void InitialiseLocation() {
			// size the grid though it should already be the correct size from design
			grids.UpdateSize(flxLocation, false);

			// allow merging
			flxLocation.Rows[0].AllowMerging = true;
			// merge the cells
			CellRange cr = flxLocation.GetCellRange(0, 0, 0, 2);
			cr.Data = "Calculated Offset of Flaresim Reference Location";
			// make the cell a nice grey
			flxLocation.Rows[0].Style = grids.HeaderStyle;

			// untility location points
			flxLocation[1, 0] = (_imageObj != null ? _imageObj.Axis1Label : "Reference X");
			flxLocation[2, 0] = (_imageObj != null ? _imageObj.Axis2Label : "Reference Y");

			// Set the instructions
			slLocation.Text = "Set location of Flaresim reference location by clicking the drawing";
            // Same help lookup as the scaling page, using the Location element.
            if ( _wizEl == null ) return;
			XElement el = _wizEl.Element("OverlayWizard");
			if (el == null) return;
			slLocation.Text = el.Element("Location").ToString();
		}

		/// <summary>
		/// Column 0 labels and the row 0 header cannot be selected.
		/// </summary>
		private void flxLocation_BeforeSelChange(object sender, RangeEventArgs e) {
			CellRange rng = e.NewRange;

			if (rng.ContainsCol(0)) e.Cancel = true;
			if (e.NewRange.r1 == 0) e.Cancel = true;
		}

		/// <summary>
		/// The location values in column 2 are calculated, so every edit there is cancelled. Only
		/// the unit in column 1 can change.
		/// </summary>
		private void flxLocation_BeforeEdit(object sender, RowColEventArgs e) {
			// Check if selecting units if so set the combo box list to the allowable conversions if not reset it
			if (e.Col == 1) {
				switch (e.Row) {
					case 1:
					case 2:
						flxLocation.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					default:
						flxLocation.Cols[1].ComboList = "";
						e.Cancel = true;
						break;
				}
			} else if (e.Col == 2) {
				// reset the combo
				flxLocation.Cols[2].ComboList = "";
				e.Cancel = true;
			}
		}

		// The user has finished editing a cell - want to check that the new value is valid.
		private void flxLocation_AfterEdit(object sender, RowColEventArgs e) {
			try {
				// Remember last focus
				fswFlaresim.LastFocus = flxLocation;

				if (e.Col == 1) {
					switch (e.Row) {
						case 1:
							grids.UpdateValue(flxLocation, 1, 2, _imageObj.Location1, flxLocation[1, 1].ToString());
							break;
						case 2:
							grids.UpdateValue(flxLocation, 2, 2, _imageObj.Location2, flxLocation[2, 1].ToString());
							break;
					}
				} else if (e.Col == 2) {
					switch (e.Row) {
						case 1:
							_imageObj.Location1.ValidateUnitValue(flxScaling[1, 2].ToString(), flxScaling[1, 1].ToString());
							grids.UpdateValue(flxScaling, 1, 2, _imageObj.Location1, flxScaling[1, 1].ToString());
							break;
						case 2:
							_imageObj.Location2.ValidateUnitValue(flxScaling[2, 2].ToString(), flxScaling[2, 1].ToString());
							grids.UpdateValue(flxScaling, 2, 2, _imageObj.Location2, flxScaling[2, 1].ToString());
							break;
						default:
							e.Cancel = true;
							break;
					}
				}
			} catch (Exception ex) {
				throw new fsexFlaresimException("flxLocation_AfterEdit:", ex);
			}
		}

		private void UpdateData_Location() {
            if ( _imageObj == null ) return;
			pbImage.Cursor = _locCursor;
			sbReferenceLocation.Text = _imageObj.ReferenceLocationString.Value;
			flxLocation[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxLocation[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			grids.UpdateValue(flxLocation, 1, 2, _imageObj.Location1, flxLocation[1, 1].ToString());
			grids.UpdateValue(flxLocation, 2, 2, _imageObj.Location2, flxLocation[2, 1].ToString());
		}

		public void UpdateReferences() {
			_imageObj.ReferenceLocationString.SetChoicesForComboBox(sbReferenceLocation);
			if (_imageObj.FSWReference == null) {
				sbReferenceLocation.Text = "";
			} else {
				sbReferenceLocation.Text = _imageObj.FSWReference.Name;
			}
		}
		#endregion

		#region display methods

		public void UpdateData() {
			_inupdate = true;
			tbImageFile.Text = _imageObj.ImageName;
			// The zoom factor is shown as a whole-number percentage, e.g. 150 %.
			tbZoom.Text = _imageObj.ZoomFactor.GetInterfaceValueFormat("F0") + " %";
			switch (tcOverlayWizard.SelectedIndex) {
				case 0:
					UpdateData_Scaling();
					break;
				case 1:
					UpdateData_Location();
					break;
			}

			// restrict the options that you can proceed with
			btnOk.Enabled = _imageObj.ScalingOk && _imageObj.LocationOk;

			// repaint
			try {
				pbImage.Refresh();
			} catch (Exception ex) {
				// A failed repaint falls back to 100% zoom rather than leaving the dialog in a
				// broken state.
				MessageBox.Show("Exception " + ex.Message + ". Zoom Factor has been reset to 100%. Close and reopen Wizard to refresh drawing", "Exception");
				ResetZoom(1);
			}
			_inupdate = false;
		}

		/// <summary>
		/// Re-centres and refreshes after the display image has been replaced.
		/// </summary>
		public void UpdatePicture() {
			pbImage.Image = _displayImage;
			SetLayout();
			UpdateData();
		}

		/// <summary>
		/// The previous display bitmap is disposed before it is replaced, so repeated zooms do not
		/// pile up bitmaps. This does not repaint.
		/// </summary>
		private void ResetZoom(double ZF) {
			// Ensure nothing left over
			if (_displayImage != null) _displayImage.Dispose();
			_displayImage = null;
			_displayImage = _imageObj.GetBitmap(ZF);
			_imageObj.UpdateZoom(ZF);
		}

		private void SetLayout() {
			try {
				int x, y;

				// get the width and height of the image
				if (pbImage.Image == null) return;
				int wi = pbImage.Image.Width;
				int hi = pbImage.Image.Height;

				// work out where the top left point is to centre the drawing - if it is too wide then it needs to be scrolled normally
				x = (pnlImage.Width - wi) / 2;
				if (x < 0) x = 0;
				// adding the scroll offset so that it when you scroll so it should scroll with the drawing
				x += (pnlImage.AutoScrollPosition.X + 5);

				// work out where the top left point is to centre the drawing - if it is too wide then it needs to be scrolled normally
				y = (pnlImage.Height - hi) / 2;
				if (y < 0) y = 0;
				// adding the scroll offset so that it when you scroll so it should scroll with the drawing
				y += (pnlImage.AutoScrollPosition.Y);

				// move the drawing
				pbImage.SetBounds(x, y, wi, hi);
				pnlImage.Focus();
			} catch (Exception ex) {
				MessageBox.Show("Exception " + ex.Message + ". Zoom Factor has been reset to 100%. Close and reopen Wizard to refresh drawing", "Exception");
				ResetZoom(1);
			}
		}
		#endregion

		#region Resize

		/// <summary>
		/// Re-centres the image because the panel is anchored on all sides and resizes with the
		/// form.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			// Resize the userControl
			base.OnResize(e);

			// update the layout
			SetLayout();
			try {
				pbImage.Refresh();
			} catch (Exception ex) {
				MessageBox.Show("Exception " + ex.Message + ". Zoom Factor has been reset to 100%. Close and reopen Wizard to refresh drawing", "Exception");
				ResetZoom(1);
			}
		}
		#endregion

		#region image mousing

		/// <summary>
		/// The pens are shared, so their colour is set on every call before drawing. The Location
		/// mark gets no number label.
		/// </summary>
		private void DrawPoint(Graphics G, ViewImageStatus Item) {
			PointF P = new PointF(0, 0);
			string txt = "";
			switch (Item) {
				case ViewImageStatus.Point1:
					P = _imageObj.Point1;
					_narrowPen.Color = _pointColor;
					_broadPen.Color = _pointColor;
					txt = "1";
					break;
				case ViewImageStatus.Point2:
					P = _imageObj.Point2;
					_narrowPen.Color = _pointColor;
					_broadPen.Color = _pointColor;
					txt = "2";
					break;
				case ViewImageStatus.Location:
					P = _imageObj.Location;
					_narrowPen.Color = _locColor;
					_broadPen.Color = _locColor;
					break;
			}
			// Draws a small 3 px diagonal cross with thick arms from 3 to 10 px. For P=(50,50) the
			// thin lines span 47..53 and the thick arms run 40..47 and 53..60.
			G.DrawLine(_narrowPen, new PointF(P.X - 3, P.Y - 3), new PointF(P.X + 3, P.Y + 3));
			G.DrawLine(_narrowPen, new PointF(P.X - 3, P.Y + 3), new PointF(P.X + 3, P.Y - 3));
			G.DrawLine(_broadPen, new PointF(P.X - 10, P.Y - 10), new PointF(P.X - 3, P.Y - 3));
			G.DrawLine(_broadPen, new PointF(P.X + 3, P.Y + 3), new PointF(P.X + 10, P.Y + 10));
			G.DrawLine(_broadPen, new PointF(P.X - 10, P.Y + 10), new PointF(P.X - 3, P.Y + 3));
			G.DrawLine(_broadPen, new PointF(P.X + 10, P.Y - 10), new PointF(P.X + 3, P.Y - 3));
			if (txt != "") {
				// Label sits 7 px right of the centre, vertically centred by _pointFormat.
				G.DrawString(txt, this.Font, _pointBrush, P.X + 7, P.Y, _pointFormat);
			}
		}

		/// <summary>
		/// Serves both the picture box and the surrounding panel, so e.Location is relative to
		/// whichever control raised the click. There is no repaint here, so a new mark shows at the
		/// next refresh.
		/// </summary>
		private void pbImage_MouseClick(object sender, MouseEventArgs e) {
			switch (_status) {
				case ViewImageStatus.Point1:
					// After Point1 is placed the next click sets Point2, and after Point2 it
					// returns to Point1. Repeated clicks keep replacing the pair.
					_status = ViewImageStatus.Point2;
					_imageObj.Point1 = e.Location;
					break;
				case ViewImageStatus.Point2:
					_status = ViewImageStatus.Point1;
					_imageObj.Point2 = e.Location;
					break;
				case ViewImageStatus.Location:
					_imageObj.Location = e.Location;
					break;
				default:
					break;
			}
		}

		private void pbImage_Paint(object sender, PaintEventArgs e) {
			if (_imageObj == null) return;
			Graphics G = e.Graphics;

			// PointF.IsEmpty is true at (0,0), so a point placed exactly at the top-left corner
			// counts as unset and is not drawn.
			if (!_imageObj.Point1.IsEmpty) {
				DrawPoint(G, ViewImageStatus.Point1);
			}
			if (!_imageObj.Point2.IsEmpty) {
				DrawPoint(G, ViewImageStatus.Point2);
			}

			if (!_imageObj.Location.IsEmpty) {
				DrawPoint(G, ViewImageStatus.Location);
			}
		}
		#endregion

		#region control the overlay wizard

		/// <summary>
		/// Returning to the scaling tab restarts at Point1, so the next click replaces Point1
		/// rather than Point2.
		/// </summary>
		private void tcOverlayWizard_SelectedIndexChanged(object sender, EventArgs e) {
			switch (tcOverlayWizard.SelectedIndex) {
				case 0:
					_status = ViewImageStatus.Point1;
					break;
				case 1:
					_status = ViewImageStatus.Location;
					break;
				default:
					break;
			}
			UpdateData();
		}

		private void btnNextScale_Click(object sender, EventArgs e) {
			tcOverlayWizard.SelectedIndex = 1;
		}

		#endregion

		#region Select the reference

		private void sbReferenceLocation_SelectedIndexChanged(object sender, EventArgs e) {
			// Only user changes that differ from the stored value are validated, which avoids
			// re-validating the value just written by UpdateData_Location.
			if (!_inupdate && sbReferenceLocation.Text != _imageObj.ReferenceLocationString.Value) {
				_imageObj.ReferenceLocationString.ValidateString(sbReferenceLocation.Text);
			}
		}
		#endregion

		#region Zoom buttons

		private void btnZoomOut_Click(object sender, EventArgs e) {
			double ZF = _imageObj.Zoom(false);
			ResetZoom(ZF);
		}

		private void btnZoomIn_Click(object sender, EventArgs e) {
			double ZF = _imageObj.Zoom(true);
			ResetZoom(ZF);
		}
		#endregion

		/// <summary>
		/// Which click action is live. Inactive ignores clicks, Point1 and Point2 alternate on the
		/// scaling tab, and Location is used on the location tab.
		/// </summary>
		private enum ViewImageStatus : int { Inactive, Point1, Point2, Location };
	}
}
