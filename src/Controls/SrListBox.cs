/*
 * Fills a ListBox from a connection's SRs. It drops ISO libraries and detached SRs, then sorts the
 * rest by natural name order, so "sr2" comes before "sr10". The first entry is selected when any
 * remain. SR reads the selection back as the model object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Core;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Controls
{
    /// <summary>
    /// The attached SRs of a connection that hold disks, one of which may be selected.
    /// </summary>
    public class SrListBox : UserControl
    {
        public ListBox srListBox;

        public SrListBox()
        {
            srListBox = new ListBox();
            srListBox.Dock = DockStyle.Fill;
            srListBox.IntegralHeight = false;
            Controls.Add(srListBox);
        }

        public XenConnection Connection
        {
            set
            {
                // Setting Connection again rebuilds the list from scratch and loses the current
                // selection.
                srListBox.Items.Clear();
                List<XenModelObject<SR>> srs = new List<XenModelObject<SR>>(value.XenModelObjectCollection.SRs);
                srs.RemoveAll(delegate(XenModelObject<SR> sr) { return sr.Server.content_type == "iso" || sr.Server.IsDetached; });
                srs.Sort(delegate(XenModelObject<SR> a, XenModelObject<SR> b) { return Helpers.NaturalCompare(a.GetName(), b.GetName()); });
                foreach (XenModelObject<SR> sr in srs)
                    srListBox.Items.Add(sr);
                // With no SRs left, nothing is selected and SR returns null.
                if (srListBox.Items.Count > 0)
                    srListBox.SelectedIndex = 0;
            }
        }

        public XenModelObject<SR> SR
        {
            get { return srListBox.SelectedItem as XenModelObject<SR>; }
        }

        /// <summary>
        /// Selects the SR when the list holds it, else nothing.
        /// </summary>
        public void selectSRorNone(XenModelObject<SR> sr)
        {
            // IndexOf gives -1 for an SR not in the list. Setting a ListBox's SelectedIndex to -1
            // clears the selection.
            srListBox.SelectedIndex = srListBox.Items.IndexOf(sr);
        }
    }
}
