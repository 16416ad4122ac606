using System.Drawing;
using System.Windows.Forms;
using XenAdmin.Model;

namespace XenAdmin.Controls
{
    /// <summary>
    /// A heading with the name of the object a panel shows.
    /// </summary>
    public class HeaderPanel : UserControl
    {
        private readonly Label label = new Label();

        public HeaderPanel()
        {
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            Controls.Add(label);
        }

        public IXenModelObject XenModelObject
        {
            set { label.Text = value == null ? "" : value.GetName(); }
        }
    }
}
