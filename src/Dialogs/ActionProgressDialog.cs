using System;
using System.Drawing;
using System.Windows.Forms;

namespace XenAdmin.Dialogs
{
    /// <summary>
    /// Runs an action once shown, with its title and a progress bar, and closes when it completes.
    /// </summary>
    public class ActionProgressDialog : Form
    {
        private readonly Actions.Action action;
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button cancelButton = new Button();

        public ActionProgressDialog(Actions.Action action, ProgressBarStyle style)
        {
            this.action = action;
            Text = action.Title;
            ClientSize = new Size(360, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            progressBar.Style = style;
            progressBar.Bounds = new Rectangle(12, 16, 336, 20);
            cancelButton.Text = Messages.CANCEL;
            cancelButton.Bounds = new Rectangle(273, 52, 75, 25);
            cancelButton.Visible = false;
            cancelButton.Click += delegate { Close(); };
            Controls.Add(progressBar);
            Controls.Add(cancelButton);
        }

        /// <summary>
        /// Whether the dialog can be closed before the action completes.
        /// </summary>
        public bool ShowCancel
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            action.Completed += delegate { Program.Invoke(this, Close); };
            action.RunAsync();
        }
    }
}
