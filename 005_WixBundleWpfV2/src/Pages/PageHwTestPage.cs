/*
 * Shows a pre-install check page with four rows: graphics, memory, operating system and .NET
 * Framework. Each row has a status icon and an info icon, and either can carry a tooltip with a
 * header and text. The owning window reports each result through the matching Ok, Warning or Error
 * method, which sets the tooltips and swaps in a check, warning or cancel icon, picking the 96 or
 * 120 DPI bitmap from MainWindow.DPI. Only setOsError and setNetFxError clear the CanContinue
 * flag. The Loaded handler reads that flag to choose the button labels, so the labels reflect only
 * results reported before the page last loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WixBundleWpfV2.Pages {
    /// <summary>
    /// HwTest page
    /// </summary>
    public partial class PageHwTest : UserControl, IPage {
        /// <summary>
        /// Gets or sets PageTitle
        /// </summary>
        public String PageTitle { get; set; }
        /// <summary>
        /// Gets or sets mainWindow
        /// </summary>
        public BundleWindow MainWindow { get; set; }

        /// <summary>
        /// Determine if installation can continue
        /// </summary>
        Boolean CanContinue = true;

        /// <summary>
        /// PageHwTest privateconstructor
        /// </summary>
        private PageHwTest() {
        }
        /// <summary>
        /// PageHwTest Constructor
        /// </summary>
        /// <param name="mainWindow">Window that owns this page</param>
        public PageHwTest(BundleWindow mainWindow) {
            // InitializeComponent creates the XAML-named images (imageGraphics, imageGraphicsInfo
            // and the rest) that the Loaded handler and every set method write to, so it must run
            // first.
            InitializeComponent();

            // MainWindow must be stored before Loaded can fire, because the handler and every set
            // method read MainWindow.DPI and call back into the window.
            MainWindow = mainWindow;
            // Image and button setup waits for Loaded instead of running here, so it happens each
            // time the page is loaded and sees CanContinue as it stands at that moment.
            Loaded += PageHwTest_Loaded;
        }

        /// <summary>
        /// PageHwTest_Loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void PageHwTest_Loaded(Object sender, RoutedEventArgs e) {
            // The info icon's bitmap is chosen by a 120 DPI threshold: a DPI of 96 or 110 loads
            // info_96dpi.png, while 120 or 144 loads info_120dpi.png. The same test picks the
            // bitmap for the other info icons and for every status icon below.
            imageGraphicsInfo.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_120dpi.png", UriKind.Relative));

            imageMemoryInfo.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_120dpi.png", UriKind.Relative));

            imageOsInfo.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_120dpi.png", UriKind.Relative));

            imageNetFxInfo.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/info_120dpi.png", UriKind.Relative));

            // CanContinue starts true, and only setOsError and setNetFxError set it false.
            // Graphics and memory errors and every warning leave it true, so those results still
            // get the Next label here.
            if (CanContinue) {
                // The labels carry a leading underscore, which WPF access text turns into an Alt+N
                // and Alt+C keyboard shortcut.
                MainWindow.setActionButtonText("_Next");
                MainWindow.setOptionButtonText("_Cancel");
            }
            else {
                // A blocking OS or .NET result clears the action button's label and relabels the
                // option button Close instead of Cancel.
                MainWindow.setActionButtonText(String.Empty);
                MainWindow.setOptionButtonText("_Close");
            }
            // This is set in both branches, so canClose is true on this page whatever the check
            // results are.
            MainWindow.canClose = true;
        }

        #region interface functions
        /// <summary>
        /// When the Retry button is pressed and is enabled this is called
        /// </summary>
        /// <param name="sender">Object that caused this event</param>
        /// <param name="e">arguments for this event</param>
        /// <returns>true if modified page was shown</returns>
        public bool RetryButton_Click(Object sender, RoutedEventArgs e) {
            // The Retry button handler closes the whole window rather than showing another page,
            // then returns true to report that it handled the click.
            MainWindow.Close();
            return true;
        }

        /// <summary>
        /// When the Command/Option button is pressed and is enabled this is called
        /// </summary>
        /// <param name="sender">Object that caused this event</param>
        /// <param name="e">arguments for this event</param>
        /// <returns>true if modified page was shown</returns>
        public bool CommandButton_Click(Object sender, RoutedEventArgs e) {
            // This handler does nothing and returns false, which by the contract above means no
            // page was shown.
            return false;
        }

        #endregion

        #region hardware tests

        /// <summary>
        /// Set graphics ok indicator
        /// </summary>
        public void setGraphicsOk(String toolTip, String toolDescription) {
            // If toolTip is null or empty, any tooltip already on the status icon stays, because
            // this check has no else branch. The description check below does clear on empty
            // input. For example, setGraphicsOk("", "") keeps the old icon tooltip but removes the
            // info tooltip.
            if (!String.IsNullOrEmpty(toolTip)) {
                // A new tooltip object is built on each call, so a later call replaces the earlier
                // tooltip rather than editing it.
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Graphics";
                _toolTip.ToolText.Text = toolTip;
                imageGraphics.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "Graphics";
                _toolDescription.ToolText.Text = toolDescription;
                imageGraphicsInfo.ToolTip = _toolDescription;
            }
            else {
                // Clearing the info tooltip on empty input stops a description left from an
                // earlier result from showing beside the new status.
                imageGraphicsInfo.ToolTip = null;
            }
            // The status icon is swapped last, after both tooltips; the check bitmap marks a
            // passing graphics result.
            imageGraphics.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set graphics warning indicator
        /// </summary>
        public void setGraphicsWarning(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Graphics";
                _toolTip.ToolText.Text = toolTip;
                imageGraphics.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "Graphics";
                _toolDescription.ToolText.Text = toolDescription;
                imageGraphicsInfo.ToolTip = _toolDescription;
            }
            else {
                imageGraphicsInfo.ToolTip = null;
            }
            // The warning icon replaces whatever status was shown before. CanContinue is
            // untouched, so a graphics warning does not change the button labels.
            imageGraphics.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set graphics error indicator
        /// </summary>
        public void setGraphicsError(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Graphics";
                _toolTip.ToolText.Text = toolTip;
                imageGraphics.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "Graphics";
                _toolDescription.ToolText.Text = toolDescription;
                imageGraphicsInfo.ToolTip = _toolDescription;
            }
            else {
                imageGraphicsInfo.ToolTip = null;
            }

            // This graphics error shows the cancel icon but, unlike the OS and .NET error methods,
            // leaves CanContinue true.
            imageGraphics.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set memory ok indicator
        /// </summary>
        public void setMemoryOk(String toolTip, String toolDescription) {
            // The memory methods follow the same tooltip rules as the graphics ones. An empty
            // toolTip keeps the memory icon's existing tooltip, and an empty description removes
            // the info tooltip.
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                // Here both tooltips use the header "System Memory". The warning and error
                // variants use "Memory" for the icon tooltip and "System Memory" for the info
                // tooltip.
                _toolTip.Header.Text = "System Memory";
                _toolTip.ToolText.Text = toolTip;
                imageMemory.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "System Memory";
                _toolDescription.ToolText.Text = toolDescription;
                imageMemoryInfo.ToolTip = _toolDescription;
            }
            else {
                imageMemoryInfo.ToolTip = null;
            }

            // The check bitmap replaces any earlier warning or cancel icon on the memory row. It
            // does not restore CanContinue, which memory results never touch.
            imageMemory.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set Memory warning indicator
        /// </summary>
        public void setMemoryWarning(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                // This header is "Memory", while the info tooltip built below in the same call is
                // headed "System Memory".
                _toolTip.Header.Text = "Memory";
                _toolTip.ToolText.Text = toolTip;
                imageMemory.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "System Memory";
                _toolDescription.ToolText.Text = toolDescription;
                imageMemoryInfo.ToolTip = _toolDescription;
            }
            else {
                imageMemoryInfo.ToolTip = null;
            }

            // A memory warning swaps in the warning icon only; the page can still continue.
            imageMemory.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set Memory error indicator
        /// </summary>
        public void setMemoryError(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Memory";
                _toolTip.ToolText.Text = toolTip;
                imageMemory.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "System Memory";
                _toolDescription.ToolText.Text = toolDescription;
                imageMemoryInfo.ToolTip = _toolDescription;
            }
            else {
                imageMemoryInfo.ToolTip = null;
            }
            // Like the graphics error, a memory error shows the cancel icon without clearing
            // CanContinue.
            imageMemory.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set os ok indicator
        /// </summary>
        public void setOsOk(String toolTip, String toolDescription) {
            // The OS methods use the header "Operating System" on both the status and info
            // tooltips, with the same empty-input rules as the other rows.
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Operating System";
                _toolTip.ToolText.Text = toolTip;
                imageOs.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "Operating System";
                _toolDescription.ToolText.Text = toolDescription;
                imageOsInfo.ToolTip = _toolDescription;
            }
            else {
                imageOsInfo.ToolTip = null;
            }

            imageOs.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set os warning indicator
        /// </summary>
        public void setOsWarning(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Operating System";
                _toolTip.ToolText.Text = toolTip;
                imageOs.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "Operating System";
                _toolDescription.ToolText.Text = toolDescription;
                imageOsInfo.ToolTip = _toolDescription;
            }
            else {
                imageOsInfo.ToolTip = null;
            }

            // An OS warning only swaps the icon; the blocking behaviour belongs to setOsError
            // alone.
            imageOs.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_120dpi.png", UriKind.Relative));
        }
        /// <summary>
        /// Set os error indicator
        /// </summary>
        public void setOsError(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = "Operating System";
                _toolTip.ToolText.Text = toolTip;
                imageOs.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = "Operating System";
                _toolDescription.ToolText.Text = toolDescription;
                imageOsInfo.ToolTip = _toolDescription;
            }
            else {
                imageOsInfo.ToolTip = null;
            }
            // The cancel icon is set before the flag is cleared, so the icon is already shown by
            // the time CanContinue changes.
            imageOs.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_120dpi.png", UriKind.Relative));
            // This is one of two places that clear CanContinue. Nothing in these methods sets it
            // back to true, so a later setOsOk call changes the icon but not the blocked state.
            // The button labels update only when Loaded next runs.
            CanContinue = false;
        }

        /// <summary>
        /// Set .Net Fx ok indicator
        /// </summary>
        public void setNetFxOk(String toolTip, String toolDescription) {
            // The .NET methods use the header ".Net Framework" on both tooltips, with the same
            // empty-input rules as the other rows.
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = ".Net Framework";
                _toolTip.ToolText.Text = toolTip;
                imageNetFx.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = ".Net Framework";
                _toolDescription.ToolText.Text = toolDescription;
                imageNetFxInfo.ToolTip = _toolDescription;
            }
            else {
                imageNetFxInfo.ToolTip = null;
            }
            // The check bitmap marks a passing .NET result; as with setOsOk, it does not undo an
            // earlier error's effect on CanContinue.
            imageNetFx.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/check_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set .Net Fx warning indicator
        /// </summary>
        public void setNetFxWarning(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = ".Net Framework";
                _toolTip.ToolText.Text = toolTip;
                imageNetFx.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = ".Net Framework";
                _toolDescription.ToolText.Text = toolDescription;
                imageNetFxInfo.ToolTip = _toolDescription;
            }
            else {
                imageNetFxInfo.ToolTip = null;
            }
            // A .NET warning swaps the icon but leaves the page able to continue.
            imageNetFx.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/warning_120dpi.png", UriKind.Relative));
        }

        /// <summary>
        /// Set .Net Fx error indicator
        /// </summary>
        public void setNetFxError(String toolTip, String toolDescription) {
            if (!String.IsNullOrEmpty(toolTip)) {
                ToolTip _toolTip = new ToolTip();
                _toolTip.Header.Text = ".Net Framework";
                _toolTip.ToolText.Text = toolTip;
                imageNetFx.ToolTip = _toolTip;
            }
            if (!String.IsNullOrEmpty(toolDescription)) {
                ToolTip _toolDescription = new ToolTip();
                _toolDescription.Header.Text = ".Net Framework";
                _toolDescription.ToolText.Text = toolDescription;
                imageNetFxInfo.ToolTip = _toolDescription;
            }
            else {
                imageNetFxInfo.ToolTip = null;
            }
            imageNetFx.Source = (MainWindow.DPI < 120.0) ? new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_96dpi.png", UriKind.Relative)) : new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/cancel_120dpi.png", UriKind.Relative));
            // This is the second place that blocks continuing: like setOsError, it clears
            // CanContinue after showing the cancel icon. The Close-only labels appear the next
            // time the page's Loaded handler runs.
            CanContinue = false;
        }

        #endregion
    }
}
