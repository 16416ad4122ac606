/*
 * Lays out an icon, a bold title, a blurb and two links. SetAllTexts fills in the texts and stores
 * each link's address in its Tag. A link is shown only when its address is non-empty, and clicking
 * it opens that address with Process.Start.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XenAdmin.Controls
{
    /// <summary>
    /// Says that the licence does not allow a feature, with links to learn more and to buy where
    /// there are addresses for them.
    /// </summary>
    public class UpsellPage : UserControl
    {
        /// <summary>
        /// Whether the upsell icon may be shown beside restricted features.
        /// </summary>
        public static bool AllowUpsellIcon = true;

        private readonly PictureBox icon = new PictureBox();
        private readonly Label title = new Label();
        private readonly Label blurb = new Label();
        private readonly LinkLabel learnMore = new LinkLabel();
        private readonly LinkLabel buy = new LinkLabel();

        public UpsellPage()
        {
            icon.Image = Properties.Resources.upsell_16;
            icon.Size = new Size(16, 16);
            icon.Dock = DockStyle.Left;
            title.Dock = DockStyle.Top;
            title.Font = new Font(Font, FontStyle.Bold);
            blurb.Dock = DockStyle.Fill;
            learnMore.Text = Messages.UPSELL_LEARN_MORE;
            learnMore.Dock = DockStyle.Bottom;
            buy.Text = Messages.UPSELL_BUY;
            buy.Dock = DockStyle.Bottom;
            // The address is read from Tag at click time, so a later SetAllTexts changes where the
            // link goes without rewiring the handler.
            learnMore.LinkClicked += delegate { System.Diagnostics.Process.Start((string)learnMore.Tag); };
            buy.LinkClicked += delegate { System.Diagnostics.Process.Start((string)buy.Tag); };
            // WinForms docks controls starting from the end of the collection. Putting the
            // Fill-docked blurb first lets it take only the space the edge-docked controls leave.
            Controls.AddRange(new Control[] { blurb, title, learnMore, buy, icon });
        }

        public void HideIcon()
        {
            icon.Visible = false;
        }

        public void SetAllTexts(string titleText, string blurbText, string learnMoreUrl, string buyUrl)
        {
            title.Text = titleText;
            blurb.Text = blurbText;
            learnMore.Tag = learnMoreUrl;
            // A null or empty address hides its link, so the click handler never starts an empty
            // address.
            learnMore.Visible = !string.IsNullOrEmpty(learnMoreUrl);
            buy.Tag = buyUrl;
            buy.Visible = !string.IsNullOrEmpty(buyUrl);
        }
    }
}
