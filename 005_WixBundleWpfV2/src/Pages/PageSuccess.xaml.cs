/*
 * Final page after a run: on Loaded it sets the header from the bundle state, clears the action
 * button, labels the option button Close and lets the window close. Both buttons log and close the
 * window. SetSuccessText lets other pages set the message beforehand, as the upgrade page does
 * before starting.
 */
using System.Windows.Controls;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageSuccess.xaml
    /// </summary>
    public partial class PageSuccess : UserControl, IPage
    {
        private PageSuccess()
            : base()
        {
        }

        public PageSuccess(BundleWindow mainWindow)
        {
            InitializeComponent();
            MainWindow = mainWindow;

            this.Loaded += new RoutedEventHandler(PageSuccess_Loaded);
        }

        public bool CommandButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Engine.Log(LogLevel.Standard, "UI: On Success page. Click 'Close'.");
            MainWindow.Close();
            return true;
        }

        /// <summary>
        /// Logs the same message as the command button, so either button shows in the log as a
        /// click on Close.
        /// </summary>
        public bool RetryButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Engine.Log(LogLevel.Standard, "UI: On Success page. Click 'Close'.");
            MainWindow.Close();
            return true;
        }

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

        private void PageSuccess_Loaded(object sender, RoutedEventArgs e)
        {
            // Four separate checks; a state matching none of them leaves the header as it was.
            if (MainWindow.Main.BundleState == WixBundleUI.States.MODIFY)
            {
                MainWindow.setHeaderLabel("Repair Successful");
            }
            if (MainWindow.Main.BundleState == WixBundleUI.States.INSTALL)
            {
                MainWindow.setHeaderLabel("Setup Successful");
            }
            if (MainWindow.Main.BundleState == WixBundleUI.States.UNINSTALL)
            {
                MainWindow.setHeaderLabel("Uninstall Successful");
            }
            if (MainWindow.Main.BundleState == WixBundleUI.States.CHANGE)
            {
                MainWindow.setHeaderLabel("Successfully Modified");
            }
            
            // An empty action text and a Close option leave closing as the only choice offered.
            MainWindow.setActionButtonText(string.Empty);
            MainWindow.setOptionButtonText("_Close");
            MainWindow.canClose = true;           
        }

        public void SetSuccessText(string text)
        {
            // Dispatcher.Invoke runs setSuccessText synchronously on the label's UI thread, so
            // callers on other threads can set the text.
            labelSuccess.Dispatcher.Invoke(new setTextDelegate(setSuccessText), text);
        }

        private void setSuccessText(string text)
        {
            labelSuccess.Content = text;
        }

        private delegate void setTextDelegate(string text);
    }
}
