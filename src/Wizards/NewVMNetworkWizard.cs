/*
 * Adds a network interface to one VM in two steps: pick a network, then choose an automatic or
 * typed MAC and an optional rate limit. Finish builds a VIF with the lowest free device number,
 * starts VIFCreateAction without waiting for it, and then closes the wizard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Model;

namespace XenAdmin.Wizards
{
    /// <summary>
    /// Adds an interface to a VM: its network, then its MAC (or one generated) and QoS limit.
    /// </summary>
    public class NewVMNetworkWizard : XenWizardBase
    {
        private readonly XenModelObject<VM> vm;

        public NewVMNetworkWizard(XenModelObject<VM> vm)
            : base(vm.Connection, vm)
        {
            this.vm = vm;
            InitializeComponent();
            Text = string.Format(Messages.NEWVMNETWORK_TITLE, vm.GetName());
            foreach (XenModelObject<XenAPI.Network> network in Core.Helpers.NetworkChoices(vm.Connection))
                NetworkListBox.Items.Add(network);
            if (NetworkListBox.Items.Count > 0)
                NetworkListBox.SelectedIndex = 0;
            XenModelObject<Host> master = Core.Helpers.GetMaster(vm.Connection);
            // The limit controls are usable unless a master exists and restricts QoS. If no master
            // is found, they stay enabled.
            LimitCheckBox.Enabled = LimitNumericUpDown.Enabled = master == null || !master.Server.RestrictQoS;
            wizardProgress.Steps.Add(xenTabPageLocation);
            wizardProgress.Steps.Add(xenTabPageSettings);
        }

        protected override bool AllowNextStep()
        {
            // Next also needs a selected network. The list's SelectedIndexChanged handler
            // evaluates this again.
            return base.AllowNextStep() && NetworkListBox.SelectedItem != null;
        }

        /// <summary>
        /// The lowest device number that no interface of the VM has.
        /// </summary>
        private string NextDevice()
        {
            // Devices are compared as strings. For example, existing devices "0", "1" and "3" give
            // "2", and a VM with none gets "0".
            List<string> used = vm.Connection.ResolveAll(vm.Server.VIFs).ConvertAll(delegate(XenModelObject<VIF> v) { return v.Server.device; });
            int device = 0;
            while (used.Contains(device.ToString()))
                device++;
            return device.ToString();
        }

        protected override void buttonFinish_Click(object sender, EventArgs e)
        {
            XenModelObject<XenAPI.Network> network = NetworkListBox.SelectedItem as XenModelObject<XenAPI.Network>;
            // With no network chosen, the wizard stays open and creates nothing.
            if (network == null)
                return;
            VIF vif = new VIF();
            vif.VM = new XenRef<VM>(vm.ServerOpaqueRef);
            vif.network = new XenRef<XenAPI.Network>(network.ServerOpaqueRef);
            vif.device = NextDevice();
            // An empty MAC is passed for the automatic choice; otherwise the typed text is passed
            // trimmed.
            vif.MAC = AutoMacRadioButton.Checked ? "" : MacTextBox.Text.Trim();
            // Both conditions must hold, so a VM whose master restricts QoS never gets a limit.
            if (LimitCheckBox.Enabled && LimitCheckBox.Checked)
            {
                vif.qos_algorithm_type = "ratelimit";
                // The decimal value is cast to long, which drops any fraction, so 1500.7 gives
                // "1500".
                vif.qos_algorithm_params = new Dictionary<string, string> { { "kbps", ((long)LimitNumericUpDown.Value).ToString() } };
            }
            // RunAsync returns at once, and the base then closes the form while the action runs.
            new VIFCreateAction(vm, vif).RunAsync();
            base.buttonFinish_Click(sender, e);
        }

        #region Windows Form Designer generated code

        private XenTabPage xenTabPageLocation;
        private XenTabPage xenTabPageSettings;
        public ListBox NetworkListBox;
        public RadioButton AutoMacRadioButton;
        public RadioButton ManualMacRadioButton;
        public TextBox MacTextBox;
        public CheckBox LimitCheckBox;
        public NumericUpDown LimitNumericUpDown;

        private void InitializeComponent()
        {
            this.xenTabPageLocation = new XenTabPage();
            this.xenTabPageSettings = new XenTabPage();
            this.NetworkListBox = new ListBox();
            this.AutoMacRadioButton = new RadioButton();
            this.ManualMacRadioButton = new RadioButton();
            this.MacTextBox = new TextBox();
            this.LimitCheckBox = new CheckBox();
            this.LimitNumericUpDown = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.LimitNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // xenTabPageLocation
            // 
            this.xenTabPageLocation.Text = Messages.NEWSR_LOCATION;
            this.xenTabPageLocation.AccessibleDescription = Messages.NEWVMNETWORK_LOCATION_HEADING;
            this.xenTabPageLocation.Controls.Add(this.NetworkListBox);
            this.NetworkListBox.Bounds = new Rectangle(12, 12, 460, 300);
            this.NetworkListBox.Name = "NetworkListBox";
            this.NetworkListBox.SelectedIndexChanged += delegate { buttonNext.Enabled = AllowNextStep(); };
            // 
            // xenTabPageSettings
            // 
            this.xenTabPageSettings.Text = Messages.NEWVMNETWORK_SETTINGS;
            this.xenTabPageSettings.AccessibleDescription = Messages.NEWVMNETWORK_SETTINGS_HEADING;
            this.xenTabPageSettings.Controls.Add(this.AutoMacRadioButton);
            this.xenTabPageSettings.Controls.Add(this.ManualMacRadioButton);
            this.xenTabPageSettings.Controls.Add(this.MacTextBox);
            this.xenTabPageSettings.Controls.Add(this.LimitCheckBox);
            this.xenTabPageSettings.Controls.Add(this.LimitNumericUpDown);
            this.AutoMacRadioButton.Bounds = new Rectangle(12, 12, 300, 20);
            this.AutoMacRadioButton.Checked = true;
            this.AutoMacRadioButton.Name = "AutoMacRadioButton";
            this.AutoMacRadioButton.Text = Messages.MAC_AUTOGENERATE;
            this.ManualMacRadioButton.Bounds = new Rectangle(12, 40, 150, 20);
            this.ManualMacRadioButton.Name = "ManualMacRadioButton";
            this.ManualMacRadioButton.Text = Messages.MAC;
            this.MacTextBox.Bounds = new Rectangle(170, 40, 200, 20);
            this.MacTextBox.Name = "MacTextBox";
            this.LimitCheckBox.Bounds = new Rectangle(12, 76, 200, 20);
            this.LimitCheckBox.Name = "LimitCheckBox";
            this.LimitCheckBox.Text = Messages.VIF_LIMIT_KBPS;
            this.LimitNumericUpDown.Bounds = new Rectangle(220, 76, 100, 20);
            this.LimitNumericUpDown.Maximum = 1000000000;
            this.LimitNumericUpDown.Name = "LimitNumericUpDown";
            // 
            // NewVMNetworkWizard
            // 
            this.xenTabControlBody.Controls.Add(this.xenTabPageLocation);
            this.xenTabControlBody.Controls.Add(this.xenTabPageSettings);
            this.Name = "NewVMNetworkWizard";
            ((System.ComponentModel.ISupportInitialize)(this.LimitNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
