/*
 * Shows and edits the networks of the selected object in a settings panel. For a host or pool it
 * lists networks with their matching PIF's NIC, VLAN, auto-plug, link status and MAC; for a VM it
 * lists the VM's VIFs with MAC, kbps limit, network, IP and attached state. Assigning
 * XenModelObject picks the column set, detaches the handlers hooked for the previous object and
 * hooks the connection's collection events, which route through Program.Invoke to BuildList on the
 * UI thread. BuildList refills TheHeaderListBox, hooks PropertyChanged on each shown object so
 * later edits rebuild again, restores the prior selection and refreshes button states. The
 * buttons, double-click and right-click menu all funnel into the same click handlers, which open
 * wizards or dialogs or start asynchronous actions whose completion rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using XenAdmin.Actions;
using XenAdmin.Core;
using XenAdmin.Controls;
using XenAdmin.Wizards;
using XenAdmin.Model;
using XenAPI;
using XenAdmin.Network;
using XenAdmin.Dialogs;
using XenAdmin.Properties;


namespace XenAdmin.SettingsPanels
{
    public class NetworkPanel : UserControl
    {
        #region Private fields

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button AddNetworkButton;
        private System.Windows.Forms.Button RemoveNetworkButton;
        private HeaderPanel TheHeaderPanel;
        public XenAdmin.Controls.HeaderListBox TheHeaderListBox;
        private System.Windows.Forms.Button EditNetworkButton;
        private XenAdmin.Controls.ToolTipContainer RemoveButtonContainer;
        private XenAdmin.Controls.ToolTipContainer EditButtonContainer;

        /// <summary>
        /// The host, pool or VM being shown. Its type decides the columns, which collection events
        /// are hooked and which branch BuildList, the button handlers and FindPIF take.
        /// </summary>
        private IXenModelObject _xenModelObject;

        /// <summary>
        /// Read from the master's RestrictQoS each time a VM is assigned, and passed to
        /// EditVIFDialog when a VIF is edited.
        /// </summary>
        private bool QoSRestricted = false;
        public bool InBuildList = false;  // Prevent updates when building the list
        #endregion

        /// <summary>
        /// Setting XenModelObject to null runs its setter, which unhooks the collection and
        /// PropertyChanged handlers tied to the old object. Otherwise those events would keep this
        /// panel reachable and keep calling BuildList after disposal. The Settings handler added in
        /// the constructor is removed here for the same reason.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Clean up any child controls' references to underlying objects
            // before object destruction.
            XenModelObject = null;
            Settings.Default.PropertyChanged -= Default_PropertyChanged;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkPanel));
            this.AddNetworkButton = new System.Windows.Forms.Button();
            this.RemoveNetworkButton = new System.Windows.Forms.Button();
            this.EditNetworkButton = new System.Windows.Forms.Button();
            this.TheHeaderListBox = new HeaderListBox();
            this.TheHeaderPanel = new HeaderPanel();
            this.RemoveButtonContainer = new XenAdmin.Controls.ToolTipContainer();
            this.EditButtonContainer = new XenAdmin.Controls.ToolTipContainer();
            this.RemoveButtonContainer.SuspendLayout();
            this.EditButtonContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddNetworkButton
            // 
            resources.ApplyResources(this.AddNetworkButton, "AddNetworkButton");
            this.AddNetworkButton.Name = "AddNetworkButton";
            this.AddNetworkButton.UseVisualStyleBackColor = true;
            this.AddNetworkButton.Click += new System.EventHandler(this.AddNetworkButton_Click);
            // 
            // RemoveNetworkButton
            // 
            resources.ApplyResources(this.RemoveNetworkButton, "RemoveNetworkButton");
            this.RemoveNetworkButton.Name = "RemoveNetworkButton";
            this.RemoveNetworkButton.UseVisualStyleBackColor = true;
            this.RemoveNetworkButton.Click += new System.EventHandler(this.RemoveNetworkButton_Click);
            // 
            // EditNetworkButton
            // 
            resources.ApplyResources(this.EditNetworkButton, "EditNetworkButton");
            this.EditNetworkButton.Name = "EditNetworkButton";
            this.EditNetworkButton.UseVisualStyleBackColor = true;
            this.EditNetworkButton.Click += new System.EventHandler(this.EditNetworkButton_Click);
            // 
            // TheHeaderListBox
            // 
            resources.ApplyResources(this.TheHeaderListBox, "TheHeaderListBox");
            this.TheHeaderListBox.DragRowEnabled = false;
            this.TheHeaderListBox.Name = "TheHeaderListBox";
            this.TheHeaderListBox.Selectable = true;
            this.TheHeaderListBox.SelectedIndex = -1;
            this.TheHeaderListBox.SelectedItem = null;
            this.TheHeaderListBox.VirtualMode = false;
            this.TheHeaderListBox.CellMouseDoubleClick += new EventHandler(TheHeaderListBox_CellMouseDoubleClick);
            this.TheHeaderListBox.SelectedIndexChanged += new System.EventHandler(TheHeaderListBox_SelectedIndexChanged);
            this.TheHeaderListBox.DataGridView_MouseUp += new EventHandler(TheHeaderListBox_DataGridView_MouseUp);
            // 
            // TheHeaderPanel
            // 
            resources.ApplyResources(this.TheHeaderPanel, "TheHeaderPanel");
            this.TheHeaderPanel.Name = "TheHeaderPanel";
            this.TheHeaderPanel.XenModelObject = null;
            // 
            // RemoveButtonContainer
            // 
            resources.ApplyResources(this.RemoveButtonContainer, "RemoveButtonContainer");
            this.RemoveButtonContainer.Controls.Add(this.RemoveNetworkButton);
            this.RemoveButtonContainer.Name = "RemoveButtonContainer";
            // 
            // EditButtonContainer
            // 
            resources.ApplyResources(this.EditButtonContainer, "EditButtonContainer");
            this.EditButtonContainer.Controls.Add(this.EditNetworkButton);
            this.EditButtonContainer.Name = "EditButtonContainer";
            // 
            // NetworkPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.EditButtonContainer);
            this.Controls.Add(this.RemoveButtonContainer);
            this.Controls.Add(this.TheHeaderListBox);
            this.Controls.Add(this.TheHeaderPanel);
            this.Controls.Add(this.AddNetworkButton);
            resources.ApplyResources(this, "$this");
            this.Name = "NetworkPanel";
            this.RemoveButtonContainer.ResumeLayout(false);
            this.EditButtonContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        // Reference to object this panel is displaying information
        public XenAdmin.Model.IXenModelObject XenModelObject
        {
            // Every access is asserted to be on the UI thread, because the list, the buttons and
            // the event hookups are only touched there.
            get
            {
                Program.AssertOnEventThread();
                return _xenModelObject;
            }
            set
            {
                // The order matters. Unhooking must read the old _xenModelObject, so it runs
                // before the field is overwritten below.
                Program.AssertOnEventThread();

                // Remove Changed event handler
                RemovePropertyChangedEventHandlers();

                // This mirrors the subscriptions made further down, based on the old object's
                // type. The VM's VM_guest_metrics subscription is removed inside
                // RemovePropertyChangedEventHandlers instead.
                if (_xenModelObject is XenModelObject<Host> || _xenModelObject is XenModelObject<Pool>)
                {
                    _xenModelObject.Connection.XenModelObjectCollection.Network.BatchCollectionChanged -= CollectionChanged;
                    _xenModelObject.Connection.XenModelObjectCollection.PIF.BatchCollectionChanged -= CollectionChanged;
                }
                else if(_xenModelObject is XenModelObject<VM>)
                {
                    _xenModelObject.Connection.XenModelObjectCollection.VIF.BatchCollectionChanged -= CollectionChanged;
                }

                TheHeaderPanel.XenModelObject = value;
                _xenModelObject = value;

                // Add Changed event handler
                if (_xenModelObject != null)
                    _xenModelObject.LocalXenObject.PropertyChanged += Local_PropertyChanged;

				// This column order must match the seven strings AddNetworkRow passes for each
				// row: name, description, NIC, VLAN, auto-plug, link status and MAC.
				if (_xenModelObject is XenModelObject<Host> || _xenModelObject is XenModelObject<Pool>)
				{ 
                    TheHeaderListBox.ClearColumns();
					TheHeaderListBox.AddColumn(Messages.NAME, DataGridViewAutoSizeColumnMode.Fill);
					TheHeaderListBox.AddColumn(Messages.DESCRIPTION, DataGridViewAutoSizeColumnMode.Fill);
					TheHeaderListBox.AddColumn(Messages.NIC, DataGridViewAutoSizeColumnMode.Fill);
                    TheHeaderListBox.AddColumn(Messages.NETWORKPANEL_VLAN, DataGridViewAutoSizeColumnMode.Fill);
                    TheHeaderListBox.AddColumn(Messages.NETWORKPANEL_AUTO, DataGridViewAutoSizeColumnMode.Fill);
                    TheHeaderListBox.AddColumn(Messages.LINK_STATUS, DataGridViewAutoSizeColumnMode.Fill);
                    TheHeaderListBox.AddColumn(Messages.MAC, DataGridViewAutoSizeColumnMode.Fill);

                    _xenModelObject.Connection.XenModelObjectCollection.Network.BatchCollectionChanged += CollectionChanged;
					_xenModelObject.Connection.XenModelObjectCollection.PIF.BatchCollectionChanged += CollectionChanged;
				}
				else if (_xenModelObject is XenModelObject<VM>)
				{
					// This column order must match the five strings AddVIFRow passes: MAC, kbps
					// limit, network, IP and attached.
					TheHeaderListBox.ClearColumns();
					TheHeaderListBox.AddColumn(Messages.MAC, DataGridViewAutoSizeColumnMode.Fill);
					DataGridViewColumn col = TheHeaderListBox.AddColumn(Messages.NETWORKPANEL_LIMIT, DataGridViewAutoSizeColumnMode.Fill);
					col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					TheHeaderListBox.AddColumn(Messages.NETWORK, DataGridViewAutoSizeColumnMode.Fill);
					TheHeaderListBox.AddColumn(Messages.NETWORKPANEL_IP, DataGridViewAutoSizeColumnMode.Fill);
					TheHeaderListBox.AddColumn(Messages.SRPANEL_ACTIVE, DataGridViewAutoSizeColumnMode.Fill);

                    _xenModelObject.Connection.XenModelObjectCollection.VM_guest_metrics.BatchCollectionChanged += VM_guest_metrics_BatchCollectionChanged;
                    _xenModelObject.Connection.XenModelObjectCollection.VIF.BatchCollectionChanged += CollectionChanged;

					// If no master is found, QoSRestricted becomes false, so the edit dialog is
					// not told that QoS is restricted.
					XenModelObject<Host> master = Helpers.GetMaster(_xenModelObject.Connection);
					QoSRestricted = master != null && master.Local.RestrictQoS;
				}
            }
        }

        /// <summary>
        /// This undoes the per-object PropertyChanged hooks that BuildList and AddNetworkRow added
        /// for the current object. It covers the VM's VIFs, their metrics and the guest metrics, or
        /// each network on the connection and its PIF. Removing a handler that was never added has
        /// no effect on a .NET event, so unhooking the full set is harmless.
        /// </summary>
        private void RemovePropertyChangedEventHandlers()
        {
            if (XenModelObject == null)
                return;

            XenModelObject.LocalXenObject.PropertyChanged -= Local_PropertyChanged;

            if (XenModelObject is XenModelObject<VM>)
            {
                XenModelObject<VM> vm = (XenModelObject<VM>)XenModelObject;
                foreach (XenModelObject<VIF> vif in vm.Connection.ResolveAll<VIF>(vm.Local.VIFs))
                {
                    vif.Server.PropertyChanged -= Local_PropertyChanged;
                    XenModelObject<VIF_metrics> m = vif.Connection.Resolve<VIF_metrics>(vif.Server.metrics);
                    if (m != null)
                        m.Server.PropertyChanged -= Local_PropertyChanged;
                }
                XenModelObject<VM_guest_metrics> vmgm = vm.Connection.Resolve<VM_guest_metrics>(vm.Server.guest_metrics);
                if (vmgm != null)
                    vmgm.Server.PropertyChanged -= Local_PropertyChanged;
                vm.Connection.XenModelObjectCollection.VM_guest_metrics.BatchCollectionChanged -= VM_guest_metrics_BatchCollectionChanged;
            }
            else if (XenModelObject is XenModelObject<Host> || XenModelObject is XenModelObject<Pool>)
            {
                foreach (XenModelObject<XenAPI.Network> network in XenModelObject.Connection.XenModelObjectCollection.Networks)
                {
                    if (network == null)
                        continue;

                    network.Local.PropertyChanged -= Local_PropertyChanged;

                    XenModelObject<PIF> pif = FindPIF(network);

                    if (pif != null)
                        pif.Local.PropertyChanged -= Local_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Guest metrics supply the VIF IP column, so a change to that collection rebuilds the
        /// list. Program.Invoke moves the call onto this control's thread.
        /// </summary>
        private void VM_guest_metrics_BatchCollectionChanged(object sender, EventArgs e)
        {
            Program.Invoke(this, new MethodInvoker(delegate() { BuildList(); }));
        }

        /// <summary>
        /// For a host, this returns that host's reference. For anything else it returns the master
        /// of Helpers.GetPoolOfOne's pool, or null when that gives no pool. BuildList draws nothing
        /// while this is null, and the host/pool edit dialog receives it to plug PIFs.
        /// </summary>
        private XenRef<Host> SelectedHost
        {
            get
            {
                Program.AssertOnEventThread();

                XenModelObject<Host> host = _xenModelObject as XenModelObject<Host>;
                if (host == null)
                {
                    XenModelObject<Pool> pool = Helpers.GetPoolOfOne(_xenModelObject.Connection);
                    if (pool != null)
                    {
                        return pool.Server.master;
                    }
                    return null;
                }
                return new XenRef<Host>(host.ServerOpaqueRef);
            }
        }

        /// <summary>
        /// This menu is built once with only an Add item. PopulateContextMenu refills it before
        /// every right-click display.
        /// </summary>
        private System.Windows.Forms.ContextMenu _TheContextMenu = new System.Windows.Forms.ContextMenu();

        public NetworkPanel()
        {
            InitializeComponent();
            //Call the CreateHandle
            //We had to do this due to the invoke calls made in the main thread
            IntPtr h = this.Handle;

            _TheContextMenu.MenuItems.Add(AddNetworkButton.Text, AddMenuItemHandler);
            // This is removed again in Dispose.
            Settings.Default.PropertyChanged += Default_PropertyChanged;
        }

        void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ShowHiddenVMs decides whether slave and hidden networks get greyed rows in
            // AddNetworkRow, so toggling it needs a rebuild.
            if (e.PropertyName == "ShowHiddenVMs")
                BuildList();
        }

        // Rebuild the list of networks or VIFs
        public void BuildList()
        {
            // InBuildList stops re-entry. Selecting rows and firing handlers during the rebuild
            // could otherwise call BuildList again while the list is half filled.
            Program.AssertOnEventThread();

            if (InBuildList)
                return;
            InBuildList = true;
            try
            {
                // A locked object is skipped, leaving the previous rows on screen until a later
                // event triggers another rebuild.
                if (_xenModelObject == null || _xenModelObject.Locked)
                {
                    return;
                }

                XenRef<Host> host = SelectedHost;

                if (host == null)
                    return;

                if (XenModelObject is XenModelObject<VM>)
                {
                    XenModelObject<VIF> oldSelection = TheHeaderListBox.SelectedItem as XenModelObject<VIF>;

                    XenModelObject<VM> VM = XenModelObject as XenModelObject<VM>;
                    TheHeaderListBox.SuspendLayout();
                    TheHeaderListBox.ClearItems();
                    List<XenModelObject<VIF>> vifs = VM.Connection.ResolveAll<VIF>(VM.Server.VIFs); // Copy so as not to lock whilst sorting
                    vifs.Sort();
                    // Hooking guest metrics lets an IP change rebuild the list. The -= before +=
                    // keeps a single subscription across repeated rebuilds.
                    XenModelObject<VM_guest_metrics> metrics = VM.Connection.Resolve(VM.Server.guest_metrics);
                    if (metrics != null)
                    {
                        metrics.Server.PropertyChanged -= Local_PropertyChanged;
                        metrics.Server.PropertyChanged += Local_PropertyChanged;
                    }

                    // Each VIF and its metrics are hooked here and unhooked in
                    // RemovePropertyChangedEventHandlers. The -=/+= pair stops handlers from
                    // piling up over rebuilds.
                    foreach (XenModelObject<VIF> vif in vifs)
                    {
                        vif.Server.PropertyChanged -= Local_PropertyChanged;
                        vif.Server.PropertyChanged += Local_PropertyChanged;
                        XenModelObject<VIF_metrics> metric = vif.Connection.Resolve<VIF_metrics>(vif.Server.metrics);
                        if (metric != null)
                        {
                            metric.Server.PropertyChanged -= Local_PropertyChanged;
                            metric.Server.PropertyChanged += Local_PropertyChanged;
                        }

                        AddVIFRow(vif);
                    }

                    bool oldSelectionFoundInList = false;
                    // The previous VIF is matched by its device field rather than by object
                    // identity. This reselects the same device after the rows are recreated. If
                    // there is no match, the first row is selected.
                    if (oldSelection != null)
                    {
                        foreach (HeaderListBox.Item item in TheHeaderListBox.Items)
                        {
                            XenModelObject<VIF> vif = item.TheObject as XenModelObject<VIF>;
                            if (vif != null && oldSelection.Server.device == vif.Server.device)
                            {
                                TheHeaderListBox.SelectedItem = vif;
                                oldSelectionFoundInList = true;
                                break;
                            }
                        }
                    }

                    if (!oldSelectionFoundInList && TheHeaderListBox.Items.Count > 0)
                    {
                        TheHeaderListBox.SelectedIndex = 0;
                    }

                    // This is called directly so the button states and tooltips are refreshed even
                    // when the selected index does not change.
                    TheHeaderListBox_SelectedIndexChanged(TheHeaderListBox, null);
                }
                else if (XenModelObject is XenModelObject<Host> || XenModelObject is XenModelObject<Pool>)
                {
                    XenModelObject<XenAPI.Network> oldSelection = TheHeaderListBox.SelectedItem as XenModelObject<XenAPI.Network>;
                    
                    TheHeaderListBox.SuspendLayout();
                    TheHeaderListBox.ClearItems();
                    XenModelObject<XenAPI.Network>[] networks = XenModelObject.Connection.XenModelObjectCollection.Networks;
                    Array.Sort(networks);
                    foreach (XenModelObject<XenAPI.Network> Network in networks)
                    {
                        // Guest installer networks are never listed.
                        if (!Helpers.IsGuestInstallerNetwork(Network))
                        {
                            AddNetworkRow(Network);
                        }
                    }

                    // A previous network is reselected only if its opaque reference matches and it
                    // is shown. Otherwise the selection is left as the cleared list set it.
                    if (oldSelection != null)
                    {
                        foreach (HeaderListBox.Item item in TheHeaderListBox.Items)
                        {
                            XenModelObject<XenAPI.Network> network = item.TheObject as XenModelObject<XenAPI.Network>;
                            if (network != null && oldSelection.ServerOpaqueRef == network.ServerOpaqueRef && network.Server.Show)
                            {
                                TheHeaderListBox.SelectedItem = network;
                                break;
                            }
                        }
                    }
                }
                
                // Columns are resized once, after all rows are added.
                TheHeaderListBox.AutoResizeColumns();
            }
            finally
            {
                // The flag is reset in finally, so an exception during a rebuild cannot block
                // every later BuildList call.
                InBuildList = false;
                TheHeaderListBox.ResumeLayout();
            }
        }

        // Add a network row
        private void AddNetworkRow(XenModelObject<XenAPI.Network> TheNetwork)
        {
            TheNetwork.Local.PropertyChanged -= Local_PropertyChanged;
            TheNetwork.Local.PropertyChanged += Local_PropertyChanged;

            // "-" stays in the link status and MAC columns unless isPhysicalHost accepts the PIF
            // below.
            string linkstatus = "-";
            string macaddr = "-";

            XenModelObject<PIF> ThePif = FindPIF(TheNetwork);
            if (ThePif != null)
            {
                ThePif.Local.PropertyChanged -= Local_PropertyChanged;
                ThePif.Local.PropertyChanged += Local_PropertyChanged;
                PIF pif = ThePif.Local;

                if (isPhysicalHost(ThePif))
                {
                    XenModelObject<PIF_metrics> CurrentPIFMetric = Helpers.GetPIFMetrics(ThePif);
                    macaddr = ThePif.Server.MAC;
                    // With no PIF metrics the status reads UNKNOWN; otherwise carrier true gives
                    // CONNECTED and false gives DISCONNECTED.
                    linkstatus = CurrentPIFMetric == null ? Messages.UNKNOWN : CurrentPIFMetric.Server.carrier ? Messages.CONNECTED : Messages.DISCONNECTED;
                }

                if (TheNetwork.Server.Show && !TheNetwork.Server.IsSlave)
                {
                    // A VLAN of -1 is shown as SPACED_HYPHEN. For example, VLAN 5 shows "5" and
                    // VLAN -1 shows the hyphen.
                    TheHeaderListBox.AddItem(TheNetwork,
                        new string[] {Helpers.NetworkName(TheNetwork),
                            TheNetwork.Local.name_description,
                            ThePif.Local.NICName,
                            pif.VLAN == -1 ? Messages.SPACED_HYPHEN : pif.VLAN.ToString(),
                            TheNetwork.Local.AutoPlug ? Messages.YES : Messages.NO,
                            linkstatus,
                            macaddr});
                }
                else if (TheNetwork.Server.IsSlave && Properties.Settings.Default.ShowHiddenVMs)
                {
                    TheHeaderListBox.AddGreyItem(TheNetwork,
                        new string[] {string.Format(Messages.NIC_SLAVE,Helpers.NetworkName(TheNetwork)),
                            TheNetwork.Local.name_description,
                            ThePif.Local.NICName,
                            pif.VLAN == -1 ? Messages.SPACED_HYPHEN : pif.VLAN.ToString(),
                            TheNetwork.Local.AutoPlug ? Messages.YES : Messages.NO,
                            linkstatus,
                            macaddr});
                }
                else if (Properties.Settings.Default.ShowHiddenVMs)
                {
                    TheHeaderListBox.AddGreyItem(TheNetwork,
                        new string[] {string.Format(Messages.NIC_HIDDEN, Helpers.NetworkName(TheNetwork)),
                            TheNetwork.Local.name_description,
                            ThePif.Local.NICName,
                            pif.VLAN == -1 ? Messages.SPACED_HYPHEN : pif.VLAN.ToString(),
                            TheNetwork.Local.AutoPlug ? Messages.YES : Messages.NO,
                            linkstatus,
                            macaddr});
                }
            }
            else
            {
                if (TheNetwork.Server.Show && !TheNetwork.Server.IsSlave)
                {
                    TheHeaderListBox.AddItem(TheNetwork,
                        new string[] {Helpers.NetworkName(TheNetwork),
                            TheNetwork.Local.name_description,
                            Messages.HYPHEN,
                            Messages.HYPHEN,
                            TheNetwork.Local.AutoPlug ? Messages.YES : Messages.NO,
                            linkstatus,
                            macaddr});
                }
                else if (TheNetwork.Server.IsSlave && Properties.Settings.Default.ShowHiddenVMs)
                {
                    TheHeaderListBox.AddItem(TheNetwork,
                        new string[] {string.Format(Messages.NIC_SLAVE,Helpers.NetworkName(TheNetwork)),
                            TheNetwork.Local.name_description,
                            Messages.HYPHEN,
                            Messages.HYPHEN,
                            TheNetwork.Local.AutoPlug ? Messages.YES : Messages.NO,
                            linkstatus,
                            macaddr});
                }
                else if (Properties.Settings.Default.ShowHiddenVMs)
                {
                    TheHeaderListBox.AddItem(TheNetwork,
                        new string[] {string.Format(Messages.NIC_HIDDEN, Helpers.NetworkName(TheNetwork)),
                            TheNetwork.Local.name_description,
                            Messages.HYPHEN,
                            Messages.HYPHEN,
                            TheNetwork.Local.AutoPlug ? Messages.YES : Messages.NO,
                            linkstatus,
                            macaddr});
                }
            }
        }

        /// <summary>
        /// This returns true only for a physical PIF while the panel shows something other than a
        /// Pool. For a pool, a physical PIF therefore still shows "-" for link status and MAC.
        /// </summary>
        private bool isPhysicalHost(XenModelObject<PIF> ThePIF)
        {
            bool value = false;

            if (ThePIF != null)
            {
                bool isPhysical = ThePIF.Server.IsPhysical;
                bool isPoolOfOne = _xenModelObject is XenModelObject<Pool>;
                
                value = isPhysical && !isPoolOfOne;
            }

            return value;
        }

        // Add a VIF row
        private void AddVIFRow(XenModelObject<VIF> TheVIF)
        {
            // The strings follow the VM column order set in the XenModelObject setter.
            TheHeaderListBox.AddItem(TheVIF, new string[] {
                GetMACString(TheVIF.Local.MAC),
                GetKbpsString(TheVIF.Local),
                TheVIF.Local.NetworkName(TheVIF.Connection),
                TheVIF.Local.IPAddress(TheVIF.Connection),
                TheVIF.Server.currently_attached ? Messages.YES : Messages.NO});
        }

        private string GetMACString(string mac)
        {
            // An empty MAC is shown as the MAC_AUTOGENERATE message. Any other value is shown
            // unchanged.
            if (mac == "")
                return Messages.MAC_AUTOGENERATE;

            return mac;
        }

        /// <summary>
        /// This returns the "kbps" entry of qos_algorithm_params, or an empty string when the
        /// dictionary is null or lacks the key. For example, {"kbps": "1024"} gives "1024".
        /// </summary>
        private string GetKbpsString(VIF vif)
        {
            string kbps = null;
            if (vif.qos_algorithm_params != null && vif.qos_algorithm_params.ContainsKey("kbps"))
                kbps = vif.qos_algorithm_params["kbps"];

            if (kbps == null)
                kbps = "";

            return kbps;
        }

        /// <summary>
        /// This sets the enabled state of Add, Edit and Remove, and their tooltips, for the
        /// selected row. BuildList calls it directly after every VM rebuild. Nothing is enabled
        /// while the object is locked, except that this method never disables Add for a VIF or
        /// network selection other than through the lock.
        /// </summary>
        private void TheHeaderListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool locked = _xenModelObject.Locked;

            if (TheHeaderListBox.SelectedItem is XenModelObject<XenAPI.Network>)
            {
                XenModelObject<XenAPI.Network> TheNetwork = (XenModelObject<XenAPI.Network>)TheHeaderListBox.SelectedItem;
                bool selectedNetworkHasPIFS = false;

                // A network with any physical PIF cannot be removed here. The loop only records
                // whether at least one such PIF exists.
                foreach (XenModelObject<PIF> ThePif in TheNetwork.Connection.ResolveAll<PIF>(TheNetwork.Server.PIFs))
                {
                    if (ThePif.Server.IsPhysical)
                    {
                        selectedNetworkHasPIFS = true;
                    }
                }

                AddNetworkButton.Enabled = !locked;
                // Edit and Remove stay disabled for slave networks.
                EditNetworkButton.Enabled = !locked && !TheNetwork.Server.IsSlave;

                if(selectedNetworkHasPIFS)
                {
                    //Disable the button and add the tool tip
                    RemoveNetworkButton.Enabled = false;
                    this.RemoveButtonContainer.SetToolTip(Messages.TOOLTIP_UNABLE_TO_REMOVE_NETWORK,
                        Messages.TOOLTIP_REMOVE_PIF, true, ToolTipIcon.Info);
                }
                else
                {
                    RemoveNetworkButton.Enabled = !locked && !TheNetwork.Server.IsSlave;
                    this.RemoveButtonContainer.RemoveAll();
                }
            }
            else if (TheHeaderListBox.SelectedItem is XenModelObject<VIF>)
            {
                XenModelObject<VIF> TheVIF = TheHeaderListBox.SelectedItem as XenModelObject<VIF>;

                AddNetworkButton.Enabled = !locked;
                // A VIF can be removed or edited when unplug is currently allowed or when it is
                // not attached. Edit also needs at least one row in the grid.
                RemoveNetworkButton.Enabled = !locked && (TheVIF.Server.allowed_operations.Contains(vif_operations.unplug) || !TheVIF.Server.currently_attached);
                EditNetworkButton.Enabled = !locked && (TheVIF.Server.allowed_operations.Contains(vif_operations.unplug) || !TheVIF.Server.currently_attached) && TheHeaderListBox.DataGridViewObject.Rows.Count > 0;

                if (XenModelObject is XenModelObject<VM>)
                {
                    //If the VM is suspended or lacks drivers, explain why its NICs may not be changed
                    XenModelObject<VM> TheVM = XenModelObject as XenModelObject<VM>;
                    // For a suspended VM, or one whose guest metrics report no PV drivers,
                    // explanatory tooltips are set. The method then returns before the tooltips
                    // are cleared, although the buttons' Enabled state above is left as computed.
                    if (TheVM != null && TheVM.Server.power_state == vm_power_state.Suspended)
                    {
                        RemoveButtonContainer.SetToolTip(Messages.TOOLTIP_UNABLE_TO_REMOVE_NETWORK,
                                Messages.TOOLTIP_REMOVE_NETWORK_SUSPENDED, true, ToolTipIcon.Info);
                        EditButtonContainer.SetToolTip(Messages.TOOLTIP_UNABLE_TO_EDIT_NETWORK,
                            Messages.TOOLTIP_EDIT_NETWORK_TOOLS, true, ToolTipIcon.Info);
                        return;
                    }
                    else if (TheVM != null)
                    {
                        XenModelObject<VM_guest_metrics> VM_guest_metric = TheVM.Connection.Resolve(TheVM.Server.guest_metrics);
                        if (VM_guest_metric != null && !VM_guest_metric.Server.PV_drivers_installed)
                        {
                            RemoveButtonContainer.SetToolTip(Messages.TOOLTIP_UNABLE_TO_REMOVE_NETWORK,
                                Messages.TOOLTIP_REMOVE_NETWORK_TOOLS, true, ToolTipIcon.Info);

                            EditButtonContainer.SetToolTip(Messages.TOOLTIP_UNABLE_TO_EDIT_NETWORK,
                                Messages.TOOLTIP_EDIT_NETWORK_TOOLS, true, ToolTipIcon.Info);
                            return;
                        }
                    }
                    RemoveButtonContainer.RemoveAll();
                    EditButtonContainer.RemoveAll();
                }
                
            }
            else
            {
                // With no row selected, or some other kind of object selected, only Add can be
                // enabled.
                AddNetworkButton.Enabled = !locked;
                RemoveNetworkButton.Enabled = false;
                EditNetworkButton.Enabled = false;
            }
        }

        private void AddNetworkButton_Click(object sender, EventArgs e)
        {
            if (XenModelObject is XenModelObject<VM>)
            {
                XenModelObject<VM> vm = (XenModelObject<VM>)_xenModelObject;

                // The add is refused once the row count equals MaxVIFsAllowed. For example, with a
                // limit of 7 and seven VIF rows, the message box is shown and no wizard opens.
                if (TheHeaderListBox.Items.Count == vm.Local.MaxVIFsAllowed)
                {
                    MessageBox.Show(XenAPI.FriendlyErrorNames.VIFS_MAX_ALLOWED, XenAPI.FriendlyErrorNames.VIFS_MAX_ALLOWED_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                Program.MainWindow.ShowPerVMWizard(vm.Server.uuid, new NewVMNetworkWizard(vm));
            }
            else if (XenModelObject is XenModelObject<Host>)
            {
                XenModelObject<Host> TheHost = (XenModelObject<Host>)_xenModelObject;

                Program.MainWindow.ShowPerConnectionWizard(_xenModelObject.Connection, new NewNetworkWizard(_xenModelObject.Connection, _xenModelObject, TheHost));
            }
            else if (XenModelObject is XenModelObject<Pool>)
            {
                XenModelObject<Pool> ThePool = (XenModelObject<Pool>)_xenModelObject;
                // For a pool, the wizard is given the resolved master. If the master cannot be
                // resolved, the click does nothing.
                XenModelObject<Host> ThePoolmaster = ThePool.Connection.Resolve<Host>(ThePool.Server.master);

                if (ThePoolmaster != null)
                {
                    Program.MainWindow.ShowPerConnectionWizard(_xenModelObject.Connection, new NewNetworkWizard(_xenModelObject.Connection, _xenModelObject, ThePoolmaster));
                }
            }
        }

		bool nameInHeaderListBox(string name)
		{
			foreach (HeaderListBox.Item networkHeader in TheHeaderListBox.Items)
			{
				XenModelObject<XenAPI.Network> ThisNetwork = (XenModelObject<XenAPI.Network>)networkHeader.TheObject;

				if (ThisNetwork.Local.name_label == name)
				{
					return true;
				}
			}
			return false;
		}

        private void RemoveNetworkButton_Click(object sender, EventArgs e)
        {
            if (TheHeaderListBox.SelectedIndex == -1)
                return;

            DialogResult result = DialogResult.No;

            // In automated test mode the confirmation is skipped and treated as Yes.
            if (Program.RunInAutomatedTestMode)
                result = DialogResult.Yes;
            else
                result = MessageBox.Show(Messages.MESSAGEBOX_NETWORK_DELETE,
                                        Messages.MESSAGEBOX_NETWORK_DELETE_TITLE,
                                        MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                DoRemoveNetwork();
            }
        }

        private void DoRemoveNetwork()
        {
            Program.MainWindow.AllowHistorySwitch = true;

            // Either a VIF or a network removal runs asynchronously. Completion triggers a rebuild
            // through action_Completed.
            if (TheHeaderListBox.SelectedItem is XenModelObject<VIF>)
            {// The user chose to remove a VIF.
                XenModelObject<VIF> vif = TheHeaderListBox.SelectedItem as XenModelObject<VIF>;
                XenModelObject<VM> vm = _xenModelObject as XenModelObject<VM>;
                VIFAction action = new VIFAction(vm, vif);
                action.Completed += action_Completed;
                action.RunAsync();
            }
            else if (TheHeaderListBox.SelectedItem is XenModelObject<XenAPI.Network>)
            { // The user chose to remove a network

                XenModelObject<XenAPI.Network> network = TheHeaderListBox.SelectedItem as XenModelObject<XenAPI.Network>;

                NetworkAction action = new NetworkAction(_xenModelObject.Connection, network);
                action.Completed += action_Completed;
                action.RunAsync();
            }
        }

        /// <summary>
        /// This handles both the network/PIF and the VIF collection events. Program.Invoke moves
        /// the rebuild onto the UI thread, where BuildList asserts it must run.
        /// </summary>
        private void CollectionChanged(object sender, EventArgs e)
        {
            Program.Invoke(this, new MethodInvoker(BuildList));
        }

        /// <summary>
        /// This may be raised from the action's own thread, so the rebuild is marshalled through
        /// Program.Invoke.
        /// </summary>
        private void action_Completed(object sender, EventArgs e)
        {
            Program.Invoke(this, new MethodInvoker(BuildList));
        }

        /// <summary>
        /// This one handler serves networks, PIFs, VIFs, VIF metrics and guest metrics. Changes
        /// that shouldRefreshBuildList filters out cause no rebuild.
        /// </summary>
        private void Local_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (shouldRefreshBuildList(e))
            {
                Program.Invoke(this, new MethodInvoker(BuildList));
            }
        }


        /// <summary>
        /// Whether a property change should trigger an update.
        /// </summary>
        private bool shouldRefreshBuildList(PropertyChangedEventArgs e)
        {
            // Only the five listed property names are ignored. For example, a change to
            // last_updated causes no rebuild, while a change to name_label does.
            return e.PropertyName != "allowed_operations"
                && e.PropertyName != "current_operations"
                && e.PropertyName != "io_read_kbs"
                && e.PropertyName != "io_write_kbs"
                && e.PropertyName != "last_updated";
        }

        /// <summary>
        /// For a pool this returns the network's first resolved PIF. For other objects it returns
        /// the PIF whose host equals the shown object's opaque reference. If none matches, it
        /// returns null, which AddNetworkRow shows as hyphens.
        /// </summary>
        private XenModelObject<PIF> FindPIF(XenModelObject<XenAPI.Network> network)
        {
            foreach (XenModelObject<PIF> pif in network.Connection.ResolveAll<PIF>(network.Server.PIFs))
            {
                if (XenModelObject is XenModelObject<Pool> || pif.Server.host == XenModelObject.ServerOpaqueRef)
                    return pif;
            }
            return null;
        }

        private string NICNameToDevice(string p)
        {
            foreach (XenModelObject<PIF> pif in _xenModelObject.Connection.XenModelObjectCollection.PIFs)
            {
                if (pif.Server.NICName == p)
                    return pif.Server.device;
            }

            Trace.Assert(false);
            return null;
        }

        private List<int> GetVLANList(string deviceName, XenConnection connection)
        {
            List<int> vlanList = new List<int>();

            foreach (XenModelObject<PIF> pif in connection.XenModelObjectCollection.PIFs)
            {
                if (pif.Local.device == deviceName)
                {
                    vlanList.Add((int)pif.Local.VLAN);
                }
            }
            return vlanList;
        }

        /// <summary>
        /// Edit does nothing without a selected row. VMs get the VIF dialog, and every other object
        /// gets the network settings dialog.
        /// </summary>
        private void EditNetworkButton_Click(object sender, EventArgs e)
        {
            if (TheHeaderListBox.SelectedItem != null)
            {

                if (XenModelObject is XenModelObject<VM>)
                {
                    launchVmNetworkSettingsDialog();
                }
                else
                {
                    launchHostOrPoolNetworkSettingsDialog();
                }
            }
        }
        

        private void launchVmNetworkSettingsDialog()
        {
            XenModelObject<VM> TheVM = _xenModelObject as XenModelObject<VM>;
            XenModelObject<VIF> TheVIF = TheHeaderListBox.SelectedItem as XenModelObject<VIF>;
            // If the panel is not showing a VM or the selected row is not a VIF, no dialog opens.
            if (TheVM == null || TheVIF == null)
                return;

            new EditVIFDialog(this, TheVM, TheVIF, QoSRestricted).ShowDialog();
        }
      

        private void launchHostOrPoolNetworkSettingsDialog()
        {
            XenModelObject<XenAPI.Network> TheNetwork = (XenModelObject<XenAPI.Network>)TheHeaderListBox.SelectedItem;
            //we need the host to (repair) plug a PIF.
            new EditNetworkSettingsDialog(_xenModelObject, TheNetwork, this.SelectedHost).ShowDialog();
        }

        /// <summary>
        /// Double-click reuses the Edit button's rule, so a row that cannot be edited opens
        /// nothing.
        /// </summary>
        void TheHeaderListBox_CellMouseDoubleClick(object sender, EventArgs e)
        {
            if (EditNetworkButton.Enabled)
                this.EditNetworkButton_Click(null, null);
        }

        private void TheHeaderListBox_DataGridView_MouseUp(object sender, EventArgs e)
        {
            // This event is raised with MouseEventArgs, and the cast relies on that.
            MouseEventArgs e2 = (MouseEventArgs)e;

            if (e2.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = TheHeaderListBox.DataGridViewObject.HitTest(e2.X, e2.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.Cell && TheHeaderListBox.DataGridViewObject.Rows.Count > 0)
                {
                    // Setting CurrentCell selects the clicked row first. SelectedIndexChanged then
                    // updates the buttons before the menu is built from their states.
                    TheHeaderListBox.DataGridViewObject.CurrentCell = TheHeaderListBox.DataGridViewObject[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex];

                    PopulateContextMenu();

                    _TheContextMenu.Show(TheHeaderListBox.DataGridViewObject, new System.Drawing.Point(e2.X, e2.Y));
                }
            }
        }
        /// <summary>
        /// The menu is rebuilt on each right-click from whichever buttons are visible and enabled.
        /// For example, a locked object leaves all three disabled, and the menu is shown with no
        /// items.
        /// </summary>
        private void PopulateContextMenu()
        {
            _TheContextMenu.MenuItems.Clear();

            if (EditNetworkButton.Visible && EditNetworkButton.Enabled)
                _TheContextMenu.MenuItems.Add(EditNetworkButton.Text, EditMenuItemHandler);
            if (AddNetworkButton.Visible && AddNetworkButton.Enabled)
                _TheContextMenu.MenuItems.Add(AddNetworkButton.Text, AddMenuItemHandler);
            if (RemoveNetworkButton.Visible && RemoveNetworkButton.Enabled)
                _TheContextMenu.MenuItems.Add(RemoveNetworkButton.Text, RemoveMenuItemHandler);
        }

        /// <summary>
        /// The menu items pass null sender and args, which the click handlers never read.
        /// </summary>
        private void EditMenuItemHandler(object sender, EventArgs e)
        {
            EditNetworkButton_Click(null, null);
        }

        private void AddMenuItemHandler(object sender, EventArgs e)
        {
            AddNetworkButton_Click(null, null);
        }

        private void RemoveMenuItemHandler(object sender, EventArgs e)
        {
            RemoveNetworkButton_Click(null, null);
        }

        private void RemoveNetworkToolTip_Popup(object sender, PopupEventArgs e)
        {
            if (!e.AssociatedControl.ClientRectangle.Contains(e.AssociatedControl.PointToClient(Control.MousePosition)))
                e.Cancel = true;
        }

        

    }
}
