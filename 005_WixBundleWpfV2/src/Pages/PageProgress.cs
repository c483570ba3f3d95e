/*
 * Progress page shown while the engine carries out a plan. Loading resets the bar to 0, blanks the
 * action caption, leaves "_Cancel" on the option button and sets canClose to false. Both buttons
 * run the same abort steps: they show abortText, hide the message label, blank both captions,
 * raise MainWindow.Canceled and change the header to "Aborting...". The page only sets that flag
 * and does not stop any work itself. Other threads update the bar and message, and read the
 * message label's text and font settings, through public wrappers. Each wrapper passes a private
 * helper to Dispatcher.Invoke with its own delegate type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WixBundleWpfV2.Pages {
    /// <summary>
    /// Interaction logic for PageProgress.xaml
    /// </summary>
    public partial class PageProgress : UserControl, IPage {
        public string PageTitle { get; set; }
        public BundleWindow MainWindow { get; set; }

        #region private
        private PageProgress() {

        }

        public PageProgress(BundleWindow mainWindow) {
            InitializeComponent();
            MainWindow = mainWindow;
            this.Loaded += PageProgress_Loaded;
        }
        void PageProgress_Loaded(object sender, RoutedEventArgs e)
        {
            // Reset on every load so a reused page never starts from an earlier run's value.
            progress.Value = 0;
            MainWindow.setActionButtonText(string.Empty);
            MainWindow.setOptionButtonText("_Cancel");
            MainWindow.canClose = false;
        }
        #endregion

        #region implementation
        public bool CommandButton_Click(object sender, RoutedEventArgs e)
        {
            // will cancel the current operation
            MainWindow.canClose = false;
            // The abort text takes the message label's place, which is hidden on the next line.
            abortText.Visibility = Visibility.Visible;
            labelProgressMessage.Visibility = Visibility.Hidden;
            MainWindow.setActionButtonText(string.Empty);
            MainWindow.setOptionButtonText(string.Empty);
            // Canceled is the one cancel signal this page raises; the rest of the method only
            // changes what is displayed.
            MainWindow.Canceled = true;
            MainWindow.setHeaderLabel("Aborting...");
            return true;
        }
        /// <summary>
        /// Repeats CommandButton_Click step for step, so any change to the abort steps must be made
        /// in both methods.
        /// </summary>
        public bool RetryButton_Click(object sender, RoutedEventArgs e)
        {
            // will cancel the current operation
            MainWindow.canClose = false;
            abortText.Visibility = Visibility.Visible;
            labelProgressMessage.Visibility = Visibility.Hidden;
            MainWindow.setActionButtonText(string.Empty);
            MainWindow.setOptionButtonText(string.Empty);
            MainWindow.Canceled = true;
            MainWindow.setHeaderLabel("Aborting...");
            return true;
        }
        #endregion

        #region custom

        // show a message in the lower left progress box
        public void SetProgressMessage(string text)
        {
            // Invoke is synchronous, so the caller waits until the label has been updated on the
            // UI thread.
            Dispatcher.Invoke(new setProgressMessageDelegate(setProgressMessage), text);
        }
        private void setProgressMessage(string text)
        {
            labelProgressMessage.Content= text;
        }

        public void setProgressBar(int value)
        {
            Dispatcher.Invoke(new setProgressPercentDelegate(_setProgressBar), value);
        }

        private void _setProgressBar(int value)
        {
            progress.Value = value;
            // Tag gets the value as percent text, e.g. 42 gives "42%"; the value is not clamped
            // here.
            progress.Tag = value + "%";
        }

        //  we are replacing the message at the top with the font+size
        //  used to fill up the 'abort' 'abortinging' text and 'checking dependencies'
        public string GetContent()
        {
            // Invoke returns object, and the "as" cast yields null if the result is not a string.
            return Dispatcher.Invoke(new getTextDelegate(getProgressText)) as string;
        }

        public FontFamily GetFontFamily()
        {
            return Dispatcher.Invoke(new fontFamilyDelegate(getFontFamily)) as FontFamily;
        }
        public FontStyle GetFontStyle()
        {
            // FontStyle, FontWeight and FontStretch are structs, so the boxed result is unboxed
            // with a direct cast instead of "as".
            return (FontStyle)Dispatcher.Invoke(new fontStyleDelegate(getFontStyle));
        }
        public FontWeight GetFontWeight()
        {
            return (FontWeight)Dispatcher.Invoke(new FontWeightDelegate(getFontWeight));
        }
        public FontStretch GetFontStretch()
        {
            return (FontStretch)Dispatcher.Invoke(new FontStretchDelegate(getFontStretch));
        }
        public double GetFontSize()
        {
            return (double)Dispatcher.Invoke(new getFontSizeDelegate(getFontSize));
        }
        public Brush GetForeground()
        {
            return (Brush)Dispatcher.Invoke(new BrushDelegate(getForeground));
        }
        public double GetActualWidth()
        {
            // Reuses getFontSizeDelegate only because it is the delegate type with no parameters
            // that returns a double.
            return (double)Dispatcher.Invoke(new getFontSizeDelegate(getActualWidth));
        }

        private double getActualWidth()
        {
            return labelProgressMessage.ActualWidth;
        }
        private Brush getForeground()
        {
            return labelProgressMessage.Foreground;
        }
        private double getFontSize()
        {
            return labelProgressMessage.FontSize;
        }
        private FontStretch getFontStretch()
        {
            // Reads the page's own FontStretch, unlike the other getters, which read
            // labelProgressMessage.
            return this.FontStretch;
        }
        private FontWeight getFontWeight()
        {
            return labelProgressMessage.FontWeight;
        }
        private FontStyle getFontStyle()
        {
            return labelProgressMessage.FontStyle;
        }
        private FontFamily getFontFamily()
        {
            return labelProgressMessage.FontFamily;
        }
        private string getProgressText()
        {
            return labelProgressMessage.Content.ToString();
        }
        /// <summary>
        /// Each private delegate type matches the signature of one helper so Dispatcher.Invoke can
        /// call it.
        /// </summary>
        private delegate Brush BrushDelegate();
        private delegate FontStretch FontStretchDelegate();
        private delegate FontWeight FontWeightDelegate();
        private delegate FontFamily fontFamilyDelegate();
        private delegate FontStyle fontStyleDelegate();
        private delegate double getFontSizeDelegate();
        private delegate string getTextDelegate();
        private delegate void setProgressMessageDelegate(string text);
        private delegate void setProgressPercentDelegate(int percent);

        #endregion
    }
}
