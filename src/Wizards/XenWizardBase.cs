/*
 * Base form for wizards on one connection. Subclasses add XenTabPages to the body tab control and
 * to wizardProgress.Steps. The Previous and Next buttons step wizardProgress, whose EnteringStep
 * event selects the page and sets its heading, button states and focus. Finish goes through a
 * virtual handler that closes the form by default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Wizards
{
    /// <summary>
    /// A wizard of one connection: the steps down the side, the page's heading above, the pages,
    /// and Previous, Next, Finish and Cancel.
    /// </summary>
    public class XenWizardBase : Form
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected readonly XenConnection xenConnection;

        public XenWizardBase(XenConnection connection, IXenModelObject xenModelObject)
        {
            xenConnection = connection;
            InitializeComponent();
            wizardProgress.EnteringStep += WizardProgress_EnteringStep;
            wizardProgress.LeavingStep += WizardProgress_LeavingStep;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // No step change raises EnteringStep for the first page, so it is raised here by hand
            // once the form is visible.
            WizardProgress_EnteringStep(wizardProgress, new WizardProgressEventArgs(true));
        }

        /// <summary>
        /// When this evaluates true the Next button is enabled.
        /// </summary>
        protected virtual bool AllowNextStep()
        {
            // Subclasses add their own conditions on top, as NewVMNetworkWizard does with its
            // network choice.
            return !wizardProgress.IsLastStep;
        }

        protected virtual void WizardProgress_EnteringStep(object sender, WizardProgressEventArgs e)
        {
            xenTabControlBody.SelectedTab = wizardProgress.CurrentStepTabPage;
            labelWizard.Text = wizardProgress.CurrentStepTabPage.AccessibleDescription;
            buttonPrevious.Enabled = !wizardProgress.IsFirstStep;
            buttonNext.Enabled = AllowNextStep();
            // Finish is enabled only on the last step, and Previous everywhere except the first.
            buttonFinish.Enabled = wizardProgress.IsLastStep;
            // Only direct children of the page are searched, not controls nested inside panels.
            FocusFirstControl(wizardProgress.CurrentStepTabPage.Controls);
        }

        protected virtual void WizardProgress_LeavingStep(object sender, WizardProgressEventArgs e)
        {
        }

        /// <summary>
        /// Runs the action under a progress dialog; a failure is shown and the wizard stays open.
        /// </summary>
        protected bool RunAction(Actions.Action action)
        {
            // ShowDialog returns only when the dialog closes, and Succeeded and Exception are read
            // after that.
            using (Dialogs.ActionProgressDialog dialog = new Dialogs.ActionProgressDialog(action, ProgressBarStyle.Marquee))
                dialog.ShowDialog(this);
            if (!action.Succeeded)
                MessageBox.Show(this, action.Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return action.Succeeded;
        }

        protected virtual void buttonFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Focuses the first control, in tab order, that can take the focus.
        /// </summary>
        protected void FocusFirstControl(Control.ControlCollection controls)
        {
            Control first = null;
            foreach (Control c in controls)
            {
                // The strict less-than keeps the earlier control when two share a TabIndex. For
                // example, TabIndex 2, 0, 0 selects the first control with 0.
                if (c.CanSelect && (first == null || c.TabIndex < first.TabIndex))
                    first = c;
            }
            if (first != null)
                first.Focus();
        }

        #region Windows Form Designer generated code

        protected PictureBox pictureBoxWizard;
        protected Label labelWizard;
        protected WizardProgress2 wizardProgress;
        protected TabControl xenTabControlBody;
        protected XenTabPage xenTabPageComplete;
        protected TextBox textBoxComplete;
        protected PictureBox XSHelpButton;
        protected Button buttonPrevious;
        protected Button buttonNext;
        protected Button buttonFinish;
        protected Button buttonCancel;

        /// <summary>
        /// Wires Previous and Next to wizardProgress, and Finish to the virtual buttonFinish_Click
        /// so subclasses can override it. The body tab control's fixed one-pixel tab strip leaves
        /// page switching to SelectedTab.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxWizard = new PictureBox();
            this.labelWizard = new Label();
            this.wizardProgress = new WizardProgress2();
            this.xenTabControlBody = new TabControl();
            this.xenTabPageComplete = new XenTabPage();
            this.textBoxComplete = new TextBox();
            this.XSHelpButton = new PictureBox();
            this.buttonPrevious = new Button();
            this.buttonNext = new Button();
            this.buttonFinish = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // pictureBoxWizard
            // 
            this.pictureBoxWizard.Location = new Point(12, 12);
            this.pictureBoxWizard.Name = "pictureBoxWizard";
            this.pictureBoxWizard.Size = new Size(32, 32);
            // 
            // labelWizard
            // 
            this.labelWizard.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.labelWizard.Location = new Point(50, 16);
            this.labelWizard.Name = "labelWizard";
            this.labelWizard.Size = new Size(560, 24);
            // 
            // wizardProgress
            // 
            this.wizardProgress.Location = new Point(12, 56);
            this.wizardProgress.Name = "wizardProgress";
            this.wizardProgress.Size = new Size(150, 380);
            // 
            // xenTabControlBody
            // 
            this.xenTabControlBody.Appearance = TabAppearance.FlatButtons;
            this.xenTabControlBody.ItemSize = new Size(0, 1);
            this.xenTabControlBody.SizeMode = TabSizeMode.Fixed;
            this.xenTabControlBody.Location = new Point(170, 50);
            this.xenTabControlBody.Name = "xenTabControlBody";
            this.xenTabControlBody.Size = new Size(500, 390);
            this.xenTabControlBody.Controls.Add(this.xenTabPageComplete);
            // 
            // xenTabPageComplete
            // 
            this.xenTabPageComplete.Controls.Add(this.textBoxComplete);
            this.xenTabPageComplete.Name = "xenTabPageComplete";
            this.xenTabPageComplete.Text = Messages.WIZARD_FINISH_STEP;
            this.xenTabPageComplete.AccessibleDescription = Messages.WIZARD_FINISH_HEADING;
            // 
            // textBoxComplete
            // 
            this.textBoxComplete.Dock = DockStyle.Fill;
            this.textBoxComplete.Multiline = true;
            this.textBoxComplete.Name = "textBoxComplete";
            this.textBoxComplete.ReadOnly = true;
            // 
            // XSHelpButton
            // 
            this.XSHelpButton.Location = new Point(12, 450);
            this.XSHelpButton.Name = "XSHelpButton";
            this.XSHelpButton.Size = new Size(16, 16);
            // 
            // buttonPrevious, buttonNext, buttonFinish, buttonCancel
            // 
            this.buttonPrevious.Location = new Point(350, 448);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Text = Messages.WIZARD_PREVIOUS;
            this.buttonPrevious.Click += delegate { wizardProgress.PreviousStep(); };
            this.buttonNext.Location = new Point(430, 448);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Text = Messages.WIZARD_NEXT;
            this.buttonNext.Click += delegate { wizardProgress.NextStep(); };
            this.buttonFinish.Location = new Point(510, 448);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Text = Messages.WIZARD_FINISH;
            this.buttonFinish.Click += delegate(object sender, EventArgs e) { buttonFinish_Click(sender, e); };
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(590, 448);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = Messages.CANCEL;
            this.buttonCancel.Click += delegate { Close(); };
            // 
            // XenWizardBase
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(680, 480);
            this.Controls.Add(this.pictureBoxWizard);
            this.Controls.Add(this.labelWizard);
            this.Controls.Add(this.wizardProgress);
            this.Controls.Add(this.xenTabControlBody);
            this.Controls.Add(this.XSHelpButton);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Name = "XenWizardBase";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
