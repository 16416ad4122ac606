/*
 * Creates a network on a connection, either internal or tied to one NIC of a given host with a
 * VLAN number. The radio buttons on the Type page rebuild the step list, adding the Location page
 * only for an external network. Next and Finish both need a non-blank name. Finish checks the
 * cached PIFs for a clash on that host, NIC and VLAN, then runs a NetworkCreateAction and closes
 * only if RunAction returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Wizards
{
    /// <summary>
    /// Creates an internal network, or an external one: a VLAN of a NIC on every host of the pool.
    /// </summary>
    public class NewNetworkWizard : XenWizardBase
    {
        /// <summary>
        /// The host whose NICs are offered and whose PIFs are checked for VLAN clashes.
        /// </summary>
        private readonly XenModelObject<Host> host;

        public NewNetworkWizard(XenConnection connection, IXenModelObject xenModelObject, XenModelObject<Host> host)
            : base(connection, xenModelObject)
        {
            this.host = host;
            InitializeComponent();
            Text = string.Format(Messages.NEWNETWORK_TITLE, Core.Helpers.GetName(connection));
            // Only physical PIFs whose VLAN is -1 are offered, so no VLAN PIF appears as a NIC
            // choice.
            foreach (XenModelObject<PIF> pif in connection.ResolveAll(host.Server.PIFs))
                if (pif.Server.IsPhysical && pif.Server.VLAN == -1)
                    NicComboBox.Items.Add(new NicItem(pif));
            if (NicComboBox.Items.Count > 0)
                NicComboBox.SelectedIndex = 0;
            // Needed here because the designer checks External before hooking CheckedChanged, so
            // no event has built the steps yet.
            SetSteps();
        }

        /// <summary>
        /// Wraps a PIF so that the combo box and the clash message both show its NICName.
        /// </summary>
        private class NicItem
        {
            public readonly XenModelObject<PIF> Pif;

            public NicItem(XenModelObject<PIF> pif)
            {
                Pif = pif;
            }

            public override string ToString()
            {
                return Pif.Server.NICName;
            }
        }

        /// <summary>
        /// An external network has the Location step; an internal one does not.
        /// </summary>
        private void SetSteps()
        {
            // Clears and re-adds the steps rather than toggling one. CheckedChanged fires when
            // External is checked and when it is unchecked, so switching to Internal drops
            // Location.
            wizardProgress.Steps.Clear();
            wizardProgress.Steps.Add(xenTabPageType);
            wizardProgress.Steps.Add(xenTabPageName);
            if (ExternalRadioButton.Checked)
                wizardProgress.Steps.Add(xenTabPageLocation);
            wizardProgress.Invalidate();
        }

        protected override bool AllowNextStep()
        {
            // A name made only of spaces blocks Next.
            return base.AllowNextStep() && NameTextBox.Text.Trim() != "";
        }

        protected override void WizardProgress_EnteringStep(object sender, WizardProgressEventArgs e)
        {
            base.WizardProgress_EnteringStep(sender, e);
            // Set after the base call so this rule decides Finish's state; the last step is Name
            // for an internal network and Location for an external one.
            buttonFinish.Enabled = wizardProgress.IsLastStep && NameTextBox.Text.Trim() != "";
        }

        /// <summary>
        /// Refuses a VLAN that the NIC already carries, then creates the network.
        /// </summary>
        protected override void buttonFinish_Click(object sender, EventArgs e)
        {
            string device = null;
            // Read even for an internal network, where device stays null.
            long vlan = (long)VlanNumericUpDown.Value;
            if (ExternalRadioButton.Checked)
            {
                NicItem nic = NicComboBox.SelectedItem as NicItem;
                // With no NIC selected, for example when the host offered none, Finish does
                // nothing.
                if (nic == null)
                    return;
                device = nic.Pif.Server.device;
                foreach (XenModelObject<PIF> pif in xenConnection.XenModelObjectCollection.PIFs)
                {
                    // Example: if eth0 on this host already has a PIF with VLAN 5, asking for VLAN
                    // 5 on eth0 stops here with an error.
                    if (pif.Server.host == host.ServerOpaqueRef && pif.Server.device == device && pif.Server.VLAN == vlan)
                    {
                        MessageBox.Show(this, string.Format(Messages.NEWNETWORK_VLAN_IN_USE, vlan, nic), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            XenAPI.Network network = new XenAPI.Network();
            network.name_label = NameTextBox.Text;
            network.name_description = DescriptionTextBox.Text;
            network.AutoPlug = AutoPlugCheckBox.Checked;
            NetworkCreateAction action = new NetworkCreateAction(xenConnection, network, device, vlan);
            if (RunAction(action))
                base.buttonFinish_Click(sender, e);
        }

        #region Windows Form Designer generated code

        private XenTabPage xenTabPageType;
        private XenTabPage xenTabPageName;
        private XenTabPage xenTabPageLocation;
        public RadioButton ExternalRadioButton;
        public RadioButton InternalRadioButton;
        public TextBox NameTextBox;
        public TextBox DescriptionTextBox;
        public CheckBox AutoPlugCheckBox;
        public ComboBox NicComboBox;
        /// <summary>
        /// The designer limits this control to 0 through 4094.
        /// </summary>
        public NumericUpDown VlanNumericUpDown;

        private void InitializeComponent()
        {
            this.xenTabPageType = new XenTabPage();
            this.xenTabPageName = new XenTabPage();
            this.xenTabPageLocation = new XenTabPage();
            this.ExternalRadioButton = new RadioButton();
            this.InternalRadioButton = new RadioButton();
            this.NameTextBox = new TextBox();
            this.DescriptionTextBox = new TextBox();
            this.AutoPlugCheckBox = new CheckBox();
            this.NicComboBox = new ComboBox();
            this.VlanNumericUpDown = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.VlanNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // xenTabPageType
            // 
            this.xenTabPageType.Text = Messages.NEWNETWORK_TYPE;
            this.xenTabPageType.AccessibleDescription = Messages.NEWNETWORK_TYPE_HEADING;
            this.xenTabPageType.Controls.Add(this.ExternalRadioButton);
            this.xenTabPageType.Controls.Add(this.InternalRadioButton);
            this.ExternalRadioButton.Bounds = new Rectangle(12, 12, 400, 20);
            this.ExternalRadioButton.Checked = true;
            this.ExternalRadioButton.Name = "ExternalRadioButton";
            this.ExternalRadioButton.Text = Messages.NEWNETWORK_EXTERNAL;
            this.ExternalRadioButton.CheckedChanged += delegate { SetSteps(); };
            this.InternalRadioButton.Bounds = new Rectangle(12, 40, 400, 20);
            this.InternalRadioButton.Name = "InternalRadioButton";
            this.InternalRadioButton.Text = Messages.NEWNETWORK_INTERNAL;
            // 
            // xenTabPageName
            // 
            this.xenTabPageName.Text = Messages.NAME;
            this.xenTabPageName.AccessibleDescription = Messages.NEWNETWORK_NAME_HEADING;
            this.xenTabPageName.Controls.Add(new Label { Text = Messages.NAME, Location = new Point(12, 15), AutoSize = true });
            this.xenTabPageName.Controls.Add(this.NameTextBox);
            this.xenTabPageName.Controls.Add(new Label { Text = Messages.DESCRIPTION, Location = new Point(12, 45), AutoSize = true });
            this.xenTabPageName.Controls.Add(this.DescriptionTextBox);
            this.xenTabPageName.Controls.Add(this.AutoPlugCheckBox);
            this.NameTextBox.Bounds = new Rectangle(110, 12, 360, 20);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Text = Messages.NEWNETWORK_DEFAULT_NAME;
            this.NameTextBox.TextChanged += delegate { buttonNext.Enabled = AllowNextStep(); };
            this.DescriptionTextBox.Bounds = new Rectangle(110, 42, 360, 20);
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            this.AutoPlugCheckBox.Bounds = new Rectangle(12, 72, 400, 20);
            this.AutoPlugCheckBox.Checked = true;
            this.AutoPlugCheckBox.Name = "AutoPlugCheckBox";
            this.AutoPlugCheckBox.Text = Messages.NETWORK_AUTOPLUG;
            // 
            // xenTabPageLocation
            // 
            this.xenTabPageLocation.Text = Messages.NEWSR_LOCATION;
            this.xenTabPageLocation.AccessibleDescription = Messages.NEWNETWORK_LOCATION_HEADING;
            this.xenTabPageLocation.Controls.Add(new Label { Text = Messages.NIC, Location = new Point(12, 15), AutoSize = true });
            this.xenTabPageLocation.Controls.Add(this.NicComboBox);
            this.xenTabPageLocation.Controls.Add(new Label { Text = Messages.NETWORKPANEL_VLAN, Location = new Point(12, 45), AutoSize = true });
            this.xenTabPageLocation.Controls.Add(this.VlanNumericUpDown);
            this.NicComboBox.Bounds = new Rectangle(110, 12, 200, 21);
            this.NicComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.NicComboBox.Name = "NicComboBox";
            this.VlanNumericUpDown.Bounds = new Rectangle(110, 42, 80, 20);
            this.VlanNumericUpDown.Maximum = 4094;
            this.VlanNumericUpDown.Name = "VlanNumericUpDown";
            // 
            // NewNetworkWizard
            // 
            this.xenTabControlBody.Controls.Add(this.xenTabPageType);
            this.xenTabControlBody.Controls.Add(this.xenTabPageName);
            this.xenTabControlBody.Controls.Add(this.xenTabPageLocation);
            this.Name = "NewNetworkWizard";
            ((System.ComponentModel.ISupportInitialize)(this.VlanNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
