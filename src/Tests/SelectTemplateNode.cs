/*
 * Selects the tree node named by the template parameter and fails when nothing ends up selected.
 */
using XenAdmin.Model;
using System;
using System.Windows.Forms;
using XenAdmin.Actions;
using XenAPI;
using XenAdmin.Controls;
using XenAdmin;

namespace XenAdmin.Tests
{
    public class SelectTemplateNode : TickTest
    {
        protected override bool RunTest()
        {
            // Find name of test template.
            String name = AutomatedTests.GetParameterValue("template", "Windows Vista");

            VirtualTreeNode tempNode = AutomatedTests.findNodeWithName(name);
            AutomatedTests.Tree.SelectedNode = tempNode;
            AutomatedTests.Tree.Refresh();

            // Checked after the assignment, so a name lookup that returned null shows up here as
            // no selection.
            if (AutomatedTests.Tree.SelectedNode == null)
            {
                AutomatedTests.Fail("VMOpsTestProvider: Could not find test Template");
            }

            return true;
        }
    }
}
