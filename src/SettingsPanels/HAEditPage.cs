/*
 * Shows and edits a pool's HA settings: an enabled flag, an overcommit flag and a tolerated host
 * failure count. Setting the model object stores it and calls Repopulate, which loads the controls
 * from pool.Server, and HasChanged compares the controls with those same server values.
 * SaveSettings writes the overcommit flag and failure count into pool.Local, and returns a session
 * delegate only when the enabled state flips.
 */
using System;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Model;

namespace XenAdmin.SettingsPanels
{
    public partial class HAEditPage : UserControl, IEditPage
    {
        private XenModelObject<Pool> pool;

        public HAEditPage()
        {
            InitializeComponent();
        }

        #region IEditPage Members

        IXenModelObject IEditPage.XenModelObject
        {
            set
            {
                // The as-cast gives null for any other model type, so Repopulate then returns
                // without touching the controls.
                pool = (value as XenModelObject<Pool>);
                Repopulate();
            }
        }

        public void Repopulate()
        {
            if (pool == null)
                return;

            HAEnabledCheckBox.Checked = pool.Server.HAEnabled;
            AllowOvercommittingCheckBox.Checked = pool.Server.HAAllowOvercommitting;
            ToleratedFailures.Value = pool.Server.HAToleratedHostFailures;
        }

        bool IEditPage.HasChanged
        {
            get
            {
                return HAEnabledCheckBox.Checked != pool.Server.HAEnabled ||
                    AllowOvercommittingCheckBox.Checked != pool.Server.HAAllowOvercommitting ||
                    ToleratedFailures.Value != pool.Server.HAToleratedHostFailures;
            }
        }

        void IEditPage.ShowLocalValidationMessages()
        {
        }

        void IEditPage.Cleanup()
        {
        }

        bool IEditPage.ValidToSave
        {
            get {
                return true;
            }
        }

        DelegatedAsyncAction.ActionDelegate IEditPage.SaveSettings()
        {
            pool.Local.HAAllowOvercommitting = AllowOvercommittingCheckBox.Checked;
            pool.Local.HAToleratedHostFailures = (int)ToleratedFailures.Value;

            // Local enabled and box cleared gives disable_ha; local disabled and box ticked gives
            // enable_ha.
            if (pool.Local.HAEnabled && !HAEnabledCheckBox.Checked)
            {
                return delegate(Session session) { Pool.disable_ha(session);  };
            }
            else if (!pool.Local.HAEnabled && HAEnabledCheckBox.Checked)
            {
                return delegate(Session session) { Pool.enable_ha(session); };
            }
            else
            {
                // Null means no HA on/off call, though the two values set above are still kept in
                // pool.Local.
                return null;
            }
        }

        void IEditPage.RevertSettings()
        {
        }

        #endregion

        /// <summary>
        /// Turning off the group box also turns off the tolerated failures box inside it.
        /// </summary>
        private void HAEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            groupBox1.Enabled = HAEnabledCheckBox.Checked;
            AllowOvercommittingCheckBox.Enabled = HAEnabledCheckBox.Checked;
        }
    }
}
