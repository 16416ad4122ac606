/*
 * Runs a two-step wizard that adds a storage repository to a connection. The first page picks a
 * storage type from radio buttons, and the placeholder second step is swapped at run time for the
 * front-end page held in the chosen button's Tag. LeavingStep installs that page and records it in
 * CurrentSrType, which the Next, Previous and Finish checks and the finish handler then consult.
 * When Reconfigure supplies an existing SR before the form is shown, OnShown narrows the choices
 * to matching front ends and may jump straight to the second step. On Finish, the front end's UUID
 * and the state of any SR already using it decide whether a create, introduce or reattach action
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using XenAdmin.Actions;
using XenAdmin.Controls;
using XenAdmin.Core;
using XenAdmin.Dialogs;
using XenAdmin.Network;
using XenAdmin.Model;
using XenAPI;
using XenAdmin.Wizards;
using XenAdmin.Wizards.NewSRWizard_Pages;
using System.Drawing;


namespace XenAdmin
{
    public class NewSRWizard : XenWizardBase
    {
        /// <summary>
        /// Front end whose page is installed as the second step. It is null while the type page is
        /// showing, is set in WizardProgress_LeavingStep when leaving the type page, and is cleared
        /// again when its own page is left.
        /// </summary>
        private ISrFrontend CurrentSrType = null;
        private readonly bool hostIsMiamiOrNewer;
        private readonly bool hostIsOrlandoOrNewer;
        private readonly RadioButton[] radioButtons;

        /// <summary>
        /// Holds the most recently constructed wizard and is reset to null by
        /// NewSRWizard_FormClosed.
        /// </summary>
        public static NewSRWizard TheSRWizard = null;
        public WizardProgress2 myWizardProgress = null;

        /// <summary>
        /// Existing SR given through Reconfigure; null means a new SR is being made. OnShown and
        /// WizardProgress_LeavingStep both read it, so it must be set before the form is shown.
        /// </summary>
        private XenModelObject<SR> sr = null;
        /// <summary>
        /// Number of front ends whose Type matches the existing SR's type, counted in OnShown;
        /// AllowPrevious uses it to decide whether the type page can be revisited.
        /// </summary>
        private int MatchingFrontends = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewSRWizard"/> class.
        /// </summary>
        /// <param name="connection">Connection.</param>
        public NewSRWizard(XenConnection connection)
            : base(connection, null)
        {
            InitializeComponent();
           
            // The second step starts as a placeholder page; WizardProgress_LeavingStep overwrites
            // Steps[1] with the chosen front end's page.
            wizardProgress.Steps.Add(xenTabPageChooseSrType);
            wizardProgress.Steps.Add(xenTabPageSrTypePlaceholder);

            // Each Tag holds the front end for that storage type, built with UpdateButtons as a
            // callback so the front end can refresh the button states when its inputs change. The
            // Tags are read back as ISrFrontend and XenTabPage by the step, selection and OnShown
            // handlers.
            NfsRadioButton.Tag = new VHDoNFS(connection, UpdateButtons);
            IScsiRadioButton.Tag = new LVMoISCSI(connection, UpdateButtons, this);
            NetAppRadioButton.Tag = new NetApp(connection, UpdateButtons);
            FibreChannelRadioButton.Tag = new LVMoHBA(connection, UpdateButtons);
            nfsISORadioButton.Tag = new NFS_ISO(connection, UpdateButtons);
            cifsISORadioButton.Tag = new CIFS_ISO(connection, UpdateButtons);
            EquallogicRadioButton.Tag = new EqualLogic(connection, UpdateButtons);

            // WizardProgress_LeavingStep installs the first checked button in this order, and
            // OnShown scans the buttons in the same order.
            radioButtons = new RadioButton[] { NfsRadioButton, IScsiRadioButton, NetAppRadioButton, 
                                           FibreChannelRadioButton, nfsISORadioButton, cifsISORadioButton,
                                           EquallogicRadioButton};

            hostIsMiamiOrNewer = Helpers.MiamiOrGreater(connection);
            hostIsOrlandoOrNewer = Helpers.OrlandoOrGreater(connection);

            TheSRWizard = this;
            myWizardProgress = wizardProgress;

            Text = String.Format(Messages.NEWSR_TEXT, Helpers.GetName(connection));
            
            // On hosts that pass the check, the button is lifted out of its tooltip container and
            // enabled; otherwise it stays inside, disabled, and the container's tooltip gives the
            // reason.
            if (hostIsMiamiOrNewer)
            {
                RemoveFromToolTip(toolTipContainerNetapp, NetAppRadioButton);
            }
            else
            {
                NetAppRadioButton.Enabled = false;
                toolTipContainerNetapp.SetToolTip(Messages.NEWSR_NETAPP_REQUIRES_MIAMI);
            }

            if (hostIsOrlandoOrNewer)
            {
                RemoveFromToolTip(FibreChannelToolTipContainer, FibreChannelRadioButton);
                RemoveFromToolTip(EqualLogicToolTipContainer, EquallogicRadioButton);
            }
            else
            {
                FibreChannelRadioButton.Enabled = false;
                FibreChannelToolTipContainer.SetToolTip(Messages.NEWSR_FIBRECHANNEL_REQUIRES_ORLANDO);

                EquallogicRadioButton.Enabled = false;
                EqualLogicToolTipContainer.SetToolTip(Messages.NEWSR_EQUALLOGIC_REQUIRES_ORLANDO);
            }

            // The upsell icon appears only when the licence restricts storage choices and
            // UpsellPage.AllowUpsellIcon is set.
            pictureBoxUpsell.Visible = Helpers.FeatureForbidden(xenConnection, Host.RestrictStorageChoices)
                                       && UpsellPage.AllowUpsellIcon;

            xenTabControlBody.SelectedTab = xenTabPageChooseSrType;
            labelWizard.Text = xenTabControlBody.SelectedTab.AccessibleDescription;

            FormClosed += NewSRWizard_FormClosed;

            // Set default state
            IScsiRadioButton.Checked = true;
            // NfsRadioButton is already checked by InitializeComponent, so assigning true alone
            // would raise no CheckedChanged. Checking IScsiRadioButton first makes the handler
            // uncheck Nfs, so re-checking Nfs raises the event and fills the blurb for it.
            NfsRadioButton.Checked = true;
        }

        /// <summary>
        /// Moves the radio button from its tooltip container onto the type page at the container's
        /// location, then removes the container, so the button takes its place as a direct child of
        /// the page.
        /// </summary>
        private void RemoveFromToolTip(ToolTipContainer container, RadioButton radioButton)
        {
            container.Controls.Remove(radioButton);
            radioButton.Visible = true;
            radioButton.Dock = DockStyle.None;

            xenTabPageChooseSrType.Controls.Add(radioButton);
            radioButton.Location = container.Location;

            xenTabPageChooseSrType.Controls.Remove(container);
        }

        /// <summary>
        /// Only stores the SR; OnShown later restricts the type choices to it and
        /// WizardProgress_LeavingStep copies its uuid and name_label into the chosen front end.
        /// </summary>
        public void Reconfigure(XenModelObject<SR> sr)
        {
            this.sr = sr;
        }

        /// <summary>
        /// Called by the front ends through their callback and at the end of each
        /// WizardProgress_EnteringStep.
        /// </summary>
        void UpdateButtons()
        {
            buttonNext.Enabled = AllowNextStep();
            buttonPrevious.Enabled = AllowPrevious();
            buttonFinish.Enabled = AllowFinish();
        }

        /// <summary>
        /// When this evaluates true the Next button is enabled.
        /// </summary>
        protected override bool AllowNextStep()
        {
            // Once a front end is installed it alone decides whether Next is allowed.
            if (CurrentSrType != null)
                return CurrentSrType.EnableNext();

            return base.AllowNextStep();
        }

        /// <summary>
        /// When this evaluates true the Previous button is enabled.
        /// </summary>
        protected bool AllowPrevious()
        {
            // A front end that reports it can go back enables Previous before the existing-SR rule
            // below is checked.
            if (CurrentSrType != null && CurrentSrType.EnablePrevious())
                return true;

            // going back to the first page is not allowed for existing SRs
            if (sr != null && MatchingFrontends <= 1)
                return false;

            // Otherwise Previous is on for every step except the type page.
            return (wizardProgress.CurrentStepTabPage != xenTabPageChooseSrType);
        }

        /// <summary>
        /// When this evaluates true the Finish button is enabled.
        /// </summary>
        private bool AllowFinish()
        {
            // Finish stays disabled on the type page, because no front end is installed there.
            return CurrentSrType != null && CurrentSrType.EnableFinish();
        }

        #region WizardPanel Overrides

        protected override void WizardProgress_EnteringStep(object sender, WizardProgressEventArgs e)
        {
            xenTabControlBody.SelectedTab = wizardProgress.CurrentStepTabPage;
            // UpdateButtons at the end recomputes Previous through AllowPrevious, so this value is
            // replaced.
            buttonPrevious.Enabled = !wizardProgress.IsFirstStep;
            labelWizard.Text = xenTabControlBody.SelectedTab.AccessibleDescription;

            // Focus is moved only on the front-end page.
            if (wizardProgress.CurrentStepTabPage != xenTabPageChooseSrType)
                FocusFirstControl(wizardProgress.CurrentStepTabPage.Controls);

            UpdateButtons();
        }

        protected override void WizardProgress_LeavingStep(object sender, WizardProgressEventArgs e)
        {
            // Leaving the type page installs the checked front end; leaving any other step removes
            // it again.
            if (wizardProgress.CurrentStepTabPage == xenTabPageChooseSrType)
            {
                foreach (RadioButton rb in radioButtons)
                {
                    if (rb.Checked)
                    {
                        // A Tag that is not a page is skipped and the next checked button is
                        // examined.
                        XenTabPage tabPage = rb.Tag as XenTabPage;
                        if (tabPage == null)
                            continue;

                        ISrFrontend xtp = tabPage as ISrFrontend;
                        if (xtp != null)
                        {
                            // For an existing SR the front end is pre-filled with its uuid and
                            // name before OnPageShow runs.
                            if (sr != null)
                            {
                                xtp.UUID = sr.Server.uuid;
                                xtp.SrName = sr.Server.name_label;
                            }

                            // If the front end cancels, nothing is added and CurrentSrType stays
                            // null.
                            xtp.OnPageShow(e);
                            if (e.Cancelled)
                                break;

                            // Add the new WizardPage to the end of the list
                            xenTabControlBody.Controls.Add(tabPage);

                            // Replace the second status bar step with the WizardPage title
                            wizardProgress.Steps[1] = tabPage;

                            tabPage.Dock = DockStyle.Fill;

                            // Remember the WizardPage so we can use it later
                            CurrentSrType = xtp;

                            // Only the first checked button that holds a front-end page is
                            // installed.
                            break;
                        }
                    }
                }
            }
            else
            {
                // Any step other than the type page is the front-end page, which exists only once
                // a front end has been installed.
                Trace.Assert(CurrentSrType != null);

                // A cancelled exit leaves the page installed and CurrentSrType set.
                CurrentSrType.OnPageExit(e);
                if (e.Cancelled)
                    return;

                XenTabPage tabPage = CurrentSrType as XenTabPage;
                if (tabPage == null)
                    return;

                // Removing the page and clearing CurrentSrType lets the next pass through the type
                // page install a fresh choice.
                xenTabControlBody.Controls.Remove(tabPage);
                CurrentSrType = null;
            }
        }

        #endregion

        private void NewSRWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            TheSRWizard = null;
        }

        #region Event handlers

        protected override void buttonFinish_Click(object sender, EventArgs e)
        {
            // If the pool or its master can no longer be resolved, the user is warned and base
            // finish runs without starting any action.
            XenModelObject<Pool> pool = Helpers.GetPoolOfOne(xenConnection);
            if (pool == null)
            {
                log.Error("New SR Wizard: Pool has disappeared");
                MessageBox.Show(this, string.Format(Messages.NEW_SR_CONNECTION_LOST, Helpers.GetName(xenConnection)),
                    Messages.XENCENTER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                base.buttonFinish_Click(sender, e);
                return;
            }

            XenModelObject<Host> host = xenConnection.Resolve(pool.Server.master);
            if (host == null)
            {
                log.Error("New SR Wizard: Master has disappeared");
                MessageBox.Show(this, string.Format(Messages.NEW_SR_CONNECTION_LOST, Helpers.GetName(xenConnection)),
                    Messages.XENCENTER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                base.buttonFinish_Click(sender, e);
                return;
            }

            // The front end gets a final exit call so it can validate or ask the user; a cancel
            // leaves the wizard open.
            WizardProgressEventArgs args = new WizardProgressEventArgs(true);
            CurrentSrType.OnPageExit(args);

            // User doesn't want to proceed
            if (args.Cancelled)
                return;

            AsyncAction action = null;
            string UUID = CurrentSrType.UUID;
            // The shown code treats a null result as no known SR using this UUID.
            XenModelObject<SR> presentInUseBy = Wizards.NewSRWizard_Pages.SrWizardHelpers.SrInUse(UUID);

            // No UUID means a new SR is created on the master; the shared flag is the negation of
            // the master's RestrictPoolAttachedStorage.
            if (String.IsNullOrEmpty(UUID))
            {
                action = new SrCreateAction(xenConnection, host,
                    CurrentSrType.SrName, CurrentSrType.Description,
                    CurrentSrType.Type, CurrentSrType.ContentType,
                    !host.Server.RestrictPoolAttachedStorage,
                    CurrentSrType.DeviceConfig);
            }
            else if (presentInUseBy == null)
            {
                // The prompt is skipped in automated test mode or when the front end turns it off;
                // its default button is No, so pressing Enter aborts.
                if (!Program.RunInAutomatedTestMode && CurrentSrType.ShowIntroducePrompt)
                {
                    DialogResult dr = MessageBox.Show(this, String.Format(Messages.NEWSR_MULTI_POOL_WARNING, UUID), Text,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (dr != DialogResult.Yes)
                        return;
                }

                action = new SrIntroduceAction(xenConnection, UUID,
                    CurrentSrType.SrName, CurrentSrType.Description,
                    CurrentSrType.Type, CurrentSrType.ContentType,
                    !host.Server.RestrictPoolAttachedStorage,
                    CurrentSrType.DeviceConfig);
            }
            else
            {
                // An SR with this UUID that is still attached blocks the operation with an error.
                if (!presentInUseBy.Server.IsDetached)
                {
                    MessageBox.Show(this, String.Format(Messages.STORAGE_IN_USE, presentInUseBy.Server.Name, Helpers.GetName(xenConnection)),
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (presentInUseBy.Connection == xenConnection)
                {
                    // A detached SR on this same connection is reattached rather than introduced.
                    if (!Program.RunInAutomatedTestMode && CurrentSrType.ShowReattachWarning)
                    {
                        DialogResult dr = MessageBox.Show(this, String.Format(Messages.NEWSR_MULTI_POOL_WARNING, presentInUseBy.Server.Name), Text,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        if (dr != DialogResult.Yes)
                            return;
                    }

                    action = new SrReattachAction(presentInUseBy, CurrentSrType.SrName, CurrentSrType.Description, CurrentSrType.DeviceConfig);
                }
                else
                {
                    // A detached SR known on another connection is introduced here after the user
                    // confirms; OK is the default button.
                    if (!Program.RunInAutomatedTestMode)
                    {
                        DialogResult dr = MessageBox.Show(this, String.Format(Messages.ALREADY_ATTACHED_ELSEWHERE, presentInUseBy.Server.Name,
                            Helpers.GetName(presentInUseBy.Connection), Helpers.GetName(xenConnection)), Text,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        if (dr != DialogResult.OK)
                            return;
                    }

                    action = new SrIntroduceAction(xenConnection, UUID,
                        CurrentSrType.SrName, CurrentSrType.Description,
                        CurrentSrType.Type, CurrentSrType.ContentType,
                        !host.Server.RestrictPoolAttachedStorage,
                        CurrentSrType.DeviceConfig);
                }
            }

            if (action == null)
                return;

            // Introduce actions get a block-style bar, create and reattach a marquee.
            ProgressBarStyle progressBarStyle = action is SrIntroduceAction ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
            using (var dlg = new ActionProgressDialog(action, progressBarStyle) { ShowCancel = true })
                dlg.ShowDialog(this);

            // If OnError returns true the wizard stays open so the user can change the settings;
            // otherwise it finishes as on success.
            if (!action.Succeeded)
            {
                if (CurrentSrType.OnError(action.Exception))
                    return;
            }
            base.buttonFinish_Click(sender, e);

            Program.MainWindow.BringToFront();
        }

        /// <summary>
        /// The SR type radio buttons sit in different containers, so they are
        /// kept mutually exclusive here. The blurb or the upsell panel is then
        /// shown for the selected type.
        /// This is the "CheckedChanged" handler for all of the radio buttons.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton senderButton = sender as RadioButton;
            // Unchecking a button also raises this handler; those calls return here, so only the
            // newly checked button does the work below.
            if (senderButton == null || !senderButton.Checked)
                return;

            // Each button unchecked here re-enters this handler and leaves at the early return
            // above.
            foreach (RadioButton button in radioButtons)
            {
                if (button != senderButton)
                    button.Checked = false;
            }

            ISrFrontend xtp = senderButton.Tag as ISrFrontend;
            if (xtp == null)
                return;

            // An enhanced type under a restricting licence shows the upsell panel instead of the
            // blurb and disables Next.
            if (xtp.IsEnhancedSR && Helpers.FeatureForbidden(xenConnection, Host.RestrictStorageChoices)) //licence not sufficient and new SR we are attempting to create is enhanced
            {
                UpsellPanel.Visible = true;
                SRBlurb.Visible = false;
                upsellPage1.HideIcon();
                upsellPage1.SetAllTexts(String.Empty, Messages.UPSELL_BLURB_ENHANCEDSR,
                    InvisibleMessages.UPSELL_LEARNMOREURL_ENHANCEDSR,
                    InvisibleMessages.UPSELL_BUYURL);

                buttonNext.Enabled = false;
            }
            else //normal SR
            {
                SRBlurb.Visible = true;
                UpsellPanel.Visible = false;
                SRBlurb.Controls.Clear();

                // Ordinary types show the front end's blurb and enable Next.
                SRBlurb.Text = xtp.FrontendBlurb;
                buttonNext.Enabled = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // If we're making a new SR, make sure we only show valid options
            if (sr == null)
            {
                // unless hidden objects are to be shown,
                // hide the radio buttons whose SM is hidden
                if (!Properties.Settings.Default.ShowHiddenVMs)
                {
                    foreach (RadioButton r in radioButtons)
                    {
                        var page = r.Tag as ISrFrontend;

                        if (page == null)
                            continue;

                        // The SM is looked up by the front end's Type string; if none is found the
                        // button stays visible.
                        var sm = XenAPI.SM.GetByType(xenConnection, page.Type.ToString());

                        if (sm != null && sm.IsHidden)
                            r.Visible = false;
                    }
                }
                // For a new SR nothing else is restricted; the rest of this method only handles an
                // existing SR.
                return;
            }

            RadioButton first_valid = null;

            // Checking at this point so that all necessary Tag initialization
            // is done before trying to just enable one item.
            foreach (RadioButton r in radioButtons)
            {
                ISrFrontend page = r.Tag as ISrFrontend;

                if (page != null)
                {
                    // Non-matching types are disabled. Every match is checked in turn, and each
                    // check unchecks the previous one through the handler, so with two matches the
                    // later one ends up checked, MatchingFrontends is 2 and the user picks on the
                    // type page.
                    if (page.Type.ToString() != sr.Server.type)
                    {
                        r.Enabled = false;
                    }
                    else
                    {
                        // Select and jump to the correct SR type page
                        r.Checked = true;
                        MatchingFrontends++;

                        if (first_valid == null)
                            first_valid = r;
                    }
                }
            }

            // With no matching front end the wizard reports the SR's type and closes.
            if (MatchingFrontends <= 0)
            {
                MessageBox.Show(this, String.Format(Messages.CANNOT_FIND_SR_WIZARD_TYPE, sr.Server.type),
                    Messages.XENCENTER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
            else if (MatchingFrontends == 1)
            {
                // With exactly one match it is checked and NextStep moves on, which installs its
                // page through WizardProgress_LeavingStep; AllowPrevious then keeps the user from
                // returning because MatchingFrontends is 1.
                Trace.Assert(first_valid != null);
                first_valid.Checked = true;
                wizardProgress.NextStep();
            }
        }

        #endregion

        /// <summary>
        /// Releases the designer components before the base class disposes the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container for components that need disposing; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private XenTabPage xenTabPageChooseSrType;
        private System.Windows.Forms.Label labelISOlibrary;
        public System.Windows.Forms.RadioButton cifsISORadioButton;
        public System.Windows.Forms.RadioButton nfsISORadioButton;
        public System.Windows.Forms.RadioButton IScsiRadioButton;
        public System.Windows.Forms.RadioButton NfsRadioButton;
        public System.Windows.Forms.RadioButton EquallogicRadioButton;
        private System.Windows.Forms.Label labelVirtualDiskStorage;
        public System.Windows.Forms.RadioButton NetAppRadioButton;
        private XenAdmin.Controls.ToolTipContainer toolTipContainerNetapp;
        private XenAdmin.Controls.ToolTipContainer FibreChannelToolTipContainer;
        public System.Windows.Forms.RadioButton FibreChannelRadioButton;
        private XenTabPage xenTabPageSrTypePlaceholder;
        private XenAdmin.Controls.ToolTipContainer EqualLogicToolTipContainer;
        private System.Windows.Forms.Label SRBlurb;
        private System.Windows.Forms.Label labelEnhanced;
        private System.Windows.Forms.Panel UpsellPanel;
        private XenAdmin.Controls.UpsellPage upsellPage1;
        private System.Windows.Forms.PictureBox pictureBoxUpsell;

        /// <summary>
        /// Builds the controls. The NetApp, FibreChannel and EqualLogic buttons start inside
        /// tooltip containers and are moved out by RemoveFromToolTip when the host allows them.
        /// NfsRadioButton starts checked, and all seven buttons share RadioButton_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewSRWizard));
            this.xenTabPageChooseSrType = new XenTabPage();
            this.pictureBoxUpsell = new System.Windows.Forms.PictureBox();
            this.UpsellPanel = new System.Windows.Forms.Panel();
            this.upsellPage1 = new XenAdmin.Controls.UpsellPage();
            this.NfsRadioButton = new System.Windows.Forms.RadioButton();
            this.labelEnhanced = new System.Windows.Forms.Label();
            this.IScsiRadioButton = new System.Windows.Forms.RadioButton();
            this.nfsISORadioButton = new System.Windows.Forms.RadioButton();
            this.cifsISORadioButton = new System.Windows.Forms.RadioButton();
            this.toolTipContainerNetapp = new XenAdmin.Controls.ToolTipContainer();
            this.NetAppRadioButton = new System.Windows.Forms.RadioButton();
            this.FibreChannelToolTipContainer = new XenAdmin.Controls.ToolTipContainer();
            this.FibreChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.EqualLogicToolTipContainer = new XenAdmin.Controls.ToolTipContainer();
            this.EquallogicRadioButton = new System.Windows.Forms.RadioButton();
            this.SRBlurb = new System.Windows.Forms.Label();
            this.labelISOlibrary = new System.Windows.Forms.Label();
            this.labelVirtualDiskStorage = new System.Windows.Forms.Label();
            this.xenTabPageSrTypePlaceholder = new XenTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).BeginInit();
            this.xenTabControlBody.SuspendLayout();
            this.xenTabPageComplete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XSHelpButton)).BeginInit();
            this.xenTabPageChooseSrType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpsell)).BeginInit();
            this.UpsellPanel.SuspendLayout();
            this.toolTipContainerNetapp.SuspendLayout();
            this.FibreChannelToolTipContainer.SuspendLayout();
            this.EqualLogicToolTipContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxWizard
            // 
            resources.ApplyResources(this.pictureBoxWizard, "pictureBoxWizard");
            // 
            // xenTabControlBody
            // 
            this.xenTabControlBody.Controls.Add(this.xenTabPageSrTypePlaceholder);
            this.xenTabControlBody.Controls.Add(this.xenTabPageChooseSrType);
            resources.ApplyResources(this.xenTabControlBody, "xenTabControlBody");
            this.xenTabControlBody.SelectedIndex = 2;
            this.xenTabControlBody.SelectedTab = this.xenTabPageChooseSrType;
            this.xenTabControlBody.Controls.SetChildIndex(this.xenTabPageChooseSrType, 0);
            this.xenTabControlBody.Controls.SetChildIndex(this.xenTabPageSrTypePlaceholder, 0);
            this.xenTabControlBody.Controls.SetChildIndex(this.xenTabPageComplete, 0);
            // 
            // xenTabPageComplete
            // 
            resources.ApplyResources(this.xenTabPageComplete, "xenTabPageComplete");
            // 
            // labelWizard
            // 
            resources.ApplyResources(this.labelWizard, "labelWizard");
            // 
            // textBoxComplete
            // 
            resources.ApplyResources(this.textBoxComplete, "textBoxComplete");
            this.textBoxComplete.TabStop = false;
            // 
            // XSHelpButton
            // 
            resources.ApplyResources(this.XSHelpButton, "XSHelpButton");
            // 
            // xenTabPageChooseSrType
            // 
            resources.ApplyResources(this.xenTabPageChooseSrType, "xenTabPageChooseSrType");
            this.xenTabPageChooseSrType.Controls.Add(this.pictureBoxUpsell);
            this.xenTabPageChooseSrType.Controls.Add(this.UpsellPanel);
            this.xenTabPageChooseSrType.Controls.Add(this.NfsRadioButton);
            this.xenTabPageChooseSrType.Controls.Add(this.labelEnhanced);
            this.xenTabPageChooseSrType.Controls.Add(this.IScsiRadioButton);
            this.xenTabPageChooseSrType.Controls.Add(this.nfsISORadioButton);
            this.xenTabPageChooseSrType.Controls.Add(this.cifsISORadioButton);
            this.xenTabPageChooseSrType.Controls.Add(this.toolTipContainerNetapp);
            this.xenTabPageChooseSrType.Controls.Add(this.FibreChannelToolTipContainer);
            this.xenTabPageChooseSrType.Controls.Add(this.EqualLogicToolTipContainer);
            this.xenTabPageChooseSrType.Controls.Add(this.SRBlurb);
            this.xenTabPageChooseSrType.Controls.Add(this.labelISOlibrary);
            this.xenTabPageChooseSrType.Controls.Add(this.labelVirtualDiskStorage);
            this.xenTabPageChooseSrType.Name = "xenTabPageChooseSrType";
            // 
            // pictureBoxUpsell
            // 
            resources.ApplyResources(this.pictureBoxUpsell, "pictureBoxUpsell");
            this.pictureBoxUpsell.Image = global::XenAdmin.Properties.Resources.upsell_16;
            this.pictureBoxUpsell.InitialImage = null;
            this.pictureBoxUpsell.Name = "pictureBoxUpsell";
            this.pictureBoxUpsell.TabStop = false;
            // 
            // UpsellPanel
            // 
            this.UpsellPanel.Controls.Add(this.upsellPage1);
            resources.ApplyResources(this.UpsellPanel, "UpsellPanel");
            this.UpsellPanel.Name = "UpsellPanel";
            // 
            // upsellPage1
            // 
            resources.ApplyResources(this.upsellPage1, "upsellPage1");
            this.upsellPage1.Name = "upsellPage1";
            // 
            // NfsRadioButton
            // 
            resources.ApplyResources(this.NfsRadioButton, "NfsRadioButton");
            this.NfsRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.NfsRadioButton.Checked = true;
            this.NfsRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.NfsRadioButton.Name = "NfsRadioButton";
            this.NfsRadioButton.TabStop = true;
            this.NfsRadioButton.UseVisualStyleBackColor = false;
            this.NfsRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // labelEnhanced
            // 
            resources.ApplyResources(this.labelEnhanced, "labelEnhanced");
            this.labelEnhanced.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelEnhanced.Name = "labelEnhanced";
            // 
            // IScsiRadioButton
            // 
            resources.ApplyResources(this.IScsiRadioButton, "IScsiRadioButton");
            this.IScsiRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.IScsiRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.IScsiRadioButton.Name = "IScsiRadioButton";
            this.IScsiRadioButton.UseVisualStyleBackColor = false;
            this.IScsiRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // nfsISORadioButton
            // 
            resources.ApplyResources(this.nfsISORadioButton, "nfsISORadioButton");
            this.nfsISORadioButton.BackColor = System.Drawing.Color.Transparent;
            this.nfsISORadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nfsISORadioButton.Name = "nfsISORadioButton";
            this.nfsISORadioButton.UseVisualStyleBackColor = false;
            this.nfsISORadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // cifsISORadioButton
            // 
            resources.ApplyResources(this.cifsISORadioButton, "cifsISORadioButton");
            this.cifsISORadioButton.BackColor = System.Drawing.Color.Transparent;
            this.cifsISORadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cifsISORadioButton.Name = "cifsISORadioButton";
            this.cifsISORadioButton.UseVisualStyleBackColor = false;
            this.cifsISORadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // toolTipContainerNetapp
            // 
            this.toolTipContainerNetapp.Controls.Add(this.NetAppRadioButton);
            resources.ApplyResources(this.toolTipContainerNetapp, "toolTipContainerNetapp");
            this.toolTipContainerNetapp.Name = "toolTipContainerNetapp";
            // 
            // NetAppRadioButton
            // 
            resources.ApplyResources(this.NetAppRadioButton, "NetAppRadioButton");
            this.NetAppRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.NetAppRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.NetAppRadioButton.Name = "NetAppRadioButton";
            this.NetAppRadioButton.UseVisualStyleBackColor = false;
            this.NetAppRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // FibreChannelToolTipContainer
            // 
            this.FibreChannelToolTipContainer.Controls.Add(this.FibreChannelRadioButton);
            resources.ApplyResources(this.FibreChannelToolTipContainer, "FibreChannelToolTipContainer");
            this.FibreChannelToolTipContainer.Name = "FibreChannelToolTipContainer";
            // 
            // FibreChannelRadioButton
            // 
            resources.ApplyResources(this.FibreChannelRadioButton, "FibreChannelRadioButton");
            this.FibreChannelRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.FibreChannelRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FibreChannelRadioButton.Name = "FibreChannelRadioButton";
            this.FibreChannelRadioButton.UseVisualStyleBackColor = false;
            this.FibreChannelRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // EqualLogicToolTipContainer
            // 
            this.EqualLogicToolTipContainer.Controls.Add(this.EquallogicRadioButton);
            resources.ApplyResources(this.EqualLogicToolTipContainer, "EqualLogicToolTipContainer");
            this.EqualLogicToolTipContainer.Name = "EqualLogicToolTipContainer";
            // 
            // EquallogicRadioButton
            // 
            resources.ApplyResources(this.EquallogicRadioButton, "EquallogicRadioButton");
            this.EquallogicRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.EquallogicRadioButton.ForeColor = System.Drawing.SystemColors.WindowText;
            this.EquallogicRadioButton.Name = "EquallogicRadioButton";
            this.EquallogicRadioButton.UseVisualStyleBackColor = false;
            this.EquallogicRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // SRBlurb
            // 
            resources.ApplyResources(this.SRBlurb, "SRBlurb");
            this.SRBlurb.AutoEllipsis = true;
            this.SRBlurb.Name = "SRBlurb";
            // 
            // labelISOlibrary
            // 
            resources.ApplyResources(this.labelISOlibrary, "labelISOlibrary");
            this.labelISOlibrary.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelISOlibrary.Name = "labelISOlibrary";
            // 
            // labelVirtualDiskStorage
            // 
            resources.ApplyResources(this.labelVirtualDiskStorage, "labelVirtualDiskStorage");
            this.labelVirtualDiskStorage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelVirtualDiskStorage.Name = "labelVirtualDiskStorage";
            // 
            // xenTabPageSrTypePlaceholder
            // 
            resources.ApplyResources(this.xenTabPageSrTypePlaceholder, "xenTabPageSrTypePlaceholder");
            this.xenTabPageSrTypePlaceholder.Name = "xenTabPageSrTypePlaceholder";
            // 
            // NewSRWizard
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "NewSRWizard";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).EndInit();
            this.xenTabControlBody.ResumeLayout(false);
            this.xenTabPageComplete.ResumeLayout(false);
            this.xenTabPageComplete.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XSHelpButton)).EndInit();
            this.xenTabPageChooseSrType.ResumeLayout(false);
            this.xenTabPageChooseSrType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpsell)).EndInit();
            this.UpsellPanel.ResumeLayout(false);
            this.UpsellPanel.PerformLayout();
            this.toolTipContainerNetapp.ResumeLayout(false);
            this.toolTipContainerNetapp.PerformLayout();
            this.FibreChannelToolTipContainer.ResumeLayout(false);
            this.FibreChannelToolTipContainer.PerformLayout();
            this.EqualLogicToolTipContainer.ResumeLayout(false);
            this.EqualLogicToolTipContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
