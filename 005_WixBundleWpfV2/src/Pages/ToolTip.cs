using System.Windows;
using System.Windows.Controls;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// A tooltip with a bold header line over its text, as the hardware test page fills it.
    /// </summary>
    public class ToolTip : System.Windows.Controls.ToolTip
    {
        public ToolTip()
        {
            this.Header = new TextBlock();
            this.Header.FontWeight = FontWeights.Bold;
            this.ToolText = new TextBlock();
            this.ToolText.TextWrapping = TextWrapping.Wrap;
            // Long text wraps at 300 units instead of widening the tooltip.
            this.ToolText.MaxWidth = 300;

            StackPanel panel = new StackPanel();
            panel.Children.Add(this.Header);
            panel.Children.Add(this.ToolText);
            // Setting Content elsewhere would drop both text blocks. Fill Header.Text and
            // ToolText.Text instead.
            this.Content = panel;
        }

        public TextBlock Header { get; private set; }

        public TextBlock ToolText { get; private set; }
    }
}
