#if devTeam
using System.Windows.Forms;
using XenAdmin.Actions;

namespace XenAdmin.Tests
{
    public class EnableTemplateDisplay : TickTest
    {
        protected override bool RunTest()
        {
            if (AutomatedTests.MainWindow.templatesToolStripMenuItem1.Checked)
            {
                AutomatedTests.logMessage = "Built-in templates already enabled. Nothing to do.";
                return true;
            }

            AutomatedTests.DoClick(AutomatedTests.MainWindow, "templatesToolStripMenuItem1_Click");
            return true;
        }

    }
}
#endif
