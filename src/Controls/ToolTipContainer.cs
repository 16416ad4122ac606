using System.Windows.Forms;

namespace XenAdmin.Controls
{
    /// <summary>
    /// Holds a control and shows a tooltip for it, which a disabled control cannot show itself.
    /// </summary>
    public class ToolTipContainer : UserControl
    {
        private readonly ToolTip toolTip = new ToolTip();

        public void SetToolTip(string text)
        {
            toolTip.IsBalloon = false;
            toolTip.ToolTipTitle = "";
            toolTip.ToolTipIcon = ToolTipIcon.None;
            toolTip.SetToolTip(this, text);
        }

        public void SetToolTip(string title, string text, bool balloon, ToolTipIcon icon)
        {
            toolTip.IsBalloon = balloon;
            toolTip.ToolTipTitle = title;
            toolTip.ToolTipIcon = icon;
            toolTip.SetToolTip(this, text);
        }

        public void RemoveAll()
        {
            toolTip.RemoveAll();
        }
    }
}
