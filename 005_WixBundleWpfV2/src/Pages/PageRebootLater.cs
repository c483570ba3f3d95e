/*
 * Page offering a reboot now or a cancel, with AddBundleToScheduler deciding what happens to the
 * restart task. Load sets "_Cancel" as the option caption and "_Reboot" as the action caption,
 * allows closing and logs. Cancel removes the restart task only when the flag is false, then
 * closes. Reboot adds a task only when the flag is true, sets DoAReboot to AskNow and closes.
 * DoAReboot is set only on the Reboot click, not on load.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleUI;

namespace WixBundleWpfV2.Pages {
	/// <summary>
	/// Interaction logic for PageRebootLater.xaml
	/// </summary>
	public partial class PageRebootLater : UserControl, IPage {
		public string PageTitle { get; set; }
		public BundleWindow MainWindow { get; set; }

		bool _AddBundleToScheduler;
		public bool AddBundleToScheduler
		{ get { return _AddBundleToScheduler; } set { _AddBundleToScheduler = value; } }

		#region private
		/// <summary>
		/// Public here, unlike the other pages, and it skips InitializeComponent, leaving no XAML
		/// controls and a null MainWindow.
		/// </summary>
		public PageRebootLater() {
			
		}

		public PageRebootLater(BundleWindow mainWindow) {
			InitializeComponent();
			MainWindow = mainWindow;
			this.Loaded += PageRebootLater_Loaded;
		}
		void PageRebootLater_Loaded(object sender, RoutedEventArgs e)
		{
			MainWindow.setOptionButtonText("_Cancel");
			MainWindow.setActionButtonText("_Reboot");
			MainWindow.canClose = true;
			MainWindow.Engine.Log(LogLevel.Standard, "UI: Reboot later page.");
		}

		public bool RetryButton_Click(object sender, RoutedEventArgs e)
		{
			// Cancel with the flag true leaves any existing restart task in place.
			if (AddBundleToScheduler == false)
			{
				MainWindow.Main.RemoveRestartTask();
			}
			MainWindow.Engine.Log(LogLevel.Standard, "UI: Reboot later page, Cancel.");
			// Skip rebooting later
			MainWindow.Close();
			return true;
		}

		public bool CommandButton_Click(object sender, RoutedEventArgs e)
		{
			// Reboot with the flag false neither adds nor removes a task.
			if (AddBundleToScheduler == true)
			{
				MainWindow.Main.AddRestartTask();
			}
			// Set before Close so the reboot request is recorded before the window goes away.
			MainWindow.Main.DoAReboot = RebootPage.AskNow;
			MainWindow.Engine.Log(LogLevel.Standard, "UI: Reboot later page, doing a reboot");
			MainWindow.Close();
			
			// Now try just closing the window, and letting the reboot happen after that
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
			labelRebootText.Content = text.Trim();
		}
		private delegate void setTextDelegate(string text);
		#endregion
	}
}
