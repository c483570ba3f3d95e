/*
 * Dialog with OK and Cancel results that hands its initially empty layout combo box to callers
 * through SelectLayout.
 */
using System.Windows.Forms;

namespace Flaresim.FlaresimImage
{
    public partial class viewACadLayout : Form
    {
        public viewACadLayout()
        {
            InitializeComponent();
        }

        public ComboBox SelectLayout 
        {
            get { return this.cbSelectLayout; }
        }
    }
}
