/*
 * Shows a VM's disk drives in a list and lets the user add, plug or unplug, and delete them.
 * Setting XenModelObject moves the page's subscriptions to the VBD and VDI collection events of
 * the new VM's connection and rebuilds the list; each later batch rebuilds it again on the UI
 * thread. Every rebuild ends by recomputing which buttons are enabled from the selected drive and
 * the VM's power state. The plug, unplug and delete buttons hand their server calls to background
 * actions, whose effects come back through the same events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Controls;
using XenAdmin.Core;
using XenAdmin.Dialogs;
using XenAdmin.Model;

namespace XenAdmin.SettingsPanels
{
    /// <summary>
    /// The Storage tab of a VM: a row per disk, with Add, Deactivate/Activate and Delete.
    /// </summary>
    public class VMStoragePage : UserControl
    {
        /// <summary>
        /// Null when the page was given no object, or one that is not a VM; the list then stays
        /// empty.
        /// </summary>
        private XenModelObject<VM> vm;

        public VMStoragePage()
        {
            InitializeComponent();
        }

        public IXenModelObject XenModelObject
        {
            set
            {
                // Unhooks from the previous VM's connection first; otherwise a page reused for
                // another VM would keep rebuilding on the old connection's changes.
                if (vm != null)
                {
                    vm.Connection.XenModelObjectCollection.VBD.BatchCollectionChanged -= CollectionChanged;
                    vm.Connection.XenModelObjectCollection.VDI.BatchCollectionChanged -= CollectionChanged;
                }
                vm = value as XenModelObject<VM>;
                if (vm != null)
                {
                    vm.Connection.XenModelObjectCollection.VBD.BatchCollectionChanged += CollectionChanged;
                    vm.Connection.XenModelObjectCollection.VDI.BatchCollectionChanged += CollectionChanged;
                }
                BuildList();
            }
        }

        private void CollectionChanged(object sender, EventArgs e)
        {
            // The event arrives on whichever thread applied the batch. Program.Invoke moves the
            // rebuild to this control's thread, or runs it directly if the control has no handle
            // yet.
            Program.Invoke(this, BuildList);
        }

        private XenModelObject<VBD> SelectedVBD
        {
            get { return TheHeaderListBox.SelectedItem as XenModelObject<VBD>; }
        }

        /// <summary>
        /// Lists the VM's disks in device order; the selected disk stays selected.
        /// </summary>
        public void BuildList()
        {
            Program.AssertOnEventThread();
            // The selection is captured before the list is cleared and set again afterwards, so a
            // rebuild triggered by an event keeps the user's choice.
            XenModelObject<VBD> selected = SelectedVBD;
            TheHeaderListBox.ClearItems();
            if (vm != null)
            {
                List<XenModelObject<VBD>> vbds = vm.Connection.ResolveAll(vm.Server.VBDs);
                // Only Disk VBDs remain; every other VBD type is dropped.
                vbds.RemoveAll(delegate(XenModelObject<VBD> vbd) { return vbd.Server.type != vbd_type.Disk; });
                vbds.Sort(delegate(XenModelObject<VBD> a, XenModelObject<VBD> b) { return Helpers.NaturalCompare(a.Server.userdevice, b.Server.userdevice); });
                foreach (XenModelObject<VBD> vbd in vbds)
                {
                    XenModelObject<VDI> vdi = vm.Connection.Resolve(vbd.Server.VDI);
                    // A VBD whose VDI is not in the cache is skipped rather than shown with blank
                    // columns.
                    if (vdi == null)
                        continue;
                    XenModelObject<SR> sr = vm.Connection.Resolve(vdi.Server.SR);
                    // The size column divides bytes by 2^30: a virtual_size of 21474836480 gives
                    // 20, formatted through SIZE_GB.
                    TheHeaderListBox.AddItem(vbd, new string[] {
                        vdi.Server.name_label,
                        vdi.Server.name_description,
                        sr == null ? Messages.UNKNOWN : sr.Server.Name,
                        string.Format(Messages.SIZE_GB, vdi.Server.virtual_size / (double)(1L << 30)),
                        vbd.Server.currently_attached ? Messages.YES : Messages.NO });
                }
                if (selected != null)
                    TheHeaderListBox.SelectedItem = selected;
            }
            // Runs even when vm is null, which disables Add and, with nothing selected, the other
            // buttons.
            UpdateButtons();
        }

        /// <summary>
        /// A disk of a running VM can be deactivated or activated; only an inactive one can be
        /// deleted.
        /// </summary>
        private void UpdateButtons()
        {
            XenModelObject<VBD> vbd = SelectedVBD;
            AddButton.Enabled = vm != null;
            // Checking vbd first keeps vm.Server from being read with nothing selected; rows only
            // exist when vm is set.
            DeactivateButton.Enabled = vbd != null && vm.Server.power_state == vm_power_state.Running;
            DeactivateButton.Text = vbd != null && !vbd.Server.currently_attached ? Messages.ACTIVATE : Messages.DEACTIVATE;
            DeleteDriveButton.Enabled = vbd != null && !vbd.Server.currently_attached;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            if (vm != null)
                new NewDiskDialog(vm).Show(Program.MainWindow);
        }

        private void DeactivateButton_Click(object sender, EventArgs e)
        {
            XenModelObject<VBD> vbd = SelectedVBD;
            if (vbd == null)
                return;
            // The reference is copied out so the background delegate holds a plain string, not the
            // model object that later events may change.
            string vbdRef = vbd.ServerOpaqueRef;
            // Chooses unplug or plug from the cached attachment state, matching the button text
            // that UpdateButtons set.
            if (vbd.Server.currently_attached)
                new DelegatedAsyncAction(vm.Connection, Messages.DEACTIVATING_DISK, delegate(Session session) { VBD.unplug(session, vbdRef); }).RunAsync();
            else
                new DelegatedAsyncAction(vm.Connection, Messages.ACTIVATING_DISK, delegate(Session session) { VBD.plug(session, vbdRef); }).RunAsync();
        }

        /// <summary>
        /// Deletes the selected disk: its VBD, then its VDI.
        /// </summary>
        private void DeleteDriveButton_Click(object sender, EventArgs e)
        {
            XenModelObject<VBD> vbd = SelectedVBD;
            // Checked again here because the drive may have been attached since the buttons were
            // last updated.
            if (vbd == null || vbd.Server.currently_attached)
                return;
            string vbdRef = vbd.ServerOpaqueRef;
            string vdiRef = vbd.Server.VDI;
            new DelegatedAsyncAction(vm.Connection, Messages.DELETING_DISK, delegate(Session session)
            {
                // The VBD is destroyed first; if that call throws, VDI.destroy is not reached and
                // the VDI remains.
                VBD.destroy(session, vbdRef);
                VDI.destroy(session, vdiRef);
            }).RunAsync();
        }

        #region Windows Form Designer generated code

        public HeaderListBox TheHeaderListBox;
        public Button AddButton;
        public Button DeactivateButton;
        public Button DeleteDriveButton;
        private FlowLayoutPanel ButtonPanel;

        /// <summary>
        /// Ends by calling UpdateButtons while vm is still null, so the page starts with all three
        /// buttons disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.TheHeaderListBox = new HeaderListBox();
            this.AddButton = new Button();
            this.DeactivateButton = new Button();
            this.DeleteDriveButton = new Button();
            this.ButtonPanel = new FlowLayoutPanel();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TheHeaderListBox
            // 
            this.TheHeaderListBox.Dock = DockStyle.Fill;
            this.TheHeaderListBox.Name = "TheHeaderListBox";
            this.TheHeaderListBox.AddColumn(Messages.NAME, DataGridViewAutoSizeColumnMode.Fill);
            this.TheHeaderListBox.AddColumn(Messages.DESCRIPTION, DataGridViewAutoSizeColumnMode.Fill);
            this.TheHeaderListBox.AddColumn(Messages.STORAGE_SR, DataGridViewAutoSizeColumnMode.Fill);
            this.TheHeaderListBox.AddColumn(Messages.SIZE, DataGridViewAutoSizeColumnMode.Fill);
            this.TheHeaderListBox.AddColumn(Messages.SRPANEL_ACTIVE, DataGridViewAutoSizeColumnMode.Fill);
            this.TheHeaderListBox.SelectedIndexChanged += delegate { UpdateButtons(); };
            // 
            // AddButton
            // 
            this.AddButton.AutoSize = true;
            this.AddButton.Name = "AddButton";
            this.AddButton.Text = Messages.STORAGEPAGE_ADD;
            this.AddButton.Click += new EventHandler(this.AddButton_Click);
            // 
            // DeactivateButton
            // 
            this.DeactivateButton.AutoSize = true;
            this.DeactivateButton.Name = "DeactivateButton";
            this.DeactivateButton.Text = Messages.DEACTIVATE;
            this.DeactivateButton.Click += new EventHandler(this.DeactivateButton_Click);
            // 
            // DeleteDriveButton
            // 
            this.DeleteDriveButton.AutoSize = true;
            this.DeleteDriveButton.Name = "DeleteDriveButton";
            this.DeleteDriveButton.Text = Messages.STORAGEPAGE_DELETE;
            this.DeleteDriveButton.Click += new EventHandler(this.DeleteDriveButton_Click);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.AutoSize = true;
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Controls.Add(this.AddButton);
            this.ButtonPanel.Controls.Add(this.DeactivateButton);
            this.ButtonPanel.Controls.Add(this.DeleteDriveButton);
            // 
            // VMStoragePage
            // 
            this.Controls.Add(this.TheHeaderListBox);
            this.Controls.Add(this.ButtonPanel);
            this.Name = "VMStoragePage";
            this.ButtonPanel.ResumeLayout(false);
            this.ButtonPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            UpdateButtons();
        }

        #endregion
    }
}
