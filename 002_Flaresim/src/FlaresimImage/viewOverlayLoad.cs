using System;
using System.Windows.Forms;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Wait box shown while an overlay file is read and converted on a worker thread. The caller
    /// shows it, pumps messages until the worker is done, then hides and disposes it.
    /// </summary>
    public partial class viewOverlayLoad : Form
    {
        /// <summary>
        /// Empty means no file type is named. UpdateText then shows the generic message instead of
        /// formatting a type into it.
        /// </summary>
        private string _fileType = "";

        public viewOverlayLoad()
        {
            InitializeComponent();
            // Called here so the label has text before FileType is ever set.
            UpdateText();
        }

        /// <summary>
        /// The kind of file being loaded, shown in the message (for example "PDF File").
        /// </summary>
        public string FileType
        {
            get { return _fileType; }
            set
            {
                _fileType = value;
                UpdateText();
            }
        }

        private void UpdateText()
        {
            // Only an exact empty string selects the generic text.
            lblMessage.Text = (_fileType == "") ? "Loading overlay, please wait..." :
                string.Format("Loading {0}, please wait...", _fileType);
        }
    }
}
