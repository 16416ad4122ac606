/*
 * Lets the user move one VM interface to another network and set or clear a kbps rate limit, then
 * saves the choices through an asynchronous save action. The constructor reads the starting values
 * from the interface's Server copy. The OK handler locks the object, writes the edits into its
 * Local copy and hands it to the save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Core;
using XenAdmin.Model;

namespace XenAdmin.Dialogs
{
    /// <summary>
    /// Edits a VM interface's network and QoS limit; the limit is disabled while the licence
    /// restricts QoS.
    /// </summary>
    public class EditVIFDialog : Form
    {
        private readonly XenModelObject<VIF> vif;

        public EditVIFDialog(IWin32Window owner, XenModelObject<VM> vm, XenModelObject<VIF> vif, bool qosRestricted)
        {
            this.vif = vif;
            InitializeComponent();
            Text = string.Format(Messages.PROPERTIES_TITLE, vm.GetName());
            foreach (XenModelObject<XenAPI.Network> network in Helpers.NetworkChoices(vm.Connection))
            {
                NetworkComboBox.Items.Add(network);
                // Networks are matched by server reference, so the current network is preselected.
                // If none matches, nothing is selected and OK does nothing.
                if (network.ServerOpaqueRef == vif.Server.network)
                    NetworkComboBox.SelectedItem = network;
            }
            string kbps;
            // The box is checked only when a kbps entry exists; when it is absent, kbps stays null
            // and the spinner shows 0.
            LimitCheckBox.Checked = vif.Server.qos_algorithm_params.TryGetValue("kbps", out kbps);
            LimitNumericUpDown.Value = kbps == null ? 0 : decimal.Parse(kbps);
            // When QoS is restricted, the existing limit is still shown, and OK writes it back
            // unchanged.
            LimitCheckBox.Enabled = LimitNumericUpDown.Enabled = !qosRestricted;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            XenModelObject<XenAPI.Network> network = NetworkComboBox.SelectedItem as XenModelObject<XenAPI.Network>;
            // With no network selected, the click is ignored and the dialog stays open.
            if (network == null)
                return;
            vif.Locked = true;
            vif.Local.network = new XenRef<XenAPI.Network>(network.ServerOpaqueRef);
            // A fresh dictionary replaces the old parameters, so unchecking the box drops kbps
            // entirely; a checked value of 1500 is stored as "1500".
            Dictionary<string, string> qos = new Dictionary<string, string>();
            if (LimitCheckBox.Checked)
                qos["kbps"] = ((long)LimitNumericUpDown.Value).ToString();
            // An empty algorithm type goes with the empty parameters when no limit is set.
            vif.Local.qos_algorithm_type = LimitCheckBox.Checked ? "ratelimit" : "";
            vif.Local.qos_algorithm_params = qos;
            // The dialog closes without waiting for the save's outcome.
            DelegatedAsyncAction.SaveChanges(vif, Messages.SAVING_PROPERTIES, null);
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        public ComboBox NetworkComboBox;
        public CheckBox LimitCheckBox;
        public NumericUpDown LimitNumericUpDown;
        public Button OkButton;
        public Button CloseButton;

        private void InitializeComponent()
        {
            this.NetworkComboBox = new ComboBox();
            this.LimitCheckBox = new CheckBox();
            this.LimitNumericUpDown = new NumericUpDown();
            this.OkButton = new Button();
            this.CloseButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.LimitNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // NetworkComboBox
            // 
            this.Controls.Add(new Label { Text = Messages.NETWORK, Location = new Point(12, 15), AutoSize = true });
            this.NetworkComboBox.Bounds = new Rectangle(110, 12, 250, 21);
            this.NetworkComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.NetworkComboBox.Name = "NetworkComboBox";
            // 
            // LimitCheckBox, LimitNumericUpDown
            // 
            this.LimitCheckBox.Bounds = new Rectangle(12, 44, 200, 20);
            this.LimitCheckBox.Name = "LimitCheckBox";
            this.LimitCheckBox.Text = Messages.VIF_LIMIT_KBPS;
            this.LimitNumericUpDown.Bounds = new Rectangle(220, 44, 100, 20);
            this.LimitNumericUpDown.Maximum = 1000000000;
            this.LimitNumericUpDown.Name = "LimitNumericUpDown";
            // 
            // OkButton, CloseButton
            // 
            this.OkButton.Location = new Point(204, 80);
            this.OkButton.Name = "OkButton";
            this.OkButton.Text = Messages.OK;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.CloseButton.DialogResult = DialogResult.Cancel;
            this.CloseButton.Location = new Point(285, 80);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Text = Messages.CANCEL;
            // 
            // EditVIFDialog
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new Size(372, 116);
            this.Controls.Add(this.NetworkComboBox);
            this.Controls.Add(this.LimitCheckBox);
            this.Controls.Add(this.LimitNumericUpDown);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "EditVIFDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.LimitNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
