/*
 * Defines event argument classes that carry the clicked PDF name, the clicked link address, or the
 * page to show; each only holds values set by the event's raiser for handlers to read.
 */
using System;
using System.Windows.Forms;

namespace WixBundleInterface
{
    // 点击PDF文件
    public class PdfClickEventArgs : EventArgs
    {
        public string PdfName
        {
            get;
            set;
        }
    }

    // 点击链接
    public class LinkClickEventArgs : EventArgs
    {
        public string Address
        {
            get;
            set;
        }
    }

    // 显示指定的页面
    public class ShowPageEventArgs : EventArgs
    {
        /// <summary>
        /// Tag and Page are typed object, so handlers must cast them.
        /// </summary>
        public object Tag
        {
            get;
            set;
        }
        public string PageName
        {
            get;
            set;
        }
        public object Page
        {
            get;
            set;
        }
        /// <summary>
        /// Starts false, so CanClose stays false unless explicitly set.
        /// </summary>
        private bool _CanClose = false;
        public bool CanClose
        {
            get
            {
                return _CanClose;
            }
            set
            {
                _CanClose = value;
            }
        }
    }
}
