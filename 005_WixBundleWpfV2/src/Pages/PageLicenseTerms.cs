/*
 * Shows license terms in a rich text box and ties the main window's action caption to a custom
 * checkbox. On load, the page sets the window's captions, styles the checkbox and copies its
 * starting state from the overview page's checkbox. It then places the checkbox in checkAgreed.
 * Every check or uncheck re-runs SetNextButton, which shows "_Next" only while the box is checked
 * and blanks the caption otherwise. LoadRtfDoc fills the box from an RTF file, the retry button
 * closes the window, and the command button returns false without acting.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WixBundleWpfV2.CustomControls;

namespace WixBundleWpfV2.Pages
{
	/// <summary>
	/// Interaction logic for PageLicenseTerms.xaml
	/// </summary>
	public partial class PageLicenseTerms : UserControl, IPage
	{
		public string PageTitle { get; set; }
		public BundleWindow MainWindow { get; set; }

		public VelrorenCheckbox velrorenCheckbox = new VelrorenCheckbox();

		/// <summary>
		/// Skips InitializeComponent, so an instance built this way has no loaded XAML controls and
		/// a null MainWindow.
		/// </summary>
		private PageLicenseTerms()
		{
			
		}

		public PageLicenseTerms(BundleWindow mainWindow)
		{
			InitializeComponent();
			MainWindow = mainWindow;
			// Styling and wiring wait for Loaded, since they read MainWindow and another page
			// through it.
			this.Loaded += PageLicenseTerms_Loaded;
		}
		void PageLicenseTerms_Loaded(object sender, RoutedEventArgs e)
		{
			MainWindow.setActionButtonText("_Next");
			MainWindow.setOptionButtonText("_Cancel");
			velrorenCheckbox.FontFamily = new FontFamily("Segoe UI");
			velrorenCheckbox.Text = "I _accept the terms."; 
			velrorenCheckbox.FontSize = 12;
			velrorenCheckbox.BorderThickness = new Thickness(1);
			var bc = new BrushConverter();
			velrorenCheckbox.FrameColor= (Brush)bc.ConvertFrom("#FF34B2F0");
			velrorenCheckbox.Foreground = new SolidColorBrush(Colors.Black);
			// Starts from the checked state of pageLisenceOverview's checkbox, so a choice made on
			// that page carries over here.
			velrorenCheckbox.SetCheckedState = MainWindow.pageLisenceOverview.velrorenCheckbox.IsChecked;
			// Overrides the "_Next" caption set above: when the copied state is not true, the
			// action caption becomes empty.
			SetNextButton();

			// the control
			velrorenCheckbox.Checked += velrorenCheckbox_Checked;
			velrorenCheckbox.UnChecked += velrorenCheckbox_UnChecked;

			checkAgreed.Content = velrorenCheckbox;
			checkAgreed.Visibility = Visibility.Visible;
		}

		void velrorenCheckbox_UnChecked(object sender, System.EventArgs e)
		{
			SetNextButton();
		}

		void velrorenCheckbox_Checked(object sender, System.EventArgs e)
		{
			SetNextButton();
		}
		public void LoadRtfDoc(string RtfDocPath)
		{
			try
			{
				// The range spans the whole document, so Load replaces all existing content rather
				// than appending.
				TextRange tr = new TextRange(rtfBox.Document.ContentStart, rtfBox.Document.ContentEnd);
				FileStream fs = new FileStream(RtfDocPath,
				FileMode.Open);
				tr.Load(fs, DataFormats.Rtf);
				fs.Close();
			}
			// Handle file not found.
			catch (System.Exception e)
			{
				// Catches every exception, not only a missing file, and shows just its message
				// text.
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		public bool RetryButton_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.Close();
			return true;
		}
		private void SetNextButton()
		{
			if (velrorenCheckbox.IsChecked == true)
				MainWindow.setActionButtonText("_Next");
			else
				MainWindow.setActionButtonText(string.Empty);
		}

		public bool CommandButton_Click(object sender, RoutedEventArgs e)
		{
			// Returns false and does nothing else; what the window does with that result is up to
			// the caller.
			return false;
		}
	}
}
