/*
 * Contract for installer pages: a title, the owning window, and handlers for the window's two
 * buttons.
 */
using System.Windows.Markup;
using System.Windows;

namespace WixBundleWpfV2.Pages
{
    public interface IPage
    {
        string PageTitle { get; set; }
        BundleWindow MainWindow { get; set; }

        bool CommandButton_Click(object sender, RoutedEventArgs e);
        bool RetryButton_Click(object sender, RoutedEventArgs e);
    }
}
