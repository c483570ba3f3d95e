/*
 * Shows the command-line help page in the bootstrapper window. On load, it sets the header to the
 * supported-options title, labels the option button _Close, blanks the action label and sets
 * canClose to true. The retry handler closes the window, while the command handler does nothing
 * and returns false.
 */
using System.Windows;
using System.Windows.Controls;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageHelp.xaml
    /// </summary>
    public partial class PageHelp : UserControl , IPage
    {
        public string PageTitle { get; set; }

        public BundleWindow MainWindow { get; set; }

        #region Private variables

        /// <summary>
        /// Private so that the page is only built with a window, which the Loaded handler and the
        /// close handler dereference.
        /// </summary>
        private PageHelp()
        {
        }

        public PageHelp(BundleWindow mainWindow)
        {
            InitializeComponent();
            this.MainWindow = mainWindow;
            this.Loaded += new RoutedEventHandler(PageHelp_Loaded);
        }

        #region Command buttons Interface

        /// <summary>
        /// ActionButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool RetryButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MainWindow.Close();
            return true;
        }

        /// <summary>
        /// CommandButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool CommandButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // by default do nothing
            return false;
        }

        #endregion Command buttons Interface

        private void PageHelp_Loaded(object sender, RoutedEventArgs e)
        {
            // Control the look and feel of the bootstrapper application here
            MainWindow.setHeaderLabel("Supported Command Line Options");
            MainWindow.setOptionButtonText("_Close");
            MainWindow.setActionButtonText(string.Empty);

            // PageFailedMessage and PageFileInUse set canClose to false, but this page sets it to
            // true.
            MainWindow.canClose = true;
        }

        #endregion Private variables

        #region Public call back methods


        #endregion Public call back methods

        #region Private call back methods

        #endregion Private call back methods
    }
}
