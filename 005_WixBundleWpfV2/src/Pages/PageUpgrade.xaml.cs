/*
 * Upgrade page: on Loaded it builds the help-content checkbox in code, seeds it from the license
 * page's checkbox and then from the InstallDocs variable, and sets the engine's
 * INSTALLDESKTOPSHORTCUT and BUNDLEUPGEADEEXTERNAL variables, reading the earlier shortcut choice
 * from the registry. The Upgrade button sets the success page's message, shows the progress page
 * and plans an Install; the other button closes the window. The text setters marshal onto the UI
 * thread so they can be called from other threads.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using WixBundleWpfV2.CustomControls;
using System.Windows.Media;
using System.Security.Principal;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleInterface;
using WixBundleMain.Devices;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageUpgrade.xaml
    /// </summary>
    public partial class PageUpgrade : UserControl, IPage
    {
        public VelrorenCheckbox DocsCheckbox = new VelrorenCheckbox();
        public VelrorenCheckbox OptimizationCheckbox = new VelrorenCheckbox();

        private PageUpgrade()
            : base()
        {
        }
        public PageUpgrade(BundleWindow mainWindow)
        {
            InitializeComponent();
            MainWindow = mainWindow;

            this.Loaded += new RoutedEventHandler(PageUpgrade_Loaded);
        }

        void PageUpgrade_Loaded(object sender, RoutedEventArgs e)
        {
            DocsCheckbox.FontFamily = new FontFamily("Segoe UI");
            DocsCheckbox.Text = "Install the _help content";
            DocsCheckbox.FontSize = 12;
            DocsCheckbox.BorderThickness = new Thickness(1);
            var bc = new BrushConverter();
            DocsCheckbox.FrameColor = (Brush)bc.ConvertFrom("#FF34B2F0");
            DocsCheckbox.Foreground = new SolidColorBrush(Colors.Black);
            DocsCheckbox.Checked += DocsCheckbox_Checked;
            DocsCheckbox.UnChecked += DocsCheckbox_UnChecked;

            // The license page's checkbox gives the first state and a stored InstallDocs value
            // below replaces it; neither raises Checked, so InstallDocs is not written here.
            DocsCheckbox.SetCheckedState = MainWindow.pageLicense.velrorenCheckbox.IsChecked;
            checkInstallDocs.Content = DocsCheckbox;
            checkInstallDocs.Visibility = Visibility.Visible;
            MainWindow.canClose = true;
            this.PageTitle = "Upgrading...";

            // Defaults to 0 so the shortcut stays off unless the registry value below says
            // otherwise.
            MainWindow.Main.engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;
            string version = MainWindow.Main.engine.NumericVariables["ProductYear"].ToString();
            string Rkey = @"SOFTWARE\Fennovik\FennovikLicensingShortcut";
            // Per-version key, e.g. ProductName "App", ProductYear 2020 and MinorVersion 1 give
            // SOFTWARE\Fennovik\App\2020.1.
            string IKey = @"SOFTWARE\Fennovik\" + MainWindow.Main.engine.StringVariables["ProductName"] + @"\" + MainWindow.Main.engine.NumericVariables["ProductYear"].ToString()+"."+ MainWindow.Main.engine.NumericVariables["MinorVersion"];
            string shortkey = "ShortcutCount";
            string IKeyKey = "Shortcut";
            MainWindow.Main.engine.NumericVariables["BUNDLEUPGEADEEXTERNAL"] = 1;
            string self = WixBundleMain.Devices.Registry.GetString(IKey, IKeyKey);
            int shortcutcount = WixBundleMain.Devices.Registry.GetInteger(Rkey, shortkey);
            // Only the exact, case-sensitive string "Yes" turns the shortcut on; any other value,
            // or null, leaves it at 0.
            if (self != null)
            {
                if (self == "Yes")
                {
                    MainWindow.Main.engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 1;
                }
                else
                {
                    MainWindow.Main.engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;
                }
            }
            else
            {
               MainWindow.Main.engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;
            }
            
            // Set DocsCheckbox state
            if (MainWindow.Main.engine.NumericVariables.Contains("InstallDocs"))
            {
                DocsCheckbox.SetCheckedState = MainWindow.Main.engine.NumericVariables["InstallDocs"] == 1 ? true : false; ;
            }

            // Runs after the state is set, so hiding the box does not change InstallDocs.
            HideTheDocs();
        }

        /// <summary>
        /// Checks the current Windows identity for the built-in Administrators role.
        /// </summary>
        public static bool IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        private void HideTheDocs()
        {
            // Same rule as on the location page: hidden only when InstallDocsVisible exists and is
            // not "True" in any case; Hidden keeps the layout space, unlike HideTheDocCheckBox,
            // which collapses it.
            if (MainWindow.Engine.StringVariables.Contains("InstallDocsVisible") && !MainWindow.Engine.StringVariables["InstallDocsVisible"].Equals("True", StringComparison.OrdinalIgnoreCase))

            {
                checkInstallDocs.Visibility = System.Windows.Visibility.Hidden;

            }

        }
        /// <summary>
        /// Collapsed removes the box from layout; false makes it visible again regardless of
        /// InstallDocsVisible.
        /// </summary>
        public void HideTheDocCheckBox(bool hide)
        {
            checkInstallDocs.Visibility = hide ? Visibility.Collapsed : Visibility.Visible;
        }

        public bool RetryButton_Click(object sender, RoutedEventArgs e)
        {
            // Close the app.
            MainWindow.Close();
            return true;
        }

        /// <summary>
        /// Handle Upgrade button press.
        /// </summary>
        public bool CommandButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Engine.Log(LogLevel.Standard, "UI user click: Upgrade");
            // The message is set before switching pages so the success page shows upgrade wording
            // once it is reached.
            MainWindow.pageSuccess.SetSuccessText("All specified components have been upgraded.");
            MainWindow.ShowProgressPage(this, new ShowPageEventArgs());

            // Plan the install as default action
            MainWindow.Engine.Plan(LaunchAction.Install);
            return true;
        }

        /// <summary>
        /// Set upgrade page text.
        /// 
        /// </summary>
        /// <param name="text">Text value to sent to UI.</param>
        public void SetUpgradeText(string text)
        {
            // Dispatcher.Invoke blocks until setUpgradeText has run on the label's UI thread.
            FoundVersion.Dispatcher.Invoke(new setTextDelegate(setUpgradeText), text);
        }

        public void SetCriticalStopText(string text)
        {
            labelCriticalPipFound.Dispatcher.Invoke(new setTextDelegate(setCriticalStop), text);
        }

        private void setUpgradeText(string text)
        {
            FoundVersion.Content = text;

        }

        private void setCriticalStop(string text)
        {
            labelCriticalPipFound.Text = text;

        }

        void DocsCheckbox_UnChecked(object sender, EventArgs e)
        {
            MainWindow.Main.engine.NumericVariables["InstallDocs"] = 0;
        }

        /// <summary>
        /// Unlike the location page, checking here only sets the variable; no package sizes are
        /// updated and no space check runs.
        /// </summary>
        void DocsCheckbox_Checked(object sender, EventArgs e)
        {
            MainWindow.Main.engine.NumericVariables["InstallDocs"] = 1;
        }


        private delegate void setTextDelegate(string text);

        public string PageTitle
        {
            get;
            set;
        }

        public BundleWindow MainWindow
        {
            get;
            set;
        }

        
    }
}
