/*
 * Imports a template file onto a host, SR and network chosen from one connection. The constructor
 * fills the host and network lists from the connection cache and registers the Source, Home,
 * Storage, Network and Complete steps in that order. AllowNextStep checks the choice made on the
 * current step, and each text or selection change re-evaluates it to enable Next. Finish builds an
 * ImportTemplateAction from the four choices and closes the wizard only if RunAction returns true.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Controls;
using XenAdmin.Model;

namespace XenAdmin.Wizards
{
    /// <summary>
    /// Imports a template from a file: its home server, the SR of its disk and the network of its
    /// interface.
    /// </summary>
    public class ImportVMWizard : XenWizardBase
    {
        /// <summary>
        /// The open wizard, or null.
        /// </summary>
        public static ImportVMWizard TheImportVMWizard = null;
        /// <summary>
        /// Set to the base's wizardProgress in the constructor.
        /// </summary>
        public WizardProgress2 myWizardProgress = null;

        public ImportVMWizard(XenModelObject<Host> host)
            : base(host.Connection, host)
        {
            InitializeComponent();
            Text = string.Format(Messages.IMPORT_TEMPLATE_TITLE, Core.Helpers.GetName(host.Connection));
            foreach (XenModelObject<Host> h in host.Connection.XenModelObjectCollection.Hosts)
                HostListBox.Items.Add(h);
            // Preselects the host the wizard was opened from, so the Home step can pass at once.
            HostListBox.SelectedItem = host;
            SrListBox.Connection = host.Connection;
            foreach (XenModelObject<XenAPI.Network> network in Core.Helpers.NetworkChoices(host.Connection))
                NetworkListBox.Items.Add(network);
            // The first network is chosen by default; with none listed, the Network step cannot
            // pass.
            if (NetworkListBox.Items.Count > 0)
                NetworkListBox.SelectedIndex = 0;

            wizardProgress.Steps.Add(xenTabPageSource);
            wizardProgress.Steps.Add(xenTabPageHome);
            wizardProgress.Steps.Add(xenTabPageStorage);
            wizardProgress.Steps.Add(xenTabPageNetwork);
            wizardProgress.Steps.Add(xenTabPageComplete);

            // A later wizard overwrites this reference, and closing either wizard clears it.
            TheImportVMWizard = this;
            myWizardProgress = wizardProgress;
            FormClosed += delegate { TheImportVMWizard = null; };
        }

        /// <summary>
        /// Each step needs its choice: an existing file, a home server, an SR and a network.
        /// </summary>
        protected override bool AllowNextStep()
        {
            if (!base.AllowNextStep())
                return false;
            XenTabPage page = wizardProgress.CurrentStepTabPage;
            // File.Exists is false for an empty or malformed path, so Next stays off until an
            // existing file is named.
            if (page == xenTabPageSource)
                return File.Exists(FileTextBox.Text);
            if (page == xenTabPageHome)
                return HostListBox.SelectedItem != null;
            if (page == xenTabPageStorage)
                return SrListBox.SR != null;
            // Also reached on the Complete step, which still requires a selected network.
            return NetworkListBox.SelectedItem != null;
        }

        protected override void WizardProgress_EnteringStep(object sender, WizardProgressEventArgs e)
        {
            // The summary is filled before the base handles the step, from the values chosen on
            // the earlier pages.
            if (wizardProgress.CurrentStepTabPage == xenTabPageComplete)
                textBoxComplete.Text = string.Format(Messages.IMPORT_TEMPLATE_SUMMARY, FileTextBox.Text,
                    HostListBox.SelectedItem, SrListBox.SR, NetworkListBox.SelectedItem);
            base.WizardProgress_EnteringStep(sender, e);
        }

        private void UpdateNext(object sender, EventArgs e)
        {
            buttonNext.Enabled = AllowNextStep();
        }

        protected override void buttonFinish_Click(object sender, EventArgs e)
        {
            ImportTemplateAction action = new ImportTemplateAction(xenConnection, FileTextBox.Text,
                (XenModelObject<Host>)HostListBox.SelectedItem, SrListBox.SR, (XenModelObject<XenAPI.Network>)NetworkListBox.SelectedItem);
            // When RunAction returns false, this handler leaves the wizard open.
            if (RunAction(action))
                base.buttonFinish_Click(sender, e);
        }

        #region Windows Form Designer generated code

        private XenTabPage xenTabPageSource;
        private XenTabPage xenTabPageHome;
        private XenTabPage xenTabPageStorage;
        private XenTabPage xenTabPageNetwork;
        public TextBox FileTextBox;
        public Button BrowseButton;
        public ListBox HostListBox;
        public SrListBox SrListBox;
        public ListBox NetworkListBox;

        private void InitializeComponent()
        {
            this.xenTabPageSource = new XenTabPage();
            this.xenTabPageHome = new XenTabPage();
            this.xenTabPageStorage = new XenTabPage();
            this.xenTabPageNetwork = new XenTabPage();
            this.FileTextBox = new TextBox();
            this.BrowseButton = new Button();
            this.HostListBox = new ListBox();
            this.SrListBox = new SrListBox();
            this.NetworkListBox = new ListBox();
            this.SuspendLayout();
            // 
            // xenTabPageSource
            // 
            this.xenTabPageSource.Text = Messages.IMPORT_SOURCE;
            this.xenTabPageSource.AccessibleDescription = Messages.IMPORT_SOURCE_HEADING;
            this.xenTabPageSource.Controls.Add(new Label { Text = Messages.IMPORT_FILE, Location = new Point(12, 15), AutoSize = true });
            this.xenTabPageSource.Controls.Add(this.FileTextBox);
            this.xenTabPageSource.Controls.Add(this.BrowseButton);
            this.FileTextBox.Bounds = new Rectangle(80, 12, 300, 20);
            this.FileTextBox.Name = "FileTextBox";
            this.FileTextBox.TextChanged += new EventHandler(this.UpdateNext);
            this.BrowseButton.Location = new Point(390, 10);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Text = Messages.BROWSE;
            this.BrowseButton.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        FileTextBox.Text = dialog.FileName;
            };
            // 
            // xenTabPageHome
            // 
            this.xenTabPageHome.Text = Messages.HOME_SERVER;
            this.xenTabPageHome.AccessibleDescription = Messages.HOME_SERVER_HEADING;
            this.xenTabPageHome.Controls.Add(this.HostListBox);
            this.HostListBox.Bounds = new Rectangle(12, 12, 460, 300);
            this.HostListBox.Name = "HostListBox";
            this.HostListBox.SelectedIndexChanged += new EventHandler(this.UpdateNext);
            // 
            // xenTabPageStorage
            // 
            this.xenTabPageStorage.Text = Messages.STORAGE;
            this.xenTabPageStorage.AccessibleDescription = Messages.IMPORT_STORAGE_HEADING;
            this.xenTabPageStorage.Controls.Add(this.SrListBox);
            this.SrListBox.Bounds = new Rectangle(12, 12, 460, 300);
            this.SrListBox.Name = "SrListBox";
            this.SrListBox.srListBox.SelectedIndexChanged += new EventHandler(this.UpdateNext);
            // 
            // xenTabPageNetwork
            // 
            this.xenTabPageNetwork.Text = Messages.NETWORK;
            this.xenTabPageNetwork.AccessibleDescription = Messages.IMPORT_NETWORK_HEADING;
            this.xenTabPageNetwork.Controls.Add(this.NetworkListBox);
            this.NetworkListBox.Bounds = new Rectangle(12, 12, 460, 300);
            this.NetworkListBox.Name = "NetworkListBox";
            this.NetworkListBox.SelectedIndexChanged += new EventHandler(this.UpdateNext);
            // 
            // ImportVMWizard
            // 
            this.xenTabControlBody.Controls.Add(this.xenTabPageSource);
            this.xenTabControlBody.Controls.Add(this.xenTabPageHome);
            this.xenTabControlBody.Controls.Add(this.xenTabPageStorage);
            this.xenTabControlBody.Controls.Add(this.xenTabPageNetwork);
            this.Name = "ImportVMWizard";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
