/*
 * Shows the final failure page inside the bootstrapper window. When the page loads, it sets the
 * window's buttons. Other code then sends the header text, the error text and a list of log file
 * paths through public methods, which run the private setters on the UI thread with
 * Dispatcher.Invoke. Double-clicking a listed log opens it in Notepad, and both button handlers
 * close the window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageFailed.xaml
    /// </summary>
    public partial class PageFailed : UserControl, IPage
    {

        public string PageTitle { get; set; }

        public BundleWindow MainWindow { get; set; }

        #region Private Variables

        /// <summary>
        /// Private so that the page is only built through the constructor that takes a window; the
        /// Loaded and button handlers dereference MainWindow.
        /// </summary>
        private PageFailed()
        {
        }

        public PageFailed(BundleWindow mainWindow)
        {
            InitializeComponent();
            this.MainWindow = mainWindow;
            // The button setup waits for Loaded, which fires each time the page enters the visual
            // tree, so the labels are applied again whenever the page is shown.
            this.Loaded += new RoutedEventHandler(PageFailed_Loaded);
        }

        private void PageFailed_Loaded(object sender, RoutedEventArgs e)
        {
            // Control the look and feel of the bootstrapper application here
            MainWindow.setOptionButtonText("_Close");
            // An empty action label leaves _Close as the only labelled button on this page.
            MainWindow.setActionButtonText(string.Empty);
            MainWindow.canClose = true;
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
            // Closes the window and returns true to the caller.
            MainWindow.Close();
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
            // Does the same as the option button: it only closes the window.
            MainWindow.Close();
            return true;
        }

        #endregion Command buttons Interface

        #endregion Private Variables

        #region Public call back methods

        /// <summary>
        /// setErrorLogFileList
        /// </summary>
        /// <param name="logFiles"></param>
        public void setErrorLogFileList(IList<string> logFiles)
        {
            // Dispatcher.Invoke runs synchronously on the UI thread, so a caller on a background
            // thread waits until every path has been checked and added.
            this.Dispatcher.Invoke(new setLogFilesPointersDelegate(this.setLogFilesPointers), logFiles);
        }

        #region Update Error and Header

        /// <summary>
        /// Dispatcher.Invoke needs a concrete delegate type to wrap the method together with its
        /// argument.
        /// </summary>
        private delegate void setLogFilesPointersDelegate(IList<string> logFiles);


        /// <summary>
        /// SetHeaderText
        /// </summary>
        /// <param name="text"></param>
        public void SetHeaderText(string text)
        {
            this.Dispatcher.Invoke(new setTextDelegate(this.setHeaderText), text);
        }

        /// <summary>
        /// SetErrorText
        /// </summary>
        /// <param name="errorText"></param>
        public void SetErrorText(string errorText)
        {
            // Uses the same synchronous marshalling as SetHeaderText, and shares its delegate type
            // because both methods take one string.
            this.Dispatcher.Invoke(new setTextDelegate(this.setErrorText), errorText);
        }

        #endregion Update Error and Header

        #endregion Public call back methods

        #region Private call back methods

        /// <summary>
        /// setLogFilesPointers
        /// </summary>
        /// <param name="logFiles"></param>
        private void setLogFilesPointers(IList<string> logFiles)
        {
            // clean up the list before populating the list box
            foreach (string logFile in logFiles)
            {
                // Null and empty entries are skipped, and paths that are not on disk never reach
                // the list. Items are appended without clearing the list first, so calling this a
                // second time adds duplicates.
                if (!string.IsNullOrEmpty(logFile))
                {
                    if (File.Exists(logFile))
                    {
                        ErrorList.Items.Add(logFile);
                    }
                }
            }
        }

        private delegate void setTextDelegate(string headerText);

        /// <summary>
        /// setHeaderText
        /// </summary>
        /// <param name="text"></param>
        private void setHeaderText(string text)
        {
            HeaderText.Content = text;
        }

        /// <summary>
        /// setErrorText
        /// </summary>
        /// <param name="errorText"></param>
        private void setErrorText(string errorText)
        {
            // Null or empty text collapses ErrorText and returns before any text is assigned, so
            // earlier text stays in the control, only hidden.
            if (string.IsNullOrEmpty(errorText))
            {
                ErrorText.Visibility = Visibility.Collapsed;
                return;
            }
            else
            {
                // we have some error text so lets display the errors
                ErrorList.Visibility = Visibility.Visible;

                // When errors are shown, the option label that was set to _Close on load is
                // blanked.
                MainWindow.setOptionButtonText(string.Empty);
            } // else

            ErrorText.Text = errorText;

        }


        /// <summary>
        /// ErrorList_MouseDoubleClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenSelectedErrorLogFile();
        }

        /// <summary>
        /// openSelectedErrorLogFile
        /// </summary>
        private void OpenSelectedErrorLogFile()
        {
            // If nothing is selected, there is nothing to open.
            if (ErrorList.SelectedItem == null)
            {
                return;
            }

            if (ErrorList.SelectedItem is string)
            {
                string errorLogFile = ErrorList.SelectedItem as string;
                // The file is checked again because it may have been removed after it was listed.
                if (!File.Exists(errorLogFile))
                {
                    return;
                }

                try
                {
                    // Quoting keeps the path as one argument: C:\Logs\my setup.log becomes
                    // "C:\Logs\my setup.log" rather than two words.
                    ProcessStartInfo info = new ProcessStartInfo
                    {
                        FileName = @"notepad.exe",
                        Arguments = "\"" + errorLogFile + "\""
                    };
                    Process.Start(info);
                }
                catch (ObjectDisposedException exception)
                {
                    // Each caught exception from Process.Start is shown in a message box instead
                    // of leaving the double-click handler; other exception types are not caught
                    // here.
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
                catch (InvalidOperationException exception)
                {
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
                catch (ArgumentNullException exception)
                {
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
                catch (System.ComponentModel.Win32Exception exception)
                {
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
            }

        }

        #endregion Private call back methods
    }
}
