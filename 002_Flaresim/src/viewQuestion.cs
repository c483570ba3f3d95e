using System;
using System.Windows.Forms;

namespace Flaresim
{
    /// <summary>
    /// Question dialog: a message, an optional answer field, and OK and Cancel buttons whose
    /// texts the caller may change. OK returns DialogResult.OK and Cancel DialogResult.Cancel.
    /// </summary>
    public partial class viewQuestion : Form
    {
        private bool _btnClicked;

        public viewQuestion(string Title, string Message)
        {
            InitializeComponent();
            this.Text = Title;
            lblMessage.Text = Message;
            _btnClicked = false;
        }

        /// <summary>
        /// The text in the answer field; setting it gives the field a starting value.
        /// </summary>
        public string Answer
        {
            get { return tbAnswer.Text; }
            set { tbAnswer.Text = value; }
        }

        /// <summary>
        /// True once OK or Cancel was pressed. A dialog closed any other way (for example disposed
        /// while open) returns Cancel with this still false.
        /// </summary>
        public bool GetBtnClick()
        {
            return _btnClicked;
        }

        public void HideInputField()
        {
            // The designer field is 20 px high, so this removes 28 px and the 124 px client area
            // becomes 96. Each call removes it again.
            int h = tbAnswer.Height + 8;
            tbAnswer.Visible = false;
            // OK and Cancel are anchored to the bottom, so they move up with the shrinking form.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height - h);
        }

        /// <summary>
        /// Sets the height of the message area, in pixels; the dialog grows or shrinks with it.
        /// </summary>
        public void SetDlgHeight(int Height)
        {
            int delta = Height - lblMessage.Height;
            lblMessage.Height = Height;
            // Only the label's top is anchored, so its height is set here. The field and buttons
            // follow the bottom: a label going from 40 to 70 makes the dialog 30 px taller.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height + delta);
        }

        public void HideCancelBtn()
        {
            btnCancel.Visible = false;
            this.CancelButton = null;
            // OK takes the place Cancel had at the right edge.
            btnOK.Left = btnCancel.Left;
        }

        public void SetOKBtnText(string Text)
        {
            btnOK.Text = Text;
        }

        public void SetCancelBtnText(string Text)
        {
            btnCancel.Text = Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _btnClicked = true;
            // Setting DialogResult closes the modal dialog, because the buttons themselves carry
            // no DialogResult.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _btnClicked = true;
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
