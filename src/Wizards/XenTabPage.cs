using System.Windows.Forms;

namespace XenAdmin.Wizards
{
    /// <summary>
    /// A step of a wizard: Text is the step's name, AccessibleDescription the page's heading.
    /// </summary>
    public class XenTabPage : TabPage
    {
    }
}
