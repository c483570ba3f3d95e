/*
 * A clickable image checkbox: a private flag picks one of two packaged images, and clicking the
 * button or releasing the mouse over the label toggles the flag and raises Checked or UnChecked.
 * Code outside reads the flag through IsChecked and sets it through SetCheckedState, which redraws
 * without raising either event. The text, font, frame brush and border properties pass straight
 * through to the inner label and button, so they must be set only after InitializeComponent has
 * created those elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace WixBundleWpfV2.CustomControls
{
    /// <summary>
    /// Interaction logic for VelrorenCheckbox.xaml
    /// </summary>
    public partial class VelrorenCheckbox : UserControl
    {
        public VelrorenCheckbox()
            : base()
        {
            InitializeComponent();
            // Loaded draws the image even when SetCheckedState was never called, so a never-set
            // box shows the unchecked image for the default false state.
            this.Loaded += new RoutedEventHandler(VelrorenCheckbox_Loaded);
        }

        /// <summary>
        /// Starts false; only the click handler and SetCheckedState change it.
        /// </summary>
        private bool state;
        public event checkedEventHandler Checked;
        public event uncheckedEventHandler UnChecked;
        public delegate void checkedEventHandler(object sender, EventArgs e);
        public delegate void uncheckedEventHandler(object sender, EventArgs e);

        public bool IsChecked
        {
            get { return state; }
        }
        /// <summary>
        /// Write-only; unlike a click it raises neither Checked nor UnChecked, so handlers that
        /// keep engine variables in step are not run.
        /// </summary>
        public bool SetCheckedState
        {
            set
            {
                state = value;
                SetInterfaceState();
            }

        }
        public string Text 
        {
            get 
            {
                return textContent.Text;
            }
            set 
            {
                textContent.Text = value;
            }
        }

        public Brush FrameColor
        {
            get
            {
                return buttonCheck.Foreground;
            }
            set
            {
                buttonCheck.Foreground = value;
            }
        }

        /// <summary>
        /// Declared with the same names as inherited members, so through a VelrorenCheckbox
        /// reference BorderThickness, FontFamily and FontSize reach the inner button or label,
        /// while through a UserControl reference the inherited ones apply.
        /// </summary>
        public Thickness BorderThickness
        {
            get
            {
                return buttonCheck.BorderThickness;
            }
            set
            {
                buttonCheck.BorderThickness = value;
            }
        }
        public FontFamily FontFamily
        {
            get
            {
                return textContent.FontFamily;
            }
            set
            {
                textContent.FontFamily = value;
            }
        }

        public double FontSize
        {
            get
            {
                return textContent.FontSize;
            }
            set
            {
                textContent.FontSize = value;
            }
        }

        private void VelrorenCheckbox_Loaded(object sender, RoutedEventArgs e)
        {
            SetInterfaceState();
            buttonImage.Focus();
        }

        private void SetInterfaceState()
        {
            if (state)
            {
                buttonImage.Source = new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/agree-checkbox.png", UriKind.Relative));
            }
            else
            {
                buttonImage.Source = new BitmapImage(new Uri("/WixBundleWpfV2;component/Images/WhiteDot.png", UriKind.Relative));
            }
        }

        private void buttonCheck_Click(object sender, RoutedEventArgs e)
        {
            // The flag is toggled and redrawn before the event fires, so a handler reading
            // IsChecked sees the new value.
            state = !state;
            SetInterfaceState();
            if (state)
            {
                if (Checked != null)
                {
                    Checked(this, new EventArgs());
                }
            }
            else
            {
                if (UnChecked != null)
                {
                    UnChecked(this, new EventArgs());
                }
            }

        }

        /// <summary>
        /// Releasing the mouse over the label acts as a click on the box, toggling it and raising
        /// the same events.
        /// </summary>
        private void textContent_MouseUp(object sender, MouseButtonEventArgs e)
        {
            buttonCheck_Click(this, new RoutedEventArgs());
        }
    }
}
