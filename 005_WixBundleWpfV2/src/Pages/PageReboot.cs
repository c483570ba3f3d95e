/*
 * Page shown when a reboot is needed. On load it makes "_Reboot" the option caption and blanks the
 * action caption. It also allows closing, calls DisableWndCloseButton(true), logs, and sets
 * Main.DoAReboot to RebootPage.AskNow. Both buttons log and close the window without touching
 * DoAReboot, so the value set on load stays either way. SetRebootDialogText sets the trimmed label
 * text on the UI thread.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleUI;

namespace WixBundleWpfV2.Pages {
	/// <summary>
	/// Interaction logic for PageReboot.xaml
	/// </summary>
	public partial class PageReboot : UserControl, IPage {
		public string PageTitle { get; set; }
		public BundleWindow MainWindow { get; set; }

		#region private
		private PageReboot() {

		}

		public PageReboot(BundleWindow mainWindow) {
			InitializeComponent();
			MainWindow = mainWindow;
			this.Loaded += PageReboot_Loaded;
		}

		public bool RetryButton_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.Engine.Log(LogLevel.Standard, "UI: Reboot page, click the reboot later button.");
			MainWindow.Close();
			return true;
		}
		void PageReboot_Loaded(object sender, RoutedEventArgs e)
		{
			MainWindow.setOptionButtonText("_Reboot");
			MainWindow.setActionButtonText(string.Empty);
			MainWindow.canClose = true;
			MainWindow.DisableWndCloseButton(true);
			MainWindow.Engine.Log(LogLevel.Standard, "UI: Reboot page, reboot set.");
			
			// Set on load rather than on a click, so closing through either button leaves
			// DoAReboot at AskNow.
			MainWindow.Main.DoAReboot = RebootPage.AskNow;
		}
		public bool CommandButton_Click(object sender, RoutedEventArgs e)
		{


			// Now try just closing the window, and letting the reboot happen after that
			MainWindow.Engine.Log(LogLevel.Standard, "UI: Reboot page, Click 'Reboot' button.");
			// Only logs and closes; the reboot itself relies on the DoAReboot value set when the
			// page loaded.
			MainWindow.Close();
			return true;
		}
		#endregion

		#region custom methods
		public void SetRebootDialogText(string text)
		{
			Dispatcher.Invoke(new setTextDelegate(setRebootText), text);
		}
		private void setRebootText(string text)
		{
			// Trim removes surrounding whitespace, e.g. "  Restart now \n" becomes "Restart now".
			labelRebootText.Content = text.Trim();
		}
		private delegate void setTextDelegate(string text);
		#endregion
	}
}
