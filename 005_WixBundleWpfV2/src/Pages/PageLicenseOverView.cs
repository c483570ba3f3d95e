using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleWpfV2.CustomControls;

namespace WixBundleWpfV2.Pages {
    /// <summary>
    /// License Over View page
    /// </summary>
    public partial class PageLicenseOverView : UserControl, IPage {
        /// <summary>
        /// Gets or sets PageTitle
        /// </summary>
        public String PageTitle { get; set; }
        /// <summary>
        /// Gets or sets mainWindow
        /// </summary>
        public BundleWindow MainWindow { get; set; }

        /// <summary>
        /// Custom created checkbox for accepting the license terms
        /// </summary>
        public VelrorenCheckbox velrorenCheckbox = new VelrorenCheckbox();

        /// <summary>
        /// PageLicenseOverView privateconstructor
        /// </summary>
        private PageLicenseOverView() {
        }
        /// <summary>
        /// PageLicenseOverView Constructor
        /// </summary>
        /// <param name="mainWindow">Window that owns this page</param>
        public PageLicenseOverView(BundleWindow mainWindow) {
            // A failure during setup is only logged. The page can then exist without MainWindow
            // set or without its Loaded handler attached, since whatever follows the failing step
            // is skipped.
            try {
                InitializeComponent();
                MainWindow = mainWindow;
                Loaded += PageLicenseOverView_Loaded;
            } catch (Exception ex) {
                // This uses the mainWindow argument, because the MainWindow property may not have
                // been assigned yet.
                mainWindow.Main.engine.Log(LogLevel.Standard, String.Format(CultureInfo.CurrentCulture, "Exception PageLicenseOverView(BundleWindow mainWindow) : {0}", ex.Message));
            }
        }

        /// <summary>
        /// PageLicenseOverView_Loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void PageLicenseOverView_Loaded(Object sender, RoutedEventArgs e) {
            // The Checked and UnChecked handlers are added on every Loaded event, so if the page
            // loads again each handler runs once more per event.
            try {
                velrorenCheckbox.FontFamily = new FontFamily("Segoe UI");
                velrorenCheckbox.Text = "I _accept the terms.";
                velrorenCheckbox.FontSize = 12;
                velrorenCheckbox.BorderThickness = new Thickness(1);
                BrushConverter bc = new BrushConverter();
                velrorenCheckbox.FrameColor = (Brush)bc.ConvertFrom("#FF34B2F0");
                velrorenCheckbox.Foreground = new SolidColorBrush(Colors.Black);
                velrorenCheckbox.Checked += velrorenCheckbox_Checked;
                velrorenCheckbox.UnChecked += velrorenCheckbox_UnChecked;
                // This page's checkbox takes its state from the checkbox on pageLicense, so the
                // acceptance made on either page shows on both.
                velrorenCheckbox.SetCheckedState = MainWindow.pageLicense.velrorenCheckbox.IsChecked;
                chkAgree.Content = velrorenCheckbox;
                chkAgree.Visibility = Visibility.Visible;
                MainWindow.setHeaderLabel("License Terms & Conditions");
                // Next stays hidden until the checkbox is checked; the Checked handler is what
                // shows it.
                MainWindow.setActionButtonText(String.Empty);
                MainWindow.setOptionButtonText("_Cancel");
                velrorenCheckbox.Focus();
            }
            catch (Exception ex) {
                MainWindow.Main.engine.Log(LogLevel.Standard, String.Format(CultureInfo.CurrentCulture, "Exception PageLicenseOverView_Loaded PageLicenseOverView_Loaded(BundleWindow mainWindow) : {0}", ex.Message));
            }
            // This runs even if setup above threw, so the window can always be closed from this
            // page.
            MainWindow.canClose = true;
        }
        /// <summary>
        /// Custom checkbox uncheck event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void velrorenCheckbox_UnChecked(Object sender, EventArgs e) {
            try {
                // Unchecking is written back to pageLicense so the two pages stay in step, and
                // Next is hidden again.
                MainWindow.pageLicense.velrorenCheckbox.SetCheckedState = false;
                MainWindow.setActionButtonText(String.Empty);
            } catch (Exception ex) {
                MainWindow.Main.engine.Log(LogLevel.Standard, String.Format(CultureInfo.CurrentCulture, "Exception PageLicenseOverView velrorenCheckbox_UnChecked : {0}", ex.Message));
            }
        }
        /// <summary>
        /// Custom checkbox checked event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void velrorenCheckbox_Checked(Object sender, EventArgs e) {
            try {
                // Checking marks the license as accepted on pageLicense as well, and Next becomes
                // available.
                MainWindow.pageLicense.velrorenCheckbox.SetCheckedState = true;
                MainWindow.setActionButtonText("_Next");
            } catch (Exception ex) {
                MainWindow.Main.engine.Log(LogLevel.Standard, String.Format(CultureInfo.CurrentCulture, "Exception PageLicenseOverView velrorenCheckbox_Checked : {0}", ex.Message));
            }
        }

        #region interface functions
        /// <summary>
        /// When the Retry button is pressed and is enabled this is called
        /// </summary>
        /// <param name="sender">Object that caused this event</param>
        /// <param name="e">arguments for this event</param>
        /// <returns>true if modified page was shown</returns>
        public bool RetryButton_Click(Object sender, RoutedEventArgs e) {
            try {
               // Retry closes the window, and true is returned even if closing throws.
               MainWindow.Close();
            } catch (Exception ex) {
                MainWindow.Main.engine.Log(LogLevel.Standard, String.Format(CultureInfo.CurrentCulture, "Exception PageLicenseOverView RetryButton_Click : {0}", ex.Message));
            }
            return true;

        }

        /// <summary>
        /// When the Command/Option button is pressed and is enabled this is called
        /// </summary>
        /// <param name="sender">Object that caused this event</param>
        /// <param name="e">arguments for this event</param>
        /// <returns>true if modified page was shown</returns>
        public bool CommandButton_Click(Object sender, RoutedEventArgs e) {
            try {
                // This runs when the user presses Next, which is visible only after acceptance,
                // and leads to pageSelectPath.
                MainWindow.ShowPage(MainWindow.pageSelectPath);
            } catch (Exception ex) {
                MainWindow.Main.engine.Log(LogLevel.Standard, String.Format(CultureInfo.CurrentCulture, "Exception PageLicenseOverView CommandButton_Click : {0}", ex.Message));
            }
            return true;
        }
        #endregion
    }
}
