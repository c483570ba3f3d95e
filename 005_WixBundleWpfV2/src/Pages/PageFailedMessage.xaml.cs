using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;


namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageFailedMessage.xaml
    /// </summary>
    public partial class PageFailedMessage : UserControl , IPage
    {
        public string PageTitle { get; set; }

        public BundleWindow MainWindow { get; set; }

        #region Private variables

        private PageFailedMessage()
        {
        }

        /// <summary>
        /// Same pattern as the other pages: captions and close rules are applied when the page
        /// loads.
        /// </summary>
        public PageFailedMessage(BundleWindow mainWindow)
        {
            InitializeComponent();
            this.MainWindow = mainWindow;
            this.Loaded += new RoutedEventHandler(PageFailedMessage_Loaded);
        }

        /// <summary>
        /// PageFailedMessage_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageFailedMessage_Loaded(object sender, RoutedEventArgs e)
        {
            // Control the look and feel of the bootstrapper application here
            MainWindow.setActionButtonText("_Retry");
            MainWindow.setOptionButtonText("_Abort");
            // requirement: do not allow the user to forcefully close the window on a Apply pass that has failed. 
            MainWindow.canClose = false;
            // Result.Abort means the user wants to abort
            MainWindow.BundleResult = Result.Abort;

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
            // After Retry the captions switch to Cancel and blank, so the user cannot answer twice
            // for one release.
            MainWindow.setActionButtonText("_Cancel");
            MainWindow.setOptionButtonText(string.Empty);
            // Result.Retry means the user wants to retry
            MainWindow.BundleResult = Result.Retry;
            // Set BundleResult before releasing; the waiting thread reads it as soon as the
            // semaphore is released.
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
            // Result.Abort means the user wants to abort
            MainWindow.BundleResult = Result.Abort;
            // Each click releases the semaphore once; more releases than waits would let a later
            // prompt pass unanswered.
            MainWindow.Main.BundleSemaphore.Release();
            return true;
        }



        #endregion Command buttons Interface

        #endregion Private variables

        #region Public call back methods

        #region Update Error Text and Error Header

        /// <summary>
        /// SetErrorText
        /// </summary>
        /// <param name="errorText"></param>
        public void SetErrorText(string errorText)
        {
            this.Dispatcher.Invoke(new setErrorTextDelegate(this.setErrorText), errorText);
        }

        /// <summary>
        /// SetErrorHeaderText
        /// </summary>
        /// <param name="headerText"></param>
        public void SetErrorHeaderText(string headerText)
        {
            this.Dispatcher.Invoke(new setErrorTextDelegate(this.setErrorHeader), headerText);
        }

        #endregion Update Error Text and Error Header

        #endregion Public call back methods

        #region Private call back methods

        private delegate void setErrorTextDelegate(string errorText);

        /// <summary>
        /// setErrorText
        /// </summary>
        /// <param name="text"></param>
        private void setErrorText(string text)
        {
            ErrorText.Text = text;
        }

        /// <summary>
        /// setErrorHeader
        /// </summary>
        /// <param name="text"></param>
        private void setErrorHeader(string text)
        {
            ErrorHeader.Content = text;
        }

        #endregion Private call back methods
    }
}
