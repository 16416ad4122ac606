/*
 * Two checks around the template import wizard. One launches the wizard from the main window after
 * confirming that the selected tree node resolves to an object whose server object is a host. The
 * other compares the open wizard's progress steps with an expected list of captions. Both return
 * true after a single call.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using XenAdmin;
using XenAdmin.Model;
using XenAPI;
using XenAdmin.Wizards;
using XenAdmin.Controls;
using XenAdmin.Actions;

namespace XenAdmin.Tests
{
    public class ImportTemplateWizardPaneList : TickTest
    {

        protected override bool RunTest()
        {
            if (ImportVMWizard.TheImportVMWizard == null)
            {
                AutomatedTests.Fail("Import Template Wizard is not up!");
            }

            AutomatedTests.log.Debug("VMOpsTestProvider: Checking panes of Import Template Wizard.");
            AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);
            if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count != ImportTemplateWizardSteps.Length)
            {
                AutomatedTests.Fail("Incorrect number of panes in the Import Template wizard. Expected - " + ImportTemplateWizardSteps.Length + ", Actual - " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count);
            }
            for (int i = 0; i < ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count; i++)
            {
                // Comparison is by position and by exact, case-sensitive text, so reordering or
                // renaming a step fails the check.
                if (!ImportTemplateWizardSteps[i].Equals(ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[i].Text))
                {
                    AutomatedTests.Fail("Incorrect tab at index " + i + " Expected - " + ImportTemplateWizardSteps[i] + ", Actual " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[i].Text);
                }
            }

            return true;
        }

        /// <summary>
        /// Expected step captions in display order; the count check uses this array's length, so
        /// adding a pane means adding its caption here.
        /// </summary>
        internal static string[] ImportTemplateWizardSteps = { "Import source", "Home server", "Storage", "Network", "Finish" };
    }

    public class LaunchImportTemplateWizard : TickTest
    {
        protected override bool RunTest()
        {
            IXenModelObject obj = AutomatedTests.MainWindow.GetXenModelObject(AutomatedTests.Tree.SelectedNode);

            // A null lookup result and any non-host server object both fail the check.
            if (obj == null || !(obj.ServerXenObject is Host))
            {
                AutomatedTests.Fail("Could not find host to import Template to!");
            }

            AutomatedTests.capture(AutomatedTests.MainWindow);
            AutomatedTests.DoClick(AutomatedTests.MainWindow, "ImportTemplateToolStripMenuItem_Click");

            return true;
        }
    }
}
