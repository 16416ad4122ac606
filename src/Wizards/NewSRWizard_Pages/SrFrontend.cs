/*
 * Builds one new-SR wizard page from an SR type, a content type and a list of device-config keys
 * with labels. The page has name and description boxes, then one text box per key, in a two-column
 * table. Every edit calls the supplied updateButtons delegate so the wizard can ask EnableFinish
 * again, which needs the name and each key filled. Moving forwards off the page probes the server
 * with the trimmed device-config values: the returned UUID is stored, while a Failure is shown and
 * cancels the move.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Network;

namespace XenAdmin.Wizards.NewSRWizard_Pages
{
    /// <summary>
    /// The page that every SR type shares: name, description and the device-config fields of its
    /// type. Leaving it forwards probes the location: an SR found there gives the UUID.
    /// </summary>
    public class SrFrontend : XenTabPage, ISrFrontend
    {
        private readonly XenConnection connection;
        private readonly MethodInvoker updateButtons;
        private readonly SR.SRTypes type;
        private readonly string contentType;
        private readonly string blurb;
        private readonly bool enhanced;
        private readonly TextBox NameTextBox = new TextBox();
        private readonly TextBox DescriptionTextBox = new TextBox();
        /// <summary>
        /// Keyed by device-config key. DeviceConfig and EnableFinish read only these boxes, not the
        /// name or description.
        /// </summary>
        private readonly Dictionary<string, TextBox> fields = new Dictionary<string, TextBox>();
        /// <summary>
        /// Starts empty and is replaced by whatever SR.probe returns when the page is left
        /// forwards.
        /// </summary>
        private string uuid = "";

        /// <summary>
        /// Fields are pairs of device-config key and label; a key ending in "password" is masked.
        /// </summary>
        public SrFrontend(XenConnection connection, MethodInvoker updateButtons, SR.SRTypes type, string contentType,
            string blurb, bool enhanced, string defaultName, params string[] keysAndLabels)
        {
            this.connection = connection;
            this.updateButtons = updateButtons;
            this.type = type;
            this.contentType = contentType;
            this.blurb = blurb;
            this.enhanced = enhanced;
            Text = Messages.NEWSR_LOCATION;
            AccessibleDescription = Messages.NEWSR_LOCATION_HEADING;
            NameTextBox.Text = defaultName;

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Top;
            layout.AutoSize = true;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow(layout, Messages.NAME, NameTextBox);
            AddRow(layout, Messages.DESCRIPTION, DescriptionTextBox);
            // Steps two items at a time, so ("target", label, "username", label) gives two rows. A
            // repeated key keeps only its last box in fields, though both rows are shown.
            for (int i = 0; i < keysAndLabels.Length; i += 2)
            {
                TextBox box = new TextBox();
                box.Name = keysAndLabels[i];
                // Masks boxes for keys such as "password" and "cifspassword". The test is
                // case-sensitive and looks only at the end of the key.
                box.UseSystemPasswordChar = keysAndLabels[i].EndsWith("password");
                fields[keysAndLabels[i]] = box;
                AddRow(layout, keysAndLabels[i + 1], box);
            }
            Controls.Add(layout);
        }

        private void AddRow(TableLayoutPanel layout, string label, TextBox box)
        {
            // RowCount serves as the next row index, so rows stack in call order: name at 0,
            // description at 1, then the fields.
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowCount);
            box.Dock = DockStyle.Fill;
            // Any keystroke in any row lets the wizard recompute its buttons.
            box.TextChanged += delegate { updateButtons(); };
            layout.Controls.Add(box, 1, layout.RowCount);
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowCount++;
        }

        public string UUID
        {
            get { return uuid; }
            set { uuid = value; }
        }

        public string SrName
        {
            get { return NameTextBox.Text; }
            set { NameTextBox.Text = value; }
        }

        public string Description
        {
            get { return DescriptionTextBox.Text; }
        }

        public SR.SRTypes Type
        {
            get { return type; }
        }

        public string ContentType
        {
            get { return contentType; }
        }

        public Dictionary<string, string> DeviceConfig
        {
            get
            {
                // Built afresh on each read from the current trimmed box texts, so a returned
                // dictionary doesn't follow later edits.
                Dictionary<string, string> config = new Dictionary<string, string>();
                foreach (KeyValuePair<string, TextBox> field in fields)
                    config[field.Key] = field.Value.Text.Trim();
                return config;
            }
        }

        public string FrontendBlurb
        {
            get { return blurb; }
        }

        public bool IsEnhancedSR
        {
            get { return enhanced; }
        }

        public bool ShowIntroducePrompt
        {
            get { return true; }
        }

        public bool ShowReattachWarning
        {
            get { return true; }
        }

        public void OnPageShow(WizardProgressEventArgs e)
        {
        }

        public void OnPageExit(WizardProgressEventArgs e)
        {
            // Going back skips the probe, so the user can return to earlier pages without a valid
            // location.
            if (!e.IsForwardsTransition)
                return;
            try
            {
                // The result becomes the UUID the wizard reads. The probe uses the connection's
                // session and passes the enum name of the type as the SR type string.
                uuid = SR.probe(connection.Session, DeviceConfig, type.ToString());
            }
            catch (Failure f)
            {
                MessageBox.Show(FindForm(), f.Message, FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the wizard on this page so the fields can be corrected.
                e.Cancelled = true;
            }
        }

        public bool EnableNext()
        {
            return false;
        }

        public bool EnablePrevious()
        {
            return true;
        }

        /// <summary>
        /// Finish needs a name and every field filled in.
        /// </summary>
        public bool EnableFinish()
        {
            // Trimmed, so a name of only spaces counts as empty. The description is not checked.
            if (NameTextBox.Text.Trim() == "")
                return false;
            foreach (TextBox box in fields.Values)
                if (box.Text.Trim() == "")
                    return false;
            return true;
        }

        public bool OnError(Exception exception)
        {
            // With no exception there is nothing to show, so false tells the wizard not to stay
            // open for it.
            if (exception == null)
                return false;
            MessageBox.Show(FindForm(), exception.Message, FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }
    }
}
