using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageFileInUse.xaml
    /// </summary>
    public partial class PageFileInUse : UserControl , IPage
    {

        public string PageTitle { get; set; }

        public BundleWindow MainWindow { get; set; }

        #region Private variables

        private PageFileInUse()
        {
        }

        public PageFileInUse(BundleWindow mainWindow)
        {
            InitializeComponent();
            this.MainWindow = mainWindow;
            this.Loaded += new RoutedEventHandler(PageFileInUse_Loaded);
        }

        /// <summary>
        /// PageFileInUse_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageFileInUse_Loaded(object sender, RoutedEventArgs e)
        {
            // Control the look and feel of the bootstrapper application here
            MainWindow.setActionButtonText("_Abort");
            // Captions here are the reverse of the failed-message page: action is Abort, option is
            // Retry.
            MainWindow.setOptionButtonText("_Retry");
            // Result.Abort means the user wants to abort
            MainWindow.BundleResult = Result.Abort;
            // set the Boolean value telling the window base not to allow the user to close the window
            MainWindow.canClose = false;
        }

        #region Command buttons Interface

        /// <summary>
        /// CommandButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool CommandButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both captions are cleared so the prompt cannot be answered twice.
            MainWindow.setOptionButtonText(string.Empty);
            MainWindow.setActionButtonText(string.Empty);
            // Result.Abort means the user wants to abort
            MainWindow.BundleResult = Result.Abort;
            // The result must be set before this release, since the waiting thread reads it right
            // away.
            MainWindow.Main.BundleSemaphore.Release();
            return true;
        }

        /// <summary>
        /// ActionButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool RetryButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MainWindow.setOptionButtonText(string.Empty);
            MainWindow.setActionButtonText(string.Empty);
            // Result.Retry means the user wants to retry
            MainWindow.BundleResult = Result.Retry;
            // Same order as Abort: result first, then release.
            MainWindow.Main.BundleSemaphore.Release();
            return true;
        }

        #endregion Command buttons Interface

        #endregion Private variables

        #region Public call back methods

        /// <summary>
        /// SetErrorText
        /// </summary>
        /// <param name="errorText"></param>
        public void SetErrorText(string errorText)
        {
            // Marshalled to the UI thread because callers can be on the engine thread.
            this.Dispatcher.Invoke(new setErrorTextDelegate(this.setErrorText), errorText);
        }

        #endregion Public call back methods

        #region Private call back methods

        private delegate void setErrorTextDelegate(string txt);

        /// <summary>
        /// setErrorText
        /// </summary>
        /// <param name="errorText"></param>
        private void setErrorText(string errorText)
        {
            ErrorMessage.Text = errorText;
        }

        #endregion Private call back methods
    }
}
