/*
 * Main window, with a tree of each connection's pool, hosts and VMs, storage and network tabs, and
 * menus whose enabled state follows the selected node. Startup parameters may connect to one host
 * when the window first shows. A successful connection is added to Program.Connections, and
 * changes to its pool, host and VM collections rebuild the whole tree on the event thread. Wizards
 * opened from the menus are shown modeless, at most one per wizard type and key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Controls;
using XenAdmin.Core;
using XenAdmin.Dialogs;
using XenAdmin.Model;
using XenAdmin.Network;
using XenAdmin.SettingsPanels;
using XenAdmin.Wizards;

namespace XenAdmin
{
    public class MainWindow : Form
    {
        /// <summary>
        /// Startup arguments; only host, username and password are read here.
        /// </summary>
        private readonly Dictionary<string, string> parameters;

        public MainWindow(Dictionary<string, string> parameters)
        {
            this.parameters = parameters;
            InitializeComponent();
            BuildTree();
        }

        public XenConnection SelectedXenConnection
        {
            get
            {
                // Null when nothing is selected or the node carries no model object, as with the
                // root.
                IXenModelObject o = GetXenModelObject(treeView.SelectedNode);
                return o == null ? null : o.Connection;
            }
        }

        public IXenModelObject GetXenModelObject(VirtualTreeNode node)
        {
            return node == null ? null : node.Tag as IXenModelObject;
        }

        /// <summary>
        /// Given host, username and password, connects once the window shows; in runtests mode the
        /// test suite is configured first and started after.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (Program.RunInAutomatedTestMode)
                AutomatedTests.ConfigureTestSuite();

            string host;
            // A connection is attempted only when host is given; a missing username or password is
            // passed as null.
            if (parameters.TryGetValue("host", out host))
            {
                string username, password;
                parameters.TryGetValue("username", out username);
                parameters.TryGetValue("password", out password);
                Connect(new XenConnection(host, username, password));
            }

            // Runs after any startup connection attempt, so tests start with it already made or
            // refused.
            if (Program.RunInAutomatedTestMode)
                AutomatedTests.StartDebugTests();
        }

        private void Connect(XenConnection connection)
        {
            try
            {
                // On a Failure the user sees the host and message, and the connection is neither
                // registered nor watched.
                connection.Connect();
            }
            catch (Failure f)
            {
                MessageBox.Show(this, string.Format(Messages.CONNECTING_FAILED, connection.Hostname, f.Message),
                    Messages.XENCENTER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Registered before the rebuild so that BuildTree includes it.
            Program.Connections.Add(connection);
            connection.XenModelObjectCollection.Pool.BatchCollectionChanged += CollectionChanged;
            connection.XenModelObjectCollection.Host.BatchCollectionChanged += CollectionChanged;
            connection.XenModelObjectCollection.VM.BatchCollectionChanged += CollectionChanged;
            BuildTree();

            // Selects the root's last top-level node, with nodes added in Program.Connections
            // order.
            if (treeView.Nodes[0].Nodes.Count > 0)
                treeView.SelectedNode = treeView.Nodes[0].Nodes[treeView.Nodes[0].Nodes.Count - 1];
        }

        private void CollectionChanged(object sender, EventArgs e)
        {
            // BuildTree asserts it is on the event thread, so batch change events are routed
            // there.
            Program.Invoke(this, BuildTree);
        }

        #region Tree

        /// <summary>
        /// The selected node's object goes to the tabs.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The storage tab gets any selected object. The network tab gets only hosts, pools and
            // VMs; for anything else its list is cleared and it gets null.
            IXenModelObject o = GetXenModelObject(treeView.SelectedNode);
            VMStoragePage.XenModelObject = o;
            if (!(o is XenModelObject<Host> || o is XenModelObject<Pool> || o is XenModelObject<VM>))
            {
                NetworkPanel.TheHeaderListBox.ClearItems();
                o = null;
            }
            NetworkPanel.XenModelObject = o;
            NetworkPanel.BuildList();
            // Because o is null for other types, New SR is enabled only for a host, pool or VM.
            PoolPropertiesToolStripMenuItem.Enabled = o is XenModelObject<Pool>;
            NewSRToolStripMenuItem.Enabled = o != null;
            ImportTemplateToolStripMenuItem.Enabled = o is XenModelObject<Host>;
        }

        private void ImportTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XenModelObject<Host> host = GetXenModelObject(treeView.SelectedNode) as XenModelObject<Host>;
            if (host != null)
                ShowPerConnectionWizard(host.Connection, new ImportVMWizard(host));
        }

        private void NewSRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XenConnection connection = SelectedXenConnection;
            if (connection != null)
                ShowPerConnectionWizard(connection, new NewSRWizard(connection));
        }

        /// <summary>
        /// Whether the history of actions may be brought forward when an action starts.
        /// </summary>
        public bool AllowHistorySwitch = false;

        /// <summary>
        /// Keyed by wizard type name plus key; each entry is removed when its wizard closes.
        /// </summary>
        private readonly Dictionary<string, Form> openWizards = new Dictionary<string, Form>();

        /// <summary>
        /// Shows the wizard modeless, unless one of its kind is open for the same key: then that
        /// one comes to the front instead.
        /// </summary>
        private void ShowWizard(string key, Form wizard)
        {
            // The type is part of the key, so different wizards for the same host can be open
            // together, such as "NewSRWizard:h1" and "ImportVMWizard:h1".
            key = wizard.GetType().Name + ":" + key;
            Form open;
            // An entry whose form is already disposed is replaced instead of brought forward.
            if (openWizards.TryGetValue(key, out open) && !open.IsDisposed)
            {
                // The new instance is discarded without being shown.
                wizard.Dispose();
                open.BringToFront();
                return;
            }
            openWizards[key] = wizard;
            wizard.FormClosed += delegate { openWizards.Remove(key); };
            wizard.Show(this);
        }

        public void ShowPerConnectionWizard(XenConnection connection, Form wizard)
        {
            // Keyed by hostname, so there is one wizard of each type per connection.
            ShowWizard(connection.Hostname, wizard);
        }

        public void ShowPerVMWizard(string uuid, Form wizard)
        {
            ShowWizard(uuid, wizard);
        }

        private void PoolPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XenModelObject<Pool> pool = GetXenModelObject(treeView.SelectedNode) as XenModelObject<Pool>;
            if (pool != null)
                new PropertiesDialog(pool).ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds the tree: the root, then per connection its pool (or its host when the pool has
        /// no name); a pool holds its hosts, then the VMs and templates on no host; a host holds
        /// its VMs and templates. The selected object stays selected.
        /// </summary>
        private void BuildTree()
        {
            Program.AssertOnEventThread();
            IXenModelObject selected = GetXenModelObject(treeView.SelectedNode);

            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            VirtualTreeNode root = new VirtualTreeNode(Messages.XENCENTER);
            treeView.Nodes.Add(root);

            foreach (XenConnection connection in Program.Connections)
            {
                XenModelObject<Pool> pool = Helpers.GetPoolOfOne(connection);
                XenModelObject<Host>[] hosts = connection.XenModelObjectCollection.Hosts;
                // Hosts use their own ordering; VMs use natural name order, so vm2 precedes vm10.
                Array.Sort(hosts);
                List<XenModelObject<VM>> vms = new List<XenModelObject<VM>>(connection.XenModelObjectCollection.VMs);
                vms.Sort(delegate(XenModelObject<VM> a, XenModelObject<VM> b) { return Helpers.NaturalCompare(a.GetName(), b.GetName()); });

                // A pool with an empty name_label is not shown, and its hosts go directly under
                // the root.
                if (pool != null && pool.Server.name_label != "")
                {
                    VirtualTreeNode poolNode = AddNode(root, pool);
                    foreach (XenModelObject<Host> host in hosts)
                        AddVMs(AddNode(poolNode, host), vms, host.ServerOpaqueRef);
                    // VMs on no known host follow the host nodes, directly under the pool.
                    AddVMs(poolNode, vms, null);
                }
                else
                {
                    foreach (XenModelObject<Host> host in hosts)
                    {
                        VirtualTreeNode hostNode = AddNode(root, host);
                        AddVMs(hostNode, vms, host.ServerOpaqueRef);
                        // Without a named pool, the VMs on no known host are added under every
                        // host node of the connection.
                        AddVMs(hostNode, vms, null);
                    }
                }
            }

            root.ExpandAll();
            treeView.EndUpdate();
            // After EndUpdate, the selection is restored by searching the new nodes for an object
            // equal to the old one; if none matches, FindNode gives null.
            if (selected != null)
                treeView.SelectedNode = FindNode(root, selected);
        }

        private static VirtualTreeNode AddNode(VirtualTreeNode parent, IXenModelObject o)
        {
            VirtualTreeNode node = new VirtualTreeNode(o.GetName());
            node.Tag = o;
            parent.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Adds the VMs whose host (where it runs, else its affinity) is the given one; null adds
        /// those on no known host.
        /// </summary>
        private static void AddVMs(VirtualTreeNode parent, List<XenModelObject<VM>> vms, string hostRef)
        {
            foreach (XenModelObject<VM> vm in vms)
            {
                // resident_on is used when it resolves and affinity otherwise; a VM with neither
                // resolved counts as on no host.
                XenModelObject<Host> host = vm.Connection.Resolve(vm.Server.resident_on) ?? vm.Connection.Resolve(vm.Server.affinity);
                // References are compared with null matching null, so a null hostRef picks the VMs
                // with no resolved host.
                if ((host == null ? null : host.ServerOpaqueRef) == hostRef)
                    AddNode(parent, vm);
            }
        }

        private static VirtualTreeNode FindNode(VirtualTreeNode parent, IXenModelObject o)
        {
            foreach (VirtualTreeNode node in parent.Nodes)
            {
                // Searches depth first, parent before children, and returns the first match.
                if (o.Equals(node.Tag))
                    return node;
                VirtualTreeNode found = FindNode(node, o);
                if (found != null)
                    return found;
            }
            return null;
        }

        #endregion

        #region Windows Form Designer generated code

        public MenuStrip MainMenuBar;
        public ToolStripMenuItem FileToolStripMenuItem;
        public ToolStripMenuItem ImportTemplateToolStripMenuItem;
        public ToolStripMenuItem PoolToolStripMenuItem;
        public ToolStripMenuItem PoolPropertiesToolStripMenuItem;
        public ToolStripMenuItem StorageToolStripMenuItem;
        public ToolStripMenuItem NewSRToolStripMenuItem;
        public SplitContainer TheSplitContainer;
        public VirtualTreeView treeView;
        public TabControl TheTabControl;
        public TabPage TabPageStorage;
        public VMStoragePage VMStoragePage;
        public TabPage TabPageNetwork;
        public NetworkPanel NetworkPanel;

        private void InitializeComponent()
        {
            this.MainMenuBar = new MenuStrip();
            this.FileToolStripMenuItem = new ToolStripMenuItem();
            this.ImportTemplateToolStripMenuItem = new ToolStripMenuItem();
            this.PoolToolStripMenuItem = new ToolStripMenuItem();
            this.PoolPropertiesToolStripMenuItem = new ToolStripMenuItem();
            this.StorageToolStripMenuItem = new ToolStripMenuItem();
            this.NewSRToolStripMenuItem = new ToolStripMenuItem();
            this.TheSplitContainer = new SplitContainer();
            this.treeView = new VirtualTreeView();
            this.TheTabControl = new TabControl();
            this.TabPageStorage = new TabPage();
            this.VMStoragePage = new VMStoragePage();
            this.TabPageNetwork = new TabPage();
            this.NetworkPanel = new NetworkPanel();
            this.TheSplitContainer.Panel1.SuspendLayout();
            this.TheSplitContainer.Panel2.SuspendLayout();
            this.TheSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenuBar
            // 
            this.MainMenuBar.Items.Add(this.FileToolStripMenuItem);
            this.MainMenuBar.Items.Add(this.PoolToolStripMenuItem);
            this.MainMenuBar.Items.Add(this.StorageToolStripMenuItem);
            this.MainMenuBar.Name = "MainMenuBar";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.Add(this.ImportTemplateToolStripMenuItem);
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Text = Messages.MAINWINDOW_FILE;
            // 
            // ImportTemplateToolStripMenuItem
            // 
            this.ImportTemplateToolStripMenuItem.Enabled = false;
            this.ImportTemplateToolStripMenuItem.Name = "ImportTemplateToolStripMenuItem";
            this.ImportTemplateToolStripMenuItem.Text = Messages.MAINWINDOW_IMPORT_TEMPLATE;
            this.ImportTemplateToolStripMenuItem.Click += new EventHandler(this.ImportTemplateToolStripMenuItem_Click);
            // 
            // PoolToolStripMenuItem
            // 
            this.PoolToolStripMenuItem.DropDownItems.Add(this.PoolPropertiesToolStripMenuItem);
            this.PoolToolStripMenuItem.Name = "PoolToolStripMenuItem";
            this.PoolToolStripMenuItem.Text = Messages.MAINWINDOW_POOL;
            // 
            // PoolPropertiesToolStripMenuItem
            // 
            this.PoolPropertiesToolStripMenuItem.Enabled = false;
            this.PoolPropertiesToolStripMenuItem.Name = "PoolPropertiesToolStripMenuItem";
            this.PoolPropertiesToolStripMenuItem.Text = Messages.MAINWINDOW_PROPERTIES;
            this.PoolPropertiesToolStripMenuItem.Click += new EventHandler(this.PoolPropertiesToolStripMenuItem_Click);
            // 
            // StorageToolStripMenuItem
            // 
            this.StorageToolStripMenuItem.DropDownItems.Add(this.NewSRToolStripMenuItem);
            this.StorageToolStripMenuItem.Name = "StorageToolStripMenuItem";
            this.StorageToolStripMenuItem.Text = Messages.MAINWINDOW_STORAGE;
            // 
            // NewSRToolStripMenuItem
            // 
            this.NewSRToolStripMenuItem.Enabled = false;
            this.NewSRToolStripMenuItem.Name = "NewSRToolStripMenuItem";
            this.NewSRToolStripMenuItem.Text = Messages.MAINWINDOW_NEW_SR;
            this.NewSRToolStripMenuItem.Click += new EventHandler(this.NewSRToolStripMenuItem_Click);
            // 
            // TheSplitContainer
            // 
            this.TheSplitContainer.Dock = DockStyle.Fill;
            this.TheSplitContainer.Name = "TheSplitContainer";
            this.TheSplitContainer.Panel1.Controls.Add(this.treeView);
            this.TheSplitContainer.Panel2.Controls.Add(this.TheTabControl);
            this.TheSplitContainer.Size = new Size(900, 576);
            this.TheSplitContainer.SplitterDistance = 260;
            // 
            // treeView
            // 
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Name = "treeView";
            this.treeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // TheTabControl
            // 
            this.TheTabControl.Dock = DockStyle.Fill;
            this.TheTabControl.Name = "TheTabControl";
            this.TheTabControl.TabPages.Add(this.TabPageStorage);
            this.TheTabControl.TabPages.Add(this.TabPageNetwork);
            // 
            // TabPageStorage
            // 
            this.TabPageStorage.Name = "TabPageStorage";
            this.TabPageStorage.Text = Messages.STORAGE;
            this.TabPageStorage.Controls.Add(this.VMStoragePage);
            this.VMStoragePage.Dock = DockStyle.Fill;
            // 
            // TabPageNetwork
            // 
            this.TabPageNetwork.Name = "TabPageNetwork";
            this.TabPageNetwork.Text = Messages.NETWORK;
            this.TabPageNetwork.Controls.Add(this.NetworkPanel);
            this.NetworkPanel.Dock = DockStyle.Fill;
            // 
            // MainWindow
            // 
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.TheSplitContainer);
            this.Controls.Add(this.MainMenuBar);
            this.MainMenuStrip = this.MainMenuBar;
            this.Name = "MainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Messages.XENCENTER;
            this.TheSplitContainer.Panel1.ResumeLayout(false);
            this.TheSplitContainer.Panel2.ResumeLayout(false);
            this.TheSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
