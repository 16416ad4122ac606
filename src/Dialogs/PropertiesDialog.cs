/*
 * Shows one tab per edit page for a single model object; the only page added is high availability,
 * and only for pools. OK first checks every changed page and stops at the first invalid one,
 * showing its messages and saving nothing. Only then does it save each changed page through its
 * own asynchronous action. Closing the form by any route calls Cleanup on every page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Model;
using XenAdmin.SettingsPanels;

namespace XenAdmin.Dialogs
{
    /// <summary>
    /// The properties of an object, one tab per edit page; OK saves the pages that changed.
    /// </summary>
    public class PropertiesDialog : Form
    {
        private readonly IXenModelObject xenModelObject;
        /// <summary>
        /// Kept in tab order, and validation and saving walk it in that order.
        /// </summary>
        private readonly List<IEditPage> pages = new List<IEditPage>();

        public PropertiesDialog(IXenModelObject xenModelObject)
        {
            this.xenModelObject = xenModelObject;
            InitializeComponent();
            Text = string.Format(Messages.PROPERTIES_TITLE, xenModelObject.GetName());
            if (xenModelObject is XenModelObject<Pool>)
                AddPage(new HAEditPage(), Messages.HIGH_AVAILABILITY);
        }

        private void AddPage(IEditPage page, string text)
        {
            TabPage tab = new TabPage(text);
            // Each page must also be a Control, or this cast throws.
            Control control = (Control)page;
            control.Dock = DockStyle.Fill;
            tab.Controls.Add(control);
            PagesTabControl.TabPages.Add(tab);
            page.XenModelObject = xenModelObject;
            pages.Add(page);
        }

        /// <summary>
        /// Saves each changed page that is valid: with the object locked, the page writes its edits
        /// into Local, then an action saves Local and runs the page's delegate, and unlocks.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            foreach (IEditPage page in pages)
            {
                // Unchanged pages are not validated.
                if (page.HasChanged && !page.ValidToSave)
                {
                    page.ShowLocalValidationMessages();
                    return;
                }
            }

            // Reached only when every changed page is valid, so no save starts unless all of them
            // can.
            foreach (IEditPage page in pages)
            {
                if (!page.HasChanged)
                    continue;
                // Locked before the page writes its edits into Local.
                xenModelObject.Locked = true;
                // SaveSettings is evaluated here as an argument, so it runs after the object is
                // locked and before the save action is created.
                DelegatedAsyncAction.SaveChanges(xenModelObject, Messages.SAVING_PROPERTIES, page.SaveSettings());
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs whether the dialog closed through OK or through cancel.
            foreach (IEditPage page in pages)
                page.Cleanup();
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        public TabControl PagesTabControl;
        public Button OkButton;
        public Button CloseButton;
        private FlowLayoutPanel ButtonPanel;

        private void InitializeComponent()
        {
            this.PagesTabControl = new TabControl();
            this.OkButton = new Button();
            this.CloseButton = new Button();
            this.ButtonPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // PagesTabControl
            // 
            this.PagesTabControl.Dock = DockStyle.Fill;
            this.PagesTabControl.Name = "PagesTabControl";
            // 
            // OkButton, CloseButton
            // 
            this.OkButton.Name = "OkButton";
            this.OkButton.Text = Messages.OK;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            this.CloseButton.DialogResult = DialogResult.Cancel;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Text = Messages.CANCEL;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.AutoSize = true;
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.ButtonPanel.Controls.Add(this.CloseButton);
            this.ButtonPanel.Controls.Add(this.OkButton);
            // 
            // PropertiesDialog
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new Size(480, 320);
            this.Controls.Add(this.PagesTabControl);
            this.Controls.Add(this.ButtonPanel);
            this.Name = "PropertiesDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
