/*
 * Shows a network's name, description and AutoPlug setting. On OK it writes the edits to the model
 * object's Local copy while the network is locked, then hands saving to
 * DelegatedAsyncAction.SaveChanges. That call saves on a background thread, plugs the given host's
 * unattached PIF if one was found, and unlocks the network. The dialog closes at once and does not
 * wait for the save to finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Model;

namespace XenAdmin.Dialogs
{
    /// <summary>
    /// Edits a network's name, description and whether new VMs get it; for the host given, the
    /// network's NIC there is plugged when it is not.
    /// </summary>
    public class EditNetworkSettingsDialog : Form
    {
        private readonly XenModelObject<XenAPI.Network> network;
        private readonly XenRef<Host> host;

        public EditNetworkSettingsDialog(IXenModelObject xenModelObject, XenModelObject<XenAPI.Network> network, XenRef<Host> host)
        {
            this.network = network;
            this.host = host;
            InitializeComponent();
            Text = string.Format(Messages.PROPERTIES_TITLE, network.GetName());
            NameTextBox.Text = network.Server.name_label;
            DescriptionTextBox.Text = network.Server.name_description;
            AutoPlugCheckBox.Checked = network.Server.AutoPlug;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The lock is set before Local is written, as SaveChanges expects, and SaveChanges
            // clears it whether the save succeeds or throws.
            network.Locked = true;
            network.Local.name_label = NameTextBox.Text;
            network.Local.name_description = DescriptionTextBox.Text;
            network.Local.AutoPlug = AutoPlugCheckBox.Checked;
            // The PIF is looked up here, on the UI thread, from the cached records. Only the first
            // PIF on the host that is not attached is used, and if there is none, only the save
            // runs.
            XenModelObject<PIF> unplugged = network.Connection.ResolveAll(network.Server.PIFs)
                .Find(delegate(XenModelObject<PIF> pif) { return pif.Server.host == host && !pif.Server.currently_attached; });
            DelegatedAsyncAction.SaveChanges(network, Messages.SAVING_PROPERTIES, delegate(Session session)
            {
                if (unplugged != null)
                    PIF.plug(session, unplugged.ServerOpaqueRef);
            });
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        public TextBox NameTextBox;
        public TextBox DescriptionTextBox;
        public CheckBox AutoPlugCheckBox;
        public Button OkButton;
        public Button CloseButton;

        private void InitializeComponent()
        {
            this.NameTextBox = new TextBox();
            this.DescriptionTextBox = new TextBox();
            this.AutoPlugCheckBox = new CheckBox();
            this.OkButton = new Button();
            this.CloseButton = new Button();
            this.SuspendLayout();
            // 
            // NameTextBox, DescriptionTextBox, AutoPlugCheckBox
            // 
            this.Controls.Add(new Label { Text = Messages.NAME, Location = new Point(12, 15), AutoSize = true });
            this.NameTextBox.Bounds = new Rectangle(110, 12, 250, 20);
            this.NameTextBox.Name = "NameTextBox";
            this.Controls.Add(new Label { Text = Messages.DESCRIPTION, Location = new Point(12, 45), AutoSize = true });
            this.DescriptionTextBox.Bounds = new Rectangle(110, 42, 250, 20);
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            this.AutoPlugCheckBox.Bounds = new Rectangle(12, 72, 350, 20);
            this.AutoPlugCheckBox.Name = "AutoPlugCheckBox";
            this.AutoPlugCheckBox.Text = Messages.NETWORK_AUTOPLUG;
            // 
            // OkButton, CloseButton
            // 
            this.OkButton.Location = new Point(204, 106);
            this.OkButton.Name = "OkButton";
            this.OkButton.Text = Messages.OK;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.CloseButton.DialogResult = DialogResult.Cancel;
            this.CloseButton.Location = new Point(285, 106);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Text = Messages.CANCEL;
            // 
            // EditNetworkSettingsDialog
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new Size(372, 142);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.DescriptionTextBox);
            this.Controls.Add(this.AutoPlugCheckBox);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "EditNetworkSettingsDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
