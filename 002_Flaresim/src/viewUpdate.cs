/*
 * Shows update notes and links in a fixed dialog. The constructor builds a table-shaped markup
 * tree in _info from the message strings and link pairs. The Load handler serialises that tree
 * into the super label's text. Clicking a rendered link opens its href through Process.Start, and
 * OK closes the dialog with DialogResult.OK.
 */
using C1.Win.C1SuperTooltip;
using Flaresim.ErrorHandling;
using Flaresim.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Flaresim
{
    public partial class viewUpdate : Form
    {
        /// <summary>
        /// Pixel width written onto both the table and every cell, so text wraps at the same width.
        /// </summary>
        private const int TEXT_WIDTH = 430;
        private XElement _info;

        /// <summary>
        /// Either argument may be null, which adds no rows for it. Messages come first, one row
        /// each, then each link follows its own empty spacer row.
        /// </summary>
        public viewUpdate(List<string> messages, IEnumerable<HyperLinkPair> links)
        {
            InitializeComponent();
            //create the xelement html document;
            _info = new XElement("table", new XAttribute("width", TEXT_WIDTH));
            //add messages
            if (messages != null)
            {
                foreach (string message in messages)
                {
                    _info.Add(AddMessage(message));
                }
            }
            //now for links
            if (links != null)
            {
                foreach (HyperLinkPair hyperLinkPair in links)
                {
                    _info.Add(CreateEmptyRow());
                    _info.Add(AddLink(hyperLinkPair));
                }
            }
        }
        private void viewUpdateInfo_Load(object sender, EventArgs e)
        {
            try
            {
                // DisableFormatting keeps the markup on one line with no added indentation
                // whitespace.
                slUpdateInfo.Text = _info.ToString(SaveOptions.DisableFormatting);
            }
            catch
            {
                // Any exception while rendering is replaced by fsexFileException with a fixed
                // message.
                throw new fsexFileException("Error displaying update text");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void slUpdateInfo_LinkClicked(object sender, C1SuperLabelLinkClickedEventArgs e)
        {
            try
            {
                // The href is passed unchanged, and a failure is reported in a message box instead
                // of propagating.
                Process.Start(e.HRef);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Error {0} loading link {1}", ex.Message, e.HRef), "Error", MessageBoxButtons.OK);
            }
        }

        private XElement CreateMessageRow()
        {
            return new XElement("tr");
        }

        private XElement CreateEmptyRow()
        {
            return new XElement("tr");
        }

        private XElement CreateMessageCell(string updateMessage)
        {
            return new XElement("td",new XAttribute("width",TEXT_WIDTH), updateMessage);
        }

        private XElement AddMessage(string updateMessage)
        {
            XElement row = CreateMessageRow();
            XElement cell = CreateMessageCell(updateMessage);
            row.Add(cell);
            return row;
        }

        /// <summary>
        /// For example, LeadMsg "Get it: " and Text "here" yield one row whose single cell reads
        /// "Get it: " followed by an anchor showing "here".
        /// </summary>
        private XElement AddLink(HyperLinkPair hyperLinkPair)
        {
            XElement row = CreateMessageRow();
            XElement cell = CreateMessageCell("");
            XElement linkElement = new XElement("a",
                new XAttribute("href", hyperLinkPair.HyperLink),
                hyperLinkPair.Text); //this is the link name that the user will see
            cell.Add(hyperLinkPair.LeadMsg);
            cell.Add(linkElement);
            row.Add(cell);
            return row;
        }
    }
}
