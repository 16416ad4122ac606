/*
 * Collects a name, description, size in GiB and SR for a new disk, then builds VDI and VBD records
 * and runs one asynchronous action. The action creates the VDI, creates a VBD pointing at it and
 * plugs it when the VM was running at the moment OK was pressed. The form stays open while the
 * action runs, with OK disabled. On success it closes; on failure it re-enables OK and shows the
 * error. A static field holds the open instance until it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Controls;
using XenAdmin.Model;

namespace XenAdmin.Dialogs
{
    /// <summary>
    /// Creates a disk of the given size on the chosen SR and attaches it to the VM, plugged when
    /// the VM is running.
    /// </summary>
    public class NewDiskDialog : Form
    {
        /// <summary>
        /// The open dialog, or null.
        /// </summary>
        public static NewDiskDialog TheNewDiskDialog = null;

        private readonly XenModelObject<VM> vm;
        /// <summary>
        /// Set true just before the action starts and false on the form's thread when it completes.
        /// Volatile, so reads from other threads see the latest value.
        /// </summary>
        public volatile bool InProgress = false;

        public NewDiskDialog(XenModelObject<VM> vm)
        {
            this.vm = vm;
            InitializeComponent();
            Text = string.Format(Messages.NEWDISK_TITLE, vm.GetName());
            SrListBox.Connection = vm.Connection;
            // Cleared by the FormClosed handler, so the static field is null once this dialog has
            // closed.
            TheNewDiskDialog = this;
            FormClosed += delegate { TheNewDiskDialog = null; };
        }

        /// <summary>
        /// The next free device number of the VM.
        /// </summary>
        private string NextUserdevice()
        {
            // Takes one past the highest numeric userdevice among the VM's VBDs and skips
            // non-numeric ones: devices "0", "1" and "3" give "4", and a VM with no VBDs gives
            // "0".
            int next = 0;
            foreach (XenModelObject<VBD> vbd in vm.Connection.ResolveAll(vm.Server.VBDs))
            {
                int device;
                if (int.TryParse(vbd.Server.userdevice, out device) && device >= next)
                    next = device + 1;
            }
            return next.ToString();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            XenModelObject<SR> sr = SrListBox.SR;
            // A blank or whitespace-only name, or no chosen SR, keeps the dialog open with a
            // warning.
            if (NameTextBox.Text.Trim() == "" || sr == null)
            {
                MessageBox.Show(this, Messages.NEWDISK_NAME_AND_SR, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VDI vdi = new VDI();
            vdi.name_label = NameTextBox.Text;
            vdi.name_description = DescriptionTextBox.Text;
            vdi.SR = new XenRef<SR>(sr.ServerOpaqueRef);
            // Size is in GiB: 8 becomes 8 × 2^30 = 8589934592 bytes, and the 0.1 minimum gives
            // 107374182 after the cast truncates.
            vdi.virtual_size = (long)(DiskSizeNumericUpDown.Value * (1L << 30));
            VBD vbd = new VBD();
            vbd.VM = new XenRef<VM>(vm.ServerOpaqueRef);
            vbd.userdevice = NextUserdevice();
            vbd.type = vbd_type.Disk;
            // Power state is read now, so plugging follows the state seen at the click, not a
            // later one.
            bool plug = vm.Server.power_state == vm_power_state.Running;

            DelegatedAsyncAction action = new DelegatedAsyncAction(vm.Connection, Messages.CREATING_DISK, delegate(Session session)
            {
                // The VBD needs the new VDI's reference, so the VDI is created first and its
                // result is stored on the VBD.
                vbd.VDI = VDI.create(session, vdi);
                XenRef<VBD> vbdRef = VBD.create(session, vbd);
                if (plug)
                    VBD.plug(session, vbdRef);
            });
            action.Completed += delegate
            {
                // The handler touches controls, so it is run through Program.Invoke on this form.
                Program.Invoke(this, delegate
                {
                    InProgress = false;
                    if (action.Succeeded)
                    {
                        Close();
                        return;
                    }
                    OkButton.Enabled = true;
                    MessageBox.Show(this, action.Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                });
            };
            // OK is disabled before the action starts, so a second click cannot launch another
            // create.
            InProgress = true;
            OkButton.Enabled = false;
            action.RunAsync();
        }

        #region Windows Form Designer generated code

        public TextBox NameTextBox;
        public TextBox DescriptionTextBox;
        public NumericUpDown DiskSizeNumericUpDown;
        public SrListBox SrListBox;
        public Button OkButton;
        public Button CloseButton;
        private TableLayoutPanel MainLayout;
        private FlowLayoutPanel ButtonPanel;

        private void InitializeComponent()
        {
            this.NameTextBox = new TextBox();
            this.DescriptionTextBox = new TextBox();
            this.DiskSizeNumericUpDown = new NumericUpDown();
            this.SrListBox = new SrListBox();
            this.OkButton = new Button();
            this.CloseButton = new Button();
            this.MainLayout = new TableLayoutPanel();
            this.ButtonPanel = new FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.DiskSizeNumericUpDown)).BeginInit();
            this.MainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // Layout
            // 
            this.MainLayout.ColumnCount = 2;
            this.MainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.MainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.MainLayout.Dock = DockStyle.Fill;
            this.MainLayout.Padding = new Padding(8);
            this.MainLayout.Controls.Add(new Label { Text = Messages.NAME, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            this.MainLayout.Controls.Add(this.NameTextBox, 1, 0);
            this.MainLayout.Controls.Add(new Label { Text = Messages.DESCRIPTION, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            this.MainLayout.Controls.Add(this.DescriptionTextBox, 1, 1);
            this.MainLayout.Controls.Add(new Label { Text = Messages.NEWDISK_SIZE_GB, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            this.MainLayout.Controls.Add(this.DiskSizeNumericUpDown, 1, 2);
            this.MainLayout.Controls.Add(new Label { Text = Messages.STORAGE_SR, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top }, 0, 3);
            this.MainLayout.Controls.Add(this.SrListBox, 1, 3);
            this.MainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.MainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.MainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.MainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // NameTextBox, DescriptionTextBox
            // 
            this.NameTextBox.Dock = DockStyle.Fill;
            this.NameTextBox.Name = "NameTextBox";
            this.DescriptionTextBox.Dock = DockStyle.Fill;
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            // 
            // DiskSizeNumericUpDown
            // 
            this.DiskSizeNumericUpDown.DecimalPlaces = 1;
            this.DiskSizeNumericUpDown.Minimum = new decimal(1, 0, 0, false, 1);
            this.DiskSizeNumericUpDown.Maximum = 2048;
            this.DiskSizeNumericUpDown.Value = 8;
            this.DiskSizeNumericUpDown.Name = "DiskSizeNumericUpDown";
            // 
            // SrListBox
            // 
            this.SrListBox.Dock = DockStyle.Fill;
            this.SrListBox.Name = "SrListBox";
            // 
            // OkButton, CloseButton
            // 
            this.OkButton.Name = "OkButton";
            this.OkButton.Text = Messages.OK;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Text = Messages.CANCEL;
            this.CloseButton.Click += delegate { Close(); };
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.AutoSize = true;
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.ButtonPanel.Controls.Add(this.CloseButton);
            this.ButtonPanel.Controls.Add(this.OkButton);
            // 
            // NewDiskDialog
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new Size(420, 320);
            this.Controls.Add(this.MainLayout);
            this.Controls.Add(this.ButtonPanel);
            this.Name = "NewDiskDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.DiskSizeNumericUpDown)).EndInit();
            this.MainLayout.ResumeLayout(false);
            this.MainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
