/*
 * Drives the virtual machine (VM) and template parts of the main window as automated UI tests.
 * GetTestList publishes thirty test entries that name the static Test methods below. Each method
 * acts on the tree, tabs, wizards and menus through the shared AutomatedTests state. Long
 * operations are polling state machines: the first call checks preconditions, starts the operation
 * and sets AutomatedTests.testActive. Later calls that find that marker poll power state, tree
 * node counts or an async action until they succeed, fail or time out. Wizard tests fill in one
 * pane per call, indexed by AutomatedTests.WizardStep, and compare pane titles against the static
 * step arrays.
 */
using System;
using System.IO;
using System.Windows.Forms;

using XenAPI;
using XenAdmin.Network;
using XenAdmin.Core;
using System.Diagnostics;
using XenAdmin.Wizards;
using XenAdmin.Wizards.NewVMWizard_Pages;
using XenAdmin.Wizards.ImportVMWizard_Pages;
using XenAdmin.Dialogs;
using XenAdmin.Model;
using XenAdmin.Actions;
using XenAdmin.Tests;

namespace XenAdmin
{
    /// <summary>
    /// Exposes these tests through ITestProvider. Every member except GetTestList is static, so
    /// anything that must survive from one polling pass to the next lives in the static fields
    /// below or in AutomatedTests, never in an instance. Several tests read and write the same
    /// AutomatedTests fields (testActive, WizardStep, WizardCompleted, activeAction). Only one test
    /// can be mid-run at a time, and a test must clear its marker through ClearTestState, Pass or
    /// Fail before another can start.
    /// </summary>
    class VMOpsTestProvider : ITestProvider
    {
        /// <summary>
        /// Sub-state of the migrate test. Once the relocate drop-down has been opened it holds
        /// "Waiting for dynamic menu", and only while it holds that value does a polling pass
        /// search MainWindow.targetHosts for the target. Nothing in this class resets it, so after
        /// the first migration it keeps that value for the rest of the process.
        /// </summary>
        private static string _TestMigrateVMState = "";
        /// <summary>
        /// Tree node count, including all subtrees, taken when the VM import starts. A later pass
        /// treats a larger count as the cue to look for the imported VM by name. Example: 20 nodes
        /// at the start and 21 after the import lands, so the name lookup runs on that pass.
        /// </summary>
        private static int _TestAutoImportVMNodeCount = 0;
        /// <summary>
        /// Latch for the reboot test. It is set once the VM has been seen Halted, and the test
        /// passes only on a Running state seen after that. A VM that never reports Halted between
        /// two polls cannot pass. It is reset to false each time a reboot is started.
        /// </summary>
        private static bool TestRebootVM_HaltedSeen = false;
        /// <summary>
        /// Node count snapshot for CreateVM, taken on the first pass with the wizard up. It serves
        /// two checks: spotting that the new VM has been added, and, at timeout, telling a VM that
        /// appeared but never ran apart from one that never appeared.
        /// </summary>
        private static int _TestCreateVMNodeCount = 0;
        /// <summary>
        /// Node count snapshot for the template import; any rise above it triggers the search for
        /// the template node by name.
        /// </summary>
        private static int _TestImportTemplateNodeCount = 0;

        /// <summary>
        /// Pane titles for a standalone host, in wizard order. TestNewVMWizardPaneList compares
        /// them index by index with Steps[i].Text, and TestCreateVM indexes them with WizardStep to
        /// label context help. Reordering, adding or renaming a pane in the wizard means editing
        /// this list to match.
        /// </summary>
        internal static String[] AddVMWizardSteps = new String[] {   //The number and names of expected tabs
            "Template",
            "Name", 
            "Location",
            "CPU & Memory",
            "Virtual Disks",
            "Virtual Interfaces",
            "Finish"};

        /// <summary>
        /// Pool layout of the New VM wizard, with an extra Home Server pane at index 3. It is
        /// chosen when Helpers.IsPool reports the selected connection is a pool. It has eight
        /// entries against seven for a single host, so the count check alone already tells the two
        /// layouts apart.
        /// </summary>
        internal static String[] AddVMWizardIsPoolSteps = new String[]
        {
            "Template",
            "Name",
            "Location",
            "Home Server",
            "CPU & Memory",
            "Virtual Disks",
            "Virtual Interfaces",
            "Finish" 
        };

        /// <summary>
        /// Four import panes expected when use_registered_import is "false". Only
        /// TestImportVMWizardPaneList reads this list.
        /// </summary>
        internal static string[] ImportVMWizardSteps = new string[]
        {
            "File",
            "Home Server",
            "Storage",
            "Finish"
        };

        /// <summary>
        /// Five import panes expected when use_registered_import is "true". That is the default,
        /// because the parameter falls back to the string "true" wherever it is read.
        /// </summary>
        internal static string[] RegisteredImportVMWizardSteps = new string[]
        {
            "Import source",
            "Home server",
            "Storage",
            "Network",
            "Finish"
        };

        /// <summary>
        /// Expected panes when the import wizard is opened for a template, checked by
        /// TestImportTemplateWizardPaneList. The titles currently match
        /// RegisteredImportVMWizardSteps entry for entry, but the two lists are compared
        /// separately.
        /// </summary>
        internal static string[] ImportTemplateWizardSteps = new string[]
        {
            "Import source",
            "Home server",
            "Storage",
            "Network",
            "Finish"
        };

        #region ITestProvider Members

        /// <summary>
        /// Builds the catalogue of thirty tests. Each TestDefinition gives, in order: the test
        /// name, an empty string, this class's full name, the name of a static method below, the
        /// accepted parameter names, a list of other test names, a second list of test names or
        /// null, and a flag. The method-name string is the only link shown between an entry and its
        /// method, so renaming a method means editing the matching string here.
        /// </summary>
        public ITestDefinition[] GetTestList()
        {
            // The array has exactly 30 slots, matching indices 0 to 29 filled below. Adding a test
            // means enlarging it, otherwise the new assignment throws IndexOutOfRangeException.
            // Slots left unfilled would be returned as null entries.
            ITestDefinition[] testlist = new ITestDefinition[30];

            // Like the power-state tests further down, MigrateVM names SelectVMNode in its first
            // list and CreateVM in its second. TestMigrateVM rejects a null target, so the target
            // parameter is in practice required.
            testlist[0] = new TestDefinition(
                "MigrateVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestMigrateVM",
                // 2 params: VM name, Target Host name
                new string[] { "vm", "target" },
                new string[] { "SelectVMNode" },
                new string[] { "CreateVM" },
                true);

            // UninstallVM is the only VM-acting entry with a null second list. TestUninstallVM
            // needs the VM Halted and selected when it starts.
            testlist[1] = new TestDefinition(
                "UninstallVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestUninstallVM",
                new string[] { "vm" },
                new string[] { "SelectVMNode" },
                null,
                true);

            // AutoImportVM names AutoExportVM in its second list. Both default their filename to
            // AutomatedTests.test_export_filename, so an export followed by an import with no
            // parameters reuses the same file.
            testlist[2] = new TestDefinition(
                "AutoImportVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestAutoImportVM",
                // 3 params: VM name, import file/URL, sr_name
                new string[] { "vm", "filename", "sr_name" },
                new string[] { "ImportVMWizardPaneList" },
                new
                    string[] { "AutoExportVM" },
                true);

            // The import wizard entries chain through their first lists: CancelImportVMWizard
            // names ImportVMWizardPaneList, which names LaunchImportVMWizard, which names
            // SelectHostNode. These entries take no parameters and pass false as the flag.
            testlist[3] = new TestDefinition(
                "CancelImportVMWizard",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestCancelImportVMWizard",
                new string[] { },
                new string[] { "ImportVMWizardPaneList" },
                null,
                false);

            // Checks the pane titles of whichever import wizard LaunchImportVMWizard opened. It
            // takes no parameters of its own but reads use_registered_import at run time.
            testlist[4] = new TestDefinition(
                "ImportVMWizardPaneList",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestImportVMWizardPaneList",
                new string[] { },
                new string[] { "LaunchImportVMWizard" },
                null,
                false);

            // The launch step names SelectHostNode because TestLaunchImportVMWizard fails unless a
            // host node is selected.
            testlist[5] = new TestDefinition(
                "LaunchImportVMWizard",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestLaunchImportVMWizard",
                new string[] {},
                new string[] { "SelectHostNode" },
                null,
                false);

            // AutoExportVM names no tests in its first list and ShutdownVM in its second. This
            // matches TestAutoExportVM's rule that the VM must be Halted before the export starts,
            // and its own tree lookup by name instead of a prior selection.
            testlist[6] = new TestDefinition(
                "AutoExportVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestAutoExportVM",
                new string[] { "vm", "filename" },
                new string[] { },
                new string[] {"ShutdownVM"},
                true);

            // RebootVM names CreateVM, which ends with the VM Running, the state TestRebootVM
            // requires before it clicks anything.
            testlist[7] = new TestDefinition(
                "RebootVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestRebootVM",
                new string[] { "vm"},
                new string[] { "SelectVMNode" },
                new string[] {"CreateVM"},
                true);

            // ShutdownVM needs a Running VM, which CreateVM leaves behind; in sequence mode a VM
            // already Halted is accepted as nothing to do.
            testlist[8] = new TestDefinition(
                "ShutdownVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestShutdownVM",
                new string[] { "vm"},
                new string[] { "SelectVMNode" },
                new string[] { "CreateVM" },
                true);

            // ResumeVM names SuspendVM in its second list, since TestResumeVM acts only on a
            // Suspended VM.
            testlist[9] = new TestDefinition(
                "ResumeVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestResumeVM",
                new string[] { "vm" },
                new string[] { "SelectVMNode" },
                new string[] { "SuspendVM" },
                true);

            // SuspendVM, like ShutdownVM, needs a Running VM and names CreateVM.
            testlist[10] = new TestDefinition(
                "SuspendVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestSuspendVM",
                new string[] { "vm" },
                new string[] { "SelectVMNode" },
                new string[] {"CreateVM"},
                true);

            // SelectVMStorageTab takes no parameters and acts on whatever VM SelectVMNode left
            // selected.
            testlist[11] = new TestDefinition(
                "SelectVMStorageTab",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestSelectVMStorageTab",
                new string[] { },
                new string[] { "SelectVMNode" },
                new string[] { "CreateVM" },
                true);

            // StartVM names ShutdownVM, since TestStartVM acts only on a Halted VM.
            testlist[12] = new TestDefinition(
                "StartVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestStartVM",
                new string[] { "vm" },
                new string[] { "SelectVMNode" },
                new string[] { "ShutdownVM" },
                true);

            // The first parameter entry is a sentence rather than a name. TestCreateVM also reads
            // vm, mem_value, cpu_value, install_repo, os_params, vm_desc and affinity, none of
            // which appear in this list.
            testlist[13] = new TestDefinition(
                "CreateVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestCreateVM",
                new string[] { 
                    "The following are old parameters and may not work for all options",
                    "test_os",
                    "os_iso"
                },
                new string[] { "NewVMWizardPaneList" },
                new string[] { "AddServer" },
                true);

            // Pane check for the New VM wizard, reached through LaunchNewVMWizard; it picks the
            // host or pool layout at run time.
            testlist[14] = new TestDefinition(
                "NewVMWizardPaneList",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestNewVMWizardPaneList",
                new string[] { },
                new string[] { "LaunchNewVMWizard" },
                null,
                false);

            // LaunchNewVMWizard names SelectHostNode, although TestLaunchNewVMWizard also accepts
            // a selected pool.
            testlist[15] = new TestDefinition(
                "LaunchNewVMWizard",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestLaunchNewVMWizard",
                new string[] {},
                new string[] { "SelectHostNode" },
                null,
                false);

            // ExportVM lists no parameters and no other tests. At run time TestExportVM still
            // reads vm and filename, falling back to the defaults from AutomatedTests.
            testlist[16] = new TestDefinition(
                "ExportVM",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestExportVM",
                new string[] { },
                new string[] { },
                null,
                false);

            // SelectVMConsoleTab switches tabs only and takes no parameters; SwitchToVNC and
            // UndockConsole build on it.
            testlist[17] = new TestDefinition(
                "SelectVMConsoleTab",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestSelectVMConsoleTab",
                new string[] { },
                new string[] { "SelectVMNode" },
                null,
                true);

            // SwitchToVNC and UndockConsole both name SelectVMConsoleTab, because they fail unless
            // the Console tab is the selected tab when they run.
            testlist[18] = new TestDefinition(
                "SwitchToVNC",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestSwitchToVNC",
                new string[] { "vm" },
                new string[] { "SelectVMConsoleTab" },
                new string[] { "CreateVM" },
                true);

            // UndockConsole reads the vm parameter at run time even though its parameter list is
            // empty.
            testlist[19] = new TestDefinition(
                "UndockConsole",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestUndockConsole",
                new string[] { },
                new string[] { "SelectVMConsoleTab" },
                null,
                false);

            // MinimiseConsole names UndockConsole, because it fails unless the active console
            // already has an undocked form.
            testlist[20] = new TestDefinition(
                "MinimiseConsole",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestMinimiseConsole",
                new string[] { "vm" },
                new string[] { "UndockConsole" },
                new string[] { "CreateVM" },
                true);

            // VerifyPausedVNC asks the VNC panel about the selected VM and takes one pass; it does
            // not poll.
            testlist[21] = new TestDefinition(
                "VerifyPausedVNC",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestVerifyPausedVNC",
                new string[] { "vm" },
                new string[] { "SelectVMNode" },
                new string[] { "CreateVM" },
                true);

            // SetVMGeneralProperties declares nine parameters, but TestSetVMGeneralProperties
            // reads none of them and only clears the test state.
            testlist[22] = new TestDefinition(
                "SetVMGeneralProperties",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestSetVMGeneralProperties",
                new string[] { "vm", "prop_vm_name", "prop_vm_desc", "prop_vm_mem", "prop_vm_vcpu", "prop_vm_vcpu_priority", "prop_vm_autostart", "prop_vm_bootparams", "prop_vm_bootorder" },
                new string[] { "SelectVMGeneralTab" },
                new string[] { "CreateVM" },
                true);

            // Template tests read the template parameter, defaulting to
            // AutomatedTests.test_template_name, instead of vm. ExportTemplate names
            // SelectTemplateNode in its first list.
            testlist[23] = new TestDefinition(
                "ExportTemplate",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestExportTemplate",
                new string[] { "template", "filename" },
                new string[] { "SelectTemplateNode"},
                new string[] { "AddServer" },
                true);

            // ImportTemplate follows the same chain shape as the VM import:
            // ImportTemplateWizardPaneList, then LaunchImportTemplateWizard, then SelectHostNode.
            testlist[24] = new TestDefinition(
                "ImportTemplate",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestImportTemplate",
                new string[] { "template", "filename", "sr_name" },
                new string[] { "ImportTemplateWizardPaneList" },
                new
                    string[] { "AddServer" },
                true);

            // Cancels the template import wizard after its panes have been checked; it takes no
            // parameters.
            testlist[25] = new TestDefinition(
                "CancelImportTemplateWizard",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestCancelImportTemplateWizard",
                new string[] { },
                new string[] { "ImportTemplateWizardPaneList" },
                null,
                false);

            // Checks the template import panes against ImportTemplateWizardSteps.
            testlist[26] = new TestDefinition(
                "ImportTemplateWizardPaneList",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestImportTemplateWizardPaneList",
                new string[] { },
                new string[] { "LaunchImportTemplateWizard" },
                null,
                false);

            // Launching needs a selected host; TestLaunchImportTemplateWizard rejects any other
            // node type.
            testlist[27] = new TestDefinition(
                "LaunchImportTemplateWizard",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestLaunchImportTemplateWizard",
                new string[] {},
                new string[] { "SelectHostNode" },
                null,
                false);

            // SelectTemplateNode and EnableTemplateDisplay name no other tests in either list.
            testlist[28] = new TestDefinition(
                "SelectTemplateNode",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestSelectTemplateNode",
                new string[] {},
                new string[] { },
                null,
                false);

            // Makes the templates menu item checked; in sequence mode an already checked item is
            // treated as done.
            testlist[29] = new TestDefinition(
                "EnableTemplateDisplay",
                "",
                typeof(VMOpsTestProvider).FullName,
                "TestEnableTemplateDisplay",
                new string[] { },
                new string[] { },
                null,
                false);

            // Every one of the 30 slots has been assigned at this point, so callers never see a
            // null entry.
            return testlist;
        }

        /// <summary>
        /// Migrates the selected VM to the host named by the target parameter. The first pass
        /// validates the selection and opens the relocate drop-down. Later passes, recognised by
        /// testActive "MigrateVM", click the matching target menu item. The test finishes once the
        /// VM's parent tree node has text equal to the target and the VM is Running. The
        /// parent-text comparison assumes the VM node sits directly under its host's node.
        /// </summary>
        public static void TestMigrateVM(object sender, EventArgs args)
        {
            // Two minutes, counted through AutomatedTests.TestTimeout, and applied only on passes
            // where the VM is not yet under the target.
            const long timeoutMillisecs = 120000;   // 2 minutes timeout

            string testVMName = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
            // The target defaults to null; a null target is rejected on the first pass before
            // anything is clicked.
            string targetHost = AutomatedTests.GetParameterValue("target", null);
            //Set the test module name to the currently migrating VM name
            AutomatedTests.testModule = testVMName + "->" + targetHost;

            // Fetched before branching so the polling branch and the first-pass checks both see
            // the node that is selected at this moment.
            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            // Polling branch: entered on every call after the drop-down has been opened.
            if (AutomatedTests.testActive == "MigrateVM")
            {
                // Polling assumes the VM stays selected. If the selection moved to a non-VM node,
                // the result cannot be judged and the test fails.
                if (obj != null && obj.ServerXenObject is VM)                   // If VM is selected
                {
                    // If VM parent node is target server, test is complete
                    if (AutomatedTests.TheTree.SelectedNode.Parent.Text.Equals(targetHost))
                    {
                        // Under the target but not yet Running falls through to NextLoop, so the
                        // test keeps polling until the power state reaches Running.
                        VM vmref = (VM)obj.ServerXenObject;
                        if (vmref.power_state == vm_power_state.Running)
                        {
                            // The message records both names, e.g. "Verified that VM 'vm1' is in
                            // Running state on 'hostB' ."
                            AutomatedTests.logMessage = "Verified that VM '" + testVMName + "' is in Running state on '" + targetHost + "' .";
                            AutomatedTests.ClearTestState();
                            return;
                        }
                    }
                    else 
                    {
                        //Fail the test if it has timed out
                        if (AutomatedTests.TestTimeout(timeoutMillisecs))
                            return;
                        // Check for target server nodes and click if found
                        if (_TestMigrateVMState == "Waiting for dynamic menu")
                        {
                            // Stays null until the relocate menu has filled it; until then this
                            // pass clicks nothing and the next pass tries again.
                            if (MainWindow.targetHosts != null)
                            {
                                for (int i = 0; i < MainWindow.targetHosts.Count; i++)
                                {
                                    // Each entry is cast to ToolStripMenuItem; an entry of another
                                    // type would throw InvalidCastException here.
                                    ToolStripMenuItem targetMenuItem = (ToolStripMenuItem)MainWindow.targetHosts[i];
                                    // The comparison ignores case. The loop does not stop at the
                                    // first match and the state string is left unchanged, so the
                                    // search repeats on each pass until the VM shows up under the
                                    // target.
                                    if (targetMenuItem.Text.ToLower().Equals(targetHost.ToLower()))
                                    {
                                        targetMenuItem.PerformClick();
                                    }
                                }
                            }
                        }

                    }

                    // Reached on every polling pass that has not finished or timed out, whether or
                    // not a menu item was clicked.
                    AutomatedTests.NextLoop();
                }
                else
                    AutomatedTests.Fail("Node selection has changed...cannot determine test result!");

                // The polling branch always returns here, so the first-pass checks below never run
                // once the migration is under way.
                return;
            }

            // First pass: the checks below run in order, and any failure ends the test before the
            // relocate menu is touched.
            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("Test VM not selected.");
                return;
            }

            // The selection must resolve to a model object whose server object is a VM; a host,
            // pool or folder node fails here.
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
            }
            else if (targetHost == null)
            {
                // Without a target there is nothing to compare the parent node against, so the
                // test cannot start.
                AutomatedTests.Fail("No target specified for migration. Cannot perform test.");
            }
            else if (AutomatedTests.TheTree.SelectedNode.Parent.Text.Equals(targetHost))
            {
                // When the VM already sits under the target host, sequence mode logs a note and
                // moves on, while a standalone run fails because no migration could be observed.
                if (AutomatedTests.InSequenceMode)
                    AutomatedTests.logMessage = "NOTE: VM already on specified target host (" + targetHost + "). Nothing to do.";
                else
                    AutomatedTests.Fail("VM location not different from specified target. Cannot perform test.");

                AutomatedTests.log.Debug("VMOpsTestProvider: VM already on specified target host (" + targetHost + ")");
                // The state is cleared in both the note and the failure case, so a later test can
                // start.
                AutomatedTests.ClearTestState();
            }
            else
            {
                // Open relocate menu to trigger target server population
                AutomatedTests.TheMainWindow.relocateToolStripMenuItem.ShowDropDown();
                // The sub-state and the marker are set only after the drop-down has been opened,
                // so the next pass goes straight to the polling branch and looks for target items.
                _TestMigrateVMState = "Waiting for dynamic menu";
                AutomatedTests.testActive = "MigrateVM";
            }
        }

        /// <summary>
        /// Uninstalls the selected Halted VM together with its disks. The first pass clicks the
        /// uninstall menu handler and sets testActive. Each later pass confirms the delete dialog
        /// if it is showing, ticking DeleteDisksCheckBox first. The test ends when findNodeWithName
        /// no longer finds a node with the VM's name anywhere in the tree.
        /// </summary>
        public static void TestUninstallVM(object sender, EventArgs args)
        {
            // Two minutes for the VM to disappear from the tree after the uninstall has been
            // clicked.
            const long timeoutMillisecs = 120000;   // 2 minutes timeout
            string test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);

            // The lookup runs before branching, so a polling pass can tell from a null result that
            // the VM is gone.
            TreeNode testVMNode = AutomatedTests.findNodeWithName(test_vm_name);
            if (AutomatedTests.testActive == "UninstallVM")
            {
                // The confirmation dialog is reached through a static reference. While it is
                // non-null, each pass ticks delete-disks and clicks Continue through its handler,
                // so the disks are removed along with the VM.
                if (ConfirmVMDeleteDialog.TheConfirmVMDeleteDialog != null)
                {
                    ConfirmVMDeleteDialog.TheConfirmVMDeleteDialog.DeleteDisksCheckBox.Checked = true;
                    AutomatedTests.DoClick(ConfirmVMDeleteDialog.TheConfirmVMDeleteDialog, "ContinueButton_Click");
                }

                // While the VM is still in the tree, the test keeps waiting within the timeout.
                if (testVMNode != null)
                {
                    // Check for timeout.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;

                    // After NextLoop the method does not return, so control falls through to the
                    // first-pass checks below. The testActive check at the end keeps the uninstall
                    // from being clicked a second time.
                    AutomatedTests.NextLoop();
                }
                else
                {
                    // If VM no longer exists under the root, it has been destroyed successfully
                    AutomatedTests.ClearTestState();
                    return;
                }
            }

            // Reached on the first call and on waiting polling passes. On a polling pass a missing
            // or changed selection fails the test here.
            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("Test VM not selected.");
                return;
            }

            // The VM is taken from the current selection, not looked up by name, so SelectVMNode
            // must have selected it.
            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
                return;
            }

            // Uninstall is tested only from Halted; any other state fails instead of shutting the
            // VM down first.
            if (((VM)obj.ServerXenObject).power_state != vm_power_state.Halted)
            {
                AutomatedTests.Fail("Test VM is not in halted state. Cannot test uninstall.  State is " + ((VM)obj.ServerXenObject).power_state);
                return;
            }


            // Only a fresh run clicks the uninstall handler and sets the marker, which is what
            // lets polling passes fall through here harmlessly.
            if (AutomatedTests.testActive == null)
            {
                AutomatedTests.testActive = "UninstallVM";
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "uninstallToolStripMenuItem_Click");
            }
        }

        /// <summary>
        /// Fills in the already open import wizard with the vm, filename and sr_name parameters,
        /// then clicks Finish on the last pane. After that it polls the tree until a VM with the
        /// given name appears and reports Running. Each pass handles at most one pane: it fills the
        /// pane in, returns while Next is disabled, and otherwise clicks Next and advances
        /// WizardStep.
        /// </summary>
        public static void TestAutoImportVM(object sender, EventArgs args)
        {
            const long timeoutMillisecs = 1800000;   // 30 minutes timeout for export

            // The vm parameter names the VM expected after import. It is not typed into the
            // wizard; the name comes from the imported file.
            string test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
            string test_export_filename = AutomatedTests.GetParameterValue("filename", AutomatedTests.test_export_filename);
            string sr_name = AutomatedTests.GetParameterValue("sr_name", null);

            // Only a fresh run needs the wizard open. Once testActive is set, the wizard may
            // already have closed after Finish and polling goes on without it.
            if (AutomatedTests.testActive == null && ImportVMWizard.TheImportVMWizard == null)
            {
                AutomatedTests.Fail("Import VM Wizard is not up!");
                return;
            }

            if (AutomatedTests.testActive == "AutoImportVM")
            {
                //if the wizard has completed, start the timeout timer
                if (AutomatedTests.WizardCompleted)
                {
                    // The timeout is checked only after Finish has been clicked. Passes that
                    // return early while Next is disabled are not timed here, so a pane that never
                    // validates keeps the test waiting.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;
                }
                // GetNodeCount(true) counts every node including children. A rise above the
                // snapshot, e.g. 20 at the start and 21 now, means something was added, and only
                // then is the VM searched for by name.
                if (AutomatedTests.TheTree.GetNodeCount(true) > _TestAutoImportVMNodeCount)
                {
                    // Node was added, find it!
                    TreeNode testVMNode = AutomatedTests.findNodeWithName(test_vm_name);
                    // A grown tree without a node of that name fails at once, even though the
                    // increase could have come from a different object.
                    if (testVMNode == null)
                    {
                        AutomatedTests.Fail("Could not find test VM!");
                        return;
                    }

                    // The found node is selected so that GetXenModelObject reads the VM from the
                    // current selection, the same way the other tests do.
                    AutomatedTests.TheTree.SelectedNode = testVMNode;
                    AutomatedTests.TheTree.Refresh();
                    IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
                    
                    if (obj == null || !(obj.ServerXenObject is VM))
                    {
                        AutomatedTests.Fail("VM node not found!");
                        AutomatedTests.ClearTestState();
                        return;
                    }
                    else
                    {
                        VM vmref = (VM)obj.ServerXenObject;
                        // Only Running counts as success; an imported VM in any other state keeps
                        // the test polling until the timeout.
                        if ((obj.ServerXenObject is VM) && ((VM)obj.ServerXenObject).power_state == vm_power_state.Running)
                        {
                            // As the VM is imported with the 'start_paused' set to 'true', we should see the machine in a paused state
                            // Don't have a good way of getting to it and verifying that through the UI (yet). That needs to be a low level SDK test.
                            // Hence for now the pass/fail is basically decided by the finish button being clicked on the last wizard pane
                            // and tree view seeing the imported VM in the paused state. This has to change into something more robust.
                            // However - VMs seen as 'Running' signify that the test succeded
                            AutomatedTests.WizardStep = 0;
                            // The success message records the VM name and source file, and the
                            // debug log adds a timestamp.
                            AutomatedTests.logMessage = "VM " + test_vm_name + " successfully imported from " + test_export_filename;
                            AutomatedTests.log.Debug("VMOpsTestProvider: VM " + test_vm_name + " successfully imported from " + test_export_filename + " at " + DateTime.Now);
                            AutomatedTests.ClearTestState();
                            return;
                        }
                        else
                        {
                            // The VM exists but is not yet Running, so the next pass checks again.
                            AutomatedTests.NextLoop();
                        }
                    }
                }
                else
                {
                    // This means the node has neither been found in the tree,
                    // nor has timeout elapsed.
                    AutomatedTests.NextLoop();
                }
            }

            IXenModelObject serverO = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            // Runs whenever the wizard is open, including on polling passes, so pane driving and
            // polling share the same timer loop.
            if (ImportVMWizard.TheImportVMWizard != null)
            {
                // Set-up happens once: the file check, the node snapshot and the marker.
                if (AutomatedTests.testActive == null)
                {
                    // A missing source file fails before the snapshot is taken or any pane is
                    // touched.
                    if (!File.Exists(test_export_filename))
                    {
                        AutomatedTests.Fail("Source file for import does not exist at specified location : " + test_export_filename);
                        return;
                    }

                    // The snapshot is taken before any pane is filled, so the VM added after
                    // Finish shows up as a higher count.
                    _TestAutoImportVMNodeCount = AutomatedTests.TheTree.GetNodeCount(true);
                    AutomatedTests.testActive = "AutoImportVM";
                }

                AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);
                // The step Name is the pane control's name, which is what the branches below
                // match. The pane-list tests compare the visible Text title instead.
                AutomatedTests.log.Debug("VMOpsTestProvider: Importing VM ... TabPage name is " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name);
                // On the last index (Count - 1, e.g. 4 in the five-pane registered layout) Finish
                // is clicked instead of Next. WizardCompleted then switches on the timeout check
                // for later passes.
                if (AutomatedTests.WizardStep == ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count - 1)
                {
                    ImportVMWizard.TheImportVMWizard.buttonFinish.PerformClick();
                    AutomatedTests.WizardCompleted = true;
                    AutomatedTests.log.Debug("VMOpsTestProvider: Starting import of VM " + test_vm_name + " from " + test_export_filename + " at " + DateTime.Now);
                    // Will clear the test state from the timer loop when the import action completes

                }
                else
                {
                    // Pane handling keys on the control Name of the current step. A pane whose
                    // name matches none of these branches gets no input and Next is clicked right
                    // away.
                    if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("pathPicker")) // SelectExportPathPage
                    {
                        // fill in the URL
                        ImportVMWizard.TheImportVMWizard.pathPicker.PathTextBox.Text = test_export_filename;
                        // The picker is told this is a VM import. The template import test leaves
                        // this flag untouched.
                        ImportVMWizard.TheImportVMWizard.pathPicker.ImportTemplate = false;
                        ImportVMWizard.TheImportVMWizard.pathPicker.PathTextBox.Refresh();

                        // Don't proceed till the source is validated and next page allowed 
                        // - can check this only once here because if path is invalid, it will
                        //   still stay at this page and we will never be allowed to move on
                        //   so the program code waits at this point until the source is validated 
                        //   - but that also means we may never proceed, ie: loop goes on indefinitely.
                        if (!ImportVMWizard.TheImportVMWizard.buttonNext.Enabled)
                            return;
                    }
                    else if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("globalSelectHost1")) // SelectServerPage
                    {
                        // check to see if the 'Next' button has been enabled, ie: if we are done selecting the host
                        // If not, don't proceed - maybe because of a certificate check etc.
                        if (!ImportVMWizard.TheImportVMWizard.buttonNext.Enabled)
                            return;
                    }
                    else if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("SelectSRPage"))
                    {
                        // First select the required SR and set it in the SRListBox.
                        Object selectedSR = null;
                        // The Items collection is locked while it is scanned. The first item whose
                        // storage repository (SR) name equals sr_name, ignoring case, is selected.
                        // With no sr_name, or no match, the list keeps its current selection.
                        lock (ImportVMWizard.TheImportVMWizard.srPicker.srListBox.Items)
                        {
                            if (sr_name != null)
                            {
                                foreach (Object lbo in ImportVMWizard.TheImportVMWizard.srPicker.srListBox.Items)
                                {
                                    if (lbo != null)
                                    {
                                        // Non-null items are cast to SrPickerItem, and an item of
                                        // another type would throw InvalidCastException. The name
                                        // is read from the SR's server object.
                                        String this_sr_name = ((SrPickerItem)lbo).TheSR.Server.name_label;
                                        if (this_sr_name.ToLower().Equals(sr_name.ToLower()))
                                        {
                                            selectedSR = lbo;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Selecting and refreshing happen inside the lock, so the list is not
                            // rescanned between the search and the selection.
                            if (selectedSR != null)
                            {
                                ImportVMWizard.TheImportVMWizard.srPicker.srListBox.SelectedItem = selectedSR;
                                ImportVMWizard.TheImportVMWizard.srPicker.srListBox.Refresh();
                            }
                        }
                        // don't progress till next button is enabled.
                        if (!ImportVMWizard.TheImportVMWizard.buttonNext.Enabled)
                            return;
                    }
                    else if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("SelectNetworksPage"))
                    {
                        // The network pane is left at its defaults; the pass only waits until Next
                        // is enabled.
                        if(!ImportVMWizard.TheImportVMWizard.buttonNext.Enabled)
                            return;
                    }
                    // Next is clicked and WizardStep advanced together, so WizardStep matches the
                    // pane index only as long as each click actually moves the wizard on.
                    ImportVMWizard.TheImportVMWizard.buttonNext.PerformClick();
                    AutomatedTests.WizardStep++;
                }
            }
        }

        /// <summary>
        /// Cancels an open import wizard. The first root node of the tree must have at least one
        /// child, taken as a connected pool or host; if it has none, or the wizard is not open, the
        /// test fails.
        /// </summary>
        public static void TestCancelImportVMWizard(object sender, EventArgs args)
        {
            if (AutomatedTests.TheTree.Nodes[0].Nodes.Count == 0)
            {
                AutomatedTests.Fail("No pool or host available. Cannot proceed with this test!");
            }
            else
            {
                if (ImportVMWizard.TheImportVMWizard != null)
                {
                    // The wizard is captured before Cancel so the record shows its last state.
                    AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);
                    ImportVMWizard.TheImportVMWizard.buttonCancel.PerformClick();
                    AutomatedTests.ClearTestState();
                }
                else
                {
                    AutomatedTests.Fail("Import VM Wizard is not up!");
                }
            }
        }

        /// <summary>
        /// Checks the import wizard's panes. The pane count must equal the length of the list
        /// chosen by use_registered_import, and then each Steps[i].Text must equal the entry at i.
        /// The first mismatch fails and returns, so at most one failure is reported. A pool
        /// connection is only logged and does not change the expected list.
        /// </summary>
        public static void TestImportVMWizardPaneList(object sender, EventArgs args)
        {
            if (ImportVMWizard.TheImportVMWizard == null)
            {
                AutomatedTests.Fail("Import VM Wizard is not up!");
                return;
            }
            AutomatedTests.log.Debug("VMOpsTestProvider: Checking panes of Import VM Wizard.");
            AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);

            bool isPool = Helpers.IsPool(AutomatedTests.TheMainWindow.SelectedXenConnection);
            // bool.Parse accepts only "True" or "False" in any letter case, with surrounding
            // whitespace. Any other text, such as "yes", throws FormatException.
            bool useRegisteredImport = bool.Parse(AutomatedTests.GetParameterValue("use_registered_import", "true"));
            if (isPool)
            {
                AutomatedTests.log.Debug("VMOpsTestProvider: TestImportVMWizardPaneList unexpectedly detected a master server (isPool == true) ");
                AutomatedTests.log.Debug("VMOpsTestProvider: Was the environment incorrectly setup for this test?");
                AutomatedTests.log.Debug("VMOpsTestProvider: Executing pane list count test for pool environment.");
            }
            if (useRegisteredImport) 
                AutomatedTests.log.Debug("VMOpsTestProvider: VM Import to be performed using the external 'registered' import mechanism.");

            // Example: with the default "true", five panes are expected, and a wizard showing four
            // fails here before any title is compared. Passing this check also keeps the title
            // loop inside both the wizard's steps and the expected array.
            if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count != (useRegisteredImport ? RegisteredImportVMWizardSteps.Length : ImportVMWizardSteps.Length))
            {
                AutomatedTests.Fail("Incorrect number of panes in the Import VM wizard. Expected - " + (
                    useRegisteredImport ? RegisteredImportVMWizardSteps.Length : ImportVMWizardSteps.Length) + 
                    ", Actual - " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count);
                return;
            }
            // The same flag picks the title list, so count and titles are always checked against
            // one layout.
            String[] thelist = useRegisteredImport ? RegisteredImportVMWizardSteps : ImportVMWizardSteps;
            for (int i = 0; i < ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count; i++)
            {
                if (!thelist[i].Equals(ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[i].Text))
                {
                    AutomatedTests.Fail("Incorrect tab at index " + i +
                        " Expected - " + thelist[i] + ", Actual " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[i].Text);
                    return;
                }
            }
            // The state is cleared only when every title matched; both failure paths return before
            // this line.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Starts an import from a selected host. With use_registered_import true, the default, it
        /// opens the import file through Process.Start, so the shell launches whatever is
        /// associated with that file type. Otherwise it clicks the main window's import menu
        /// handler. The test state is cleared in every case, even after a missing-file failure.
        /// </summary>
        public static void TestLaunchImportVMWizard(object sender, EventArgs args)
        {
            bool useRegisteredImport = bool.Parse(AutomatedTests.GetParameterValue("use_registered_import", "true"));
            string importFile = AutomatedTests.GetParameterValue("filename", AutomatedTests.test_export_filename);

            IXenModelObject serverO = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            // Only a Host selection is accepted; a pool node fails here, unlike
            // TestLaunchNewVMWizard, which also accepts Pool.
            if (serverO == null || !(serverO.ServerXenObject is Host))
            {
                AutomatedTests.Fail("Could not find host to import VM to!");
                return;
            }
            else
            {
                // The main window is captured before the import is launched.
                AutomatedTests.capture(AutomatedTests.TheMainWindow);
            }

            if (useRegisteredImport)
            {
                if (File.Exists(importFile))
                {
                    // Process.Start with a file path uses shell execution, so the file's
                    // registered association opens it, not this process.
                    Process.Start(importFile);
                }
                else
                {
                    AutomatedTests.Fail("Could not find VM file to import!");
                }
            }
            else
            {
                // Non-registered mode goes through the main window's import handler, which the
                // pane-list test expects to show four panes.
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "ImportVmToolStripMenuItem_Click");
            }
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Exports the named Halted VM to the filename path with ExportVmAction. The first pass
        /// deletes any existing file at that path, starts the action asynchronously and stores it
        /// in AutomatedTests.activeAction. Later passes wait for IsCompleted and then pass only if
        /// the file now exists. Deleting first matters: a leftover file from an earlier run would
        /// otherwise satisfy the existence check.
        /// </summary>
        public static void TestAutoExportVM(object sender, EventArgs args)
        {
            // Thirty minutes, applied only while the export action is still running.
            const long timeoutMillisecs = 1800000;   // 30 minutes timeout for export

            string test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
            string test_export_filename = AutomatedTests.GetParameterValue("filename", AutomatedTests.test_export_filename);

            if (AutomatedTests.testActive == "AutoExportVM")
            {
                //if action is started, check for completion
                //do timeout check only after newly started action is completed
                //i.e: in next loop.
                if (AutomatedTests.activeAction != null && !AutomatedTests.activeAction.IsCompleted)
                {
                    // The timeout counts only while the action is incomplete; a finished action is
                    // judged on the next branch instead.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;
                    AutomatedTests.NextLoop();
                }
                else if (AutomatedTests.activeAction.IsCompleted)
                {
                    // Success is judged by the file's presence alone; the action's Succeeded flag
                    // is not read here, unlike in action_Completed.
                    if (System.IO.File.Exists(test_export_filename))
                    {
                        AutomatedTests.logMessage = "VM " + test_vm_name + " successfully exported to " + test_export_filename;
                        AutomatedTests.log.Debug("VMOpsTestProvider: VM " + test_vm_name + " successfully exported to " + test_export_filename + " at " + DateTime.Now);
                    }
                    else
                    {
                        AutomatedTests.Fail("Could not find exported file at specified location " + test_export_filename);
                    }
                    // Reached on both outcomes, so the marker is cleared whether the file was
                    // found or not.
                    AutomatedTests.ClearTestState();
                    return;
                }
            }


            // From here on, we are either starting the test or 
            // waiting for an action to complete
            TreeNode selectedNode = AutomatedTests.findNodeWithName(test_vm_name);
            
            // The VM is found by name anywhere in the tree, so this test does not depend on a
            // prior SelectVMNode step.
            if (selectedNode == null)
            {
                AutomatedTests.Fail("VMOpsTestProvider: Could not find VM to be exported!");
                return;
            }

            // Selecting the found node keeps the tree's selection consistent with the VM being
            // exported for any test that follows.
            AutomatedTests.TheTree.SelectedNode = selectedNode;
            AutomatedTests.TheTree.Refresh();

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(selectedNode);

            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
                return;
            }

            // Export requires Halted; the test fails rather than shutting the VM down.
            if (((VM)obj.ServerXenObject).power_state != vm_power_state.Halted)
            {
                AutomatedTests.Fail("VMOpsTestProvider: Test VM is not in halted state. State is " + ((VM)obj.ServerXenObject).power_state);
                return;
            }

            // Only a fresh run starts the export. A polling pass that is still waiting falls
            // through to the lookups above and stops here.
            if (AutomatedTests.testActive == null)
            {
                XenModelObject<VM> vmObj = (XenModelObject<VM>)obj;

                // The old file is removed before the export, so the completion check can only be
                // satisfied by this run's output.
                if (System.IO.File.Exists(test_export_filename))
                {
                    System.IO.File.Delete(test_export_filename);
                }
                AutomatedTests.activeAction = new ExportVmAction(vmObj.Connection, null, vmObj, test_export_filename, true);
                // RunAsync is not awaited here; completion is picked up on later passes through
                // activeAction.IsCompleted.
                AutomatedTests.activeAction.RunAsync();
                AutomatedTests.testActive = "AutoExportVM";
                AutomatedTests.log.Debug("VMOpsTestProvider: Started export of VM " + test_vm_name + " to " + test_export_filename + " at " + DateTime.Now);
            }
        }

        /// <summary>
        /// Reboots a Running VM and passes once the VM has been seen Halted and then Running again.
        /// The first pass clicks the reboot toolbar handler and resets the latch. Each polling pass
        /// checks the timeout, calls NextLoop and then inspects the power state of whatever node is
        /// selected.
        /// </summary>
        public static void TestRebootVM(object sender, EventArgs args)
        {
            // Five minutes, longer than the other power operations since a reboot has to go down
            // and come back up.
            const long timeoutMillisecs = 300000;  // 5 minutes timeout

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (AutomatedTests.testActive == "RebootVM")
            {
                // Check for timeout.
                if (AutomatedTests.TestTimeout(timeoutMillisecs))
                    return;

                // Here NextLoop runs before the state is examined, whereas the other polling tests
                // call it only when they are still waiting.
                AutomatedTests.NextLoop();
                
                if (obj != null && obj.ServerXenObject is VM)
                {
                    // Example: Running at the start, Halted seen on pass 3 sets the latch, Running
                    // seen on pass 5 passes. A VM that goes from Running back to Running without a
                    // Halted reading in between keeps polling until the timeout.
                    if (TestRebootVM_HaltedSeen)
                    {
                        VM vmref = (VM)obj.ServerXenObject;
                        if (vmref.power_state == vm_power_state.Running)
                        {
                            AutomatedTests.Pass();
                        }
                    }
                    else if (((VM)obj.ServerXenObject).power_state == vm_power_state.Halted)
                    {
                        AutomatedTests.log.Debug("VMOpsTestProvider: Power state switch detected for VM");
                        TestRebootVM_HaltedSeen = true;
                    }
                }
                else
                {
                    AutomatedTests.Fail("Node selection has changed...cannot determine test result!");
                }
            }
            else
            {
                // Only the first pass reaches this branch; polling never falls through to these
                // checks.
                if (AutomatedTests.TheTree.SelectedNode == null)
                {
                    AutomatedTests.Fail("Test VM not selected.");
                    return;
                }

                // Re-read after the null check, although obj was already fetched from the same
                // selection at the top.
                obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

                if (obj == null || !(obj.ServerXenObject is VM))
                {
                    AutomatedTests.Fail("VM node not found!");
                    return;
                }

                // Reboot needs a Running VM; every other state fails with no sequence-mode
                // exception.
                if (((VM)obj.ServerXenObject).power_state != vm_power_state.Running)
                {
                    AutomatedTests.Fail("Test VM is not in running state. Cannot test reboot.");
                    return;
                }

                if (AutomatedTests.testActive == null)
                {
                    // The click, the marker and the latch reset happen together, so an earlier
                    // run's latch cannot make this run pass early.
                    AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "RebootToolbarButton_Click");
                    AutomatedTests.testActive = "RebootVM";
                    TestRebootVM_HaltedSeen = false;
                }
            }
        }

        /// <summary>
        /// Shuts down the selected Running VM and polls until it reports Halted, failing after the
        /// timeout. In sequence mode a VM that is already Halted counts as nothing to do; any other
        /// non-Running state fails. A waiting polling pass falls through to the checks below, and
        /// the testActive check at the end keeps the operation from being clicked again.
        /// </summary>
        public static void TestShutdownVM(object sender, EventArgs args)
        {
            // Two minutes for the VM to reach Halted.
            const long timeoutMillisecs = 120000;   // 2 minutes timeout

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (AutomatedTests.testActive == "ShutdownVM")
            {
                // A selection that no longer resolves to a VM makes the result undecidable, so the
                // test fails.
                if (obj != null && obj.ServerXenObject is VM)
                {
                    VM vmref = (VM)obj.ServerXenObject;
                    // Halted is the only success state for this test.
                    if (vmref.power_state == vm_power_state.Halted)
                    {
                        AutomatedTests.ClearTestState();
                        return;
                    }

                    // Check for timeout.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;

                    AutomatedTests.NextLoop();
                }
                else
                {
                    AutomatedTests.Fail("Node selection has changed...cannot determine test result!");
                    return;
                }
            }

            // First-pass checks; a waiting polling pass also reaches them after NextLoop.
            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("Test VM not selected.");
                return;
            }

            obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
                return;
            }

            // Sequence mode accepts a VM already in the target state, so a chain of tests can keep
            // going; outside sequence mode the same state fails.
            if (((VM)obj.ServerXenObject).power_state != vm_power_state.Running)
            {
                if (AutomatedTests.InSequenceMode && ((VM)obj.ServerXenObject).power_state == vm_power_state.Halted)
                    AutomatedTests.logMessage = "NOTE: VM was already in halted state. Nothing to do.";
                else
                    AutomatedTests.Fail("Test VM is not in running state. Cannot test shutdown.");

                AutomatedTests.log.Debug("VMOpsTestProvider: Test VM is not in running state. State is " + ((VM)obj.ServerXenObject).power_state);

                // Cleared on both outcomes of the not-Running case.
                AutomatedTests.ClearTestState();
                return;
            }

            // Only a fresh run clicks the menu handler and sets the marker.
            if (AutomatedTests.testActive == null)
            {
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "StartToolStripMenuItem_Click");
                AutomatedTests.testActive = "ShutdownVM";
            }
        }

        /// <summary>
        /// Resumes the selected VM and polls until it reports Running, failing after the timeout.
        /// The first pass requires a Suspended VM. In sequence mode a VM already Running counts as
        /// nothing to do; any other state fails.
        /// </summary>
        public static void TestResumeVM(object sender, EventArgs args)
        {
            // Two minutes for the VM to reach Running.
            const long timeoutMillisecs = 120000;   // 2 minutes timeout

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (AutomatedTests.testActive == "ResumeVM")
            {
                if (obj != null && obj.ServerXenObject is VM)
                {
                    VM vmref = (VM)obj.ServerXenObject;
                    // Running is the only success state for this test.
                    if (vmref.power_state == vm_power_state.Running)
                    {
                        AutomatedTests.ClearTestState();
                        return;
                    }

                    // Check for timeout.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;

                    AutomatedTests.NextLoop();
                }
                else
                {
                    AutomatedTests.Fail("Node selection has changed...cannot determine test result!");
                    return;
                }
            }

            // First-pass checks; a waiting polling pass also falls through to them after NextLoop.
            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("Test VM not selected.");
                return;
            }

            obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
                return;
            }

            // The precondition for resume is Suspended, the state TestSuspendVM leaves behind.
            if (((VM)obj.ServerXenObject).power_state != vm_power_state.Suspended)
            {
                if (AutomatedTests.InSequenceMode && ((VM)obj.ServerXenObject).power_state == vm_power_state.Running)
                    AutomatedTests.logMessage = "NOTE: VM was already in running state. Nothing to do.";
                else
                    AutomatedTests.Fail("Test VM is not in suspended state. Cannot test resume.");

                AutomatedTests.log.Debug("VMOpsTestProvider: Test VM is not in suspended state. State is " + ((VM)obj.ServerXenObject).power_state);
                AutomatedTests.ClearTestState();
                return;
            }

            // Only a fresh run clicks the handler and sets the marker.
            if (AutomatedTests.testActive == null)
            {
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "SuspendToolStripMenuItem_Click");
                AutomatedTests.testActive = "ResumeVM";
            }
        }

        /// <summary>
        /// Suspends the selected Running VM and polls until it reports Suspended, failing after the
        /// timeout. In sequence mode a VM already Suspended counts as nothing to do; any other
        /// non-Running state fails.
        /// </summary>
        public static void TestSuspendVM(object sender, EventArgs args)
        {
            // Two minutes for the VM to reach Suspended.
            const long timeoutMillisecs = 120000;   // 2 minutes timeout

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (AutomatedTests.testActive == "SuspendVM")
            {
                if (obj != null && obj.ServerXenObject is VM)
                {
                    VM vmref = (VM)obj.ServerXenObject;
                    // Suspended is the only success state for this test.
                    if (vmref.power_state == vm_power_state.Suspended)
                    {
                        AutomatedTests.ClearTestState();
                        return;
                    }

                    // Check for timeout.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;

                    AutomatedTests.NextLoop();
                }
                else
                {
                    AutomatedTests.Fail("Node selection has changed...cannot determine test result!");
                    return;
                }
            }

            // First-pass checks; a waiting polling pass also falls through to them after NextLoop.
            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("Test VM not selected.");
                return;
            }

            obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
                return;
            }

            // The precondition is Running; ResumeVM later depends on the Suspended state this test
            // leaves.
            if (((VM)obj.ServerXenObject).power_state != vm_power_state.Running)
            {
                if (AutomatedTests.InSequenceMode && ((VM)obj.ServerXenObject).power_state == vm_power_state.Suspended)
                    AutomatedTests.logMessage = "NOTE: VM was already in suspended state. Nothing to do.";
                else
                    AutomatedTests.Fail("Test VM is not in running state. Cannot test suspend.");

                AutomatedTests.log.Debug("VMOpsTestProvider: Test VM is not in running state. State is " + ((VM)obj.ServerXenObject).power_state);
                AutomatedTests.ClearTestState();
                return;
            }

            // Only a fresh run clicks the suspend handler and sets the marker.
            if (AutomatedTests.testActive == null)
            {
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "SuspendToolStripMenuItem_Click");
                AutomatedTests.testActive = "SuspendVM";
            }
        }

        /// <summary>
        /// Switches the main tab control to the Storage page of the selected VM. When SwitchTab
        /// returns false, the method returns without clearing the test state.
        /// </summary>
        public static void TestSelectVMStorageTab(Object sender, EventArgs args)
        {
            if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageStorage))
                return;

            // The log records the selected tab's text, which confirms the switch took effect.
            AutomatedTests.log.Debug("VMOpsTestProvider: Currently selected tab is [" + AutomatedTests.TheTabs.SelectedTab.Text + "]");
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Starts the selected Halted VM and polls until it reports Running, failing after the
        /// timeout. In sequence mode a VM already Running counts as nothing to do; any other
        /// non-Halted state fails.
        /// </summary>
        public static void TestStartVM(object sender, EventArgs args)
        {
            // Two minutes for the VM to reach Running.
            const long timeoutMillisecs = 120000;   // 2 minutes timeout

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (AutomatedTests.testActive == "StartVM")
            {
                if (obj != null && obj.ServerXenObject is VM)
                {
                    VM vmref = (VM)obj.ServerXenObject;
                    // Running is the only success state for this test.
                    if (vmref.power_state == vm_power_state.Running)
                    {
                        AutomatedTests.ClearTestState();
                        return;
                    }

                    // Check for timeout.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;

                    AutomatedTests.NextLoop();
                }
                else
                {
                    AutomatedTests.Fail("VMOpsTestProvider: Node selection has changed...cannot determine test result!");
                    return;
                }
            }

            // First-pass checks; a waiting polling pass also falls through to them after NextLoop.
            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("VMOpsTestProvider: VM node not selected");
                return;
            }

            obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VMOpsTestProvider: VM node not found!");
                return;
            }

            // The precondition for start is Halted, the state ShutdownVM leaves behind.
            if (((VM)obj.ServerXenObject).power_state != vm_power_state.Halted)
            {
                if (AutomatedTests.InSequenceMode && ((VM)obj.ServerXenObject).power_state == vm_power_state.Running)
                    AutomatedTests.logMessage = "NOTE: VM was already in halted state. Nothing to do.";
                else
                    AutomatedTests.Fail("Test VM is not in halted state. Cannot test startup.");

                AutomatedTests.log.Debug("VMOpsTestProvider: Test VM is not in halted state. State is " + ((VM)obj.ServerXenObject).power_state);
                AutomatedTests.ClearTestState();
                return;
            }

            // Only a fresh run clicks the start handler and sets the marker.
            if (AutomatedTests.testActive == null)
            {
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "StartToolStripMenuItem_Click");
                AutomatedTests.testActive = "StartVM";
            }
        }

        /// <summary>
        /// Fills in the open New VM wizard one pane per pass from the vm, test_os, os_iso,
        /// mem_value, cpu_value, install_repo, os_params and vm_desc parameters, and clicks Finish
        /// on the last pane. It then polls until the tree gains a Running VM with the given name,
        /// which gives a conditional pass. With PreventDuplication set, an existing VM of that name
        /// ends the test at once and cancels the wizard.
        /// </summary>
        public static void TestCreateVM(object sender, EventArgs args)
        {
            String test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
            String test_os = AutomatedTests.GetParameterValue("test_os", null);
            String test_os_iso = AutomatedTests.GetParameterValue("os_iso", null);
            String test_vm_ram = AutomatedTests.GetParameterValue("mem_value", null);
            String test_vm_vcpu = AutomatedTests.GetParameterValue("cpu_value", null);
            String test_install_repo = AutomatedTests.GetParameterValue("install_repo", null);
            String test_os_params = AutomatedTests.GetParameterValue("os_params", null);
            // vm_desc is the only parameter here with a descriptive default; the others fall back
            // to null and leave their panes at the wizard's defaults.
            String test_vm_desc = AutomatedTests.GetParameterValue("vm_desc", "Test VM created by Automated UI Test");
            // affinity is read but not used by any pane branch below.
            String test_vm_affinity = AutomatedTests.GetParameterValue("affinity", null);

            // The duplicate check runs only on the first pass; once testActive is set, a node with
            // this name is the expected outcome.
            if (AutomatedTests.testActive == null && AutomatedTests.PreventDuplication)
            {
                TreeNode testVMNode = AutomatedTests.findNodeWithName(test_vm_name);
                AutomatedTests.log.Debug("VMOpsTestProvider: VM node is " + testVMNode);
                if (testVMNode != null)
                {
                    AutomatedTests.logMessage = "VM " + test_vm_name + " already exists. Since the 'PreventDuplicates' flag is set, there is nothing to do.";
                    // The state is cleared before the wizard is cancelled, so the cancel is
                    // clean-up after the test has already ended.
                    AutomatedTests.ClearTestState();

                    if (NewVMWizard.TheVMWizard != null)
                    {
                        NewVMWizard.TheVMWizard.CancelButton.PerformClick();
                    }
                    return;
                }
            }

            if (AutomatedTests.testActive == null && NewVMWizard.TheVMWizard == null)
            {
                // Only the message differs: in targeted runs, or when a testname parameter exists,
                // it hints that the setup may be wrong.
                if ( AutomatedTests.RunInTargetedExecutionMode || AutomatedTests.TestParameters.ContainsKey("testname"))
                {
                    AutomatedTests.Fail("VM Wizard is not up. Was the environment incorrectly setup for this test?");
                }
                else
                {
                    AutomatedTests.Fail("VM Wizard is not up!");
                }
                return;
            }

            if (NewVMWizard.TheVMWizard != null)
            {
                // testModule is set to the title of the pane about to be handled, e.g. "CPU &
                // Memory".
                AutomatedTests.testModule = NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Text;
            }

            // Ten minutes, covering install and first boot.
            const long timeoutMillisecs = 600000;   // 10 minutes timeout

            // Unlike the import tests there is no WizardCompleted guard, so the timeout check runs
            // on every pass after the first, including passes still filling in panes.
            if (AutomatedTests.testActive == "CreateVM")
            {
                // The count is compared against the snapshot taken on the first pass with the
                // wizard open, e.g. 30 then 31 once the new VM lands.
                if (AutomatedTests.TheTree.GetNodeCount(true) > _TestCreateVMNodeCount)
                {
                    // Node was added, find it!
                    TreeNode testVMNode = AutomatedTests.findNodeWithName(test_vm_name);
                    // A grown tree without a node of that name fails at once.
                    if (testVMNode == null)
                    {
                        AutomatedTests.Fail("Could not find test VM!");
                        return;
                    }

                    // The new VM is selected, which also leaves it selected for later tests such
                    // as RebootVM.
                    AutomatedTests.TheTree.SelectedNode = testVMNode;
                    AutomatedTests.TheTree.Refresh();
                    IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

                    if (obj == null || !(obj.ServerXenObject is VM))
                    {
                        AutomatedTests.Fail("VM node not found!");
                        return;
                    }
                    else
                    {
                        VM vmref = (VM)obj.ServerXenObject;
                     
                        // Only Running counts. A VM that appears Halted keeps the test polling
                        // until the timeout branch below.
                        if ((obj.ServerXenObject is VM) && vmref.power_state == vm_power_state.Running)
                        {
                            AutomatedTests.ConditionalPass();
                            return;
                        }
                    }
                }

                // Check for timeout.
                if (AutomatedTests.TestTimeout(timeoutMillisecs))
                {
                    // At timeout, a higher node count means the VM was created but never seen
                    // Running, which gets its own failure message; otherwise this method adds no
                    // message of its own.
                    if (AutomatedTests.TheTree.GetNodeCount(true) > _TestCreateVMNodeCount)
                    {
                        AutomatedTests.Fail("VMOpsTestProvider: Test VM was installed but may not have started upon installation.");
                    }
                    return;
                }

                // After NextLoop the method does not return, so a pass with the wizard still open
                // goes on to drive the next pane below.
                AutomatedTests.NextLoop();
            }
            
            // Runs on the first pass and on every later pass while the wizard stays open.
            if (NewVMWizard.TheVMWizard != null)
            {
                if (AutomatedTests.testActive == null)
                {
                    // The snapshot is taken before any pane is touched, so the VM created after
                    // Finish raises the count above it.
                    _TestCreateVMNodeCount = AutomatedTests.TheTree.GetNodeCount(true);
                    AutomatedTests.testActive = "CreateVM";
                }

                AutomatedTests.capture(NewVMWizard.TheVMWizard);

                Boolean isPool = Helpers.IsPool(AutomatedTests.TheMainWindow.SelectedXenConnection);

                // The pool list has Home Server at index 3, so from that index on the two lists
                // give different titles for the same step.
                String[] thelist = isPool ? AddVMWizardIsPoolSteps : AddVMWizardSteps; 

                // WizardStep must be below thelist.Length here. Example: WizardStep 4 on a single
                // host labels the pane "Add VM Wizard - Virtual Disks".
                AutomatedTests.TestContextHelp("Add VM Wizard - " + thelist[AutomatedTests.WizardStep]);

                // Finish is clicked on the last index, Count - 1, e.g. 6 in the seven-pane host
                // layout. WizardStep is still incremented by the shared line at the end.
                if (AutomatedTests.WizardStep == NewVMWizard.TheVMWizard.myWizardProgress.Steps.Count - 1)
                {
                    NewVMWizard.TheVMWizard.buttonFinish.PerformClick();
                }
                else
                {
                    // Fill in the selections on each wizard pane
                    if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageSelectOS"))
                    {
                        // Select the Template - if specified
                        // The default selection is currently Debian Lenny - "Debian Lenny 5.0 (32-bit)"
                        // If there is a default selection which is already highlighted, go on with it.
                        if (test_os == null)
                        {
                            // Without test_os, the first template whose text starts with "Debian"
                            // is selected under a lock on Items. If none matches, the existing
                            // selection is left alone.
                            lock (NewVMWizard.TheVMWizard.TemplatesListBox.Items)
                            {
                                foreach (Object lbo in NewVMWizard.TheVMWizard.TemplatesListBox.Items)
                                {
                                    if (lbo != null)
                                    {
                                        if (lbo.ToString().StartsWith("Debian"))
                                        {
                                            NewVMWizard.TheVMWizard.TemplatesListBox.SelectedItem = lbo;
                                            NewVMWizard.TheVMWizard.TemplatesListBox.Refresh();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // selectedOS starts as the raw string and is replaced by the list item
                            // whose ToString equals test_os. With no match, the string itself is
                            // assigned to SelectedItem. The loop has no break, so if several items
                            // match, the last one wins.
                            Object selectedOS = test_os;
                            lock (NewVMWizard.TheVMWizard.TemplatesListBox.Items)
                            {
                                foreach (Object lbo in NewVMWizard.TheVMWizard.TemplatesListBox.Items)
                                {
                                    if (lbo != null)
                                    {
                                        if (lbo.ToString().Equals(test_os))
                                        {
                                            selectedOS = lbo;
                                        }
                                    }
                                }
                            }

                            NewVMWizard.TheVMWizard.TemplatesListBox.SelectedItem = selectedOS;
                            NewVMWizard.TheVMWizard.TemplatesListBox.Refresh();
                        }
                        // The log shows what is actually selected after the assignment, which
                        // tells whether test_os matched an item.
                        AutomatedTests.log.Debug("VMOpsTestProvider: Selected OS in the VM wizard is " + NewVMWizard.TheVMWizard.TemplatesListBox.SelectedItem);
                    }
                    else if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageVMName"))
                    {
                        // Fill in the name and description
                        NewVMWizard.TheVMWizard.VmNameTextBox.Text = test_vm_name;
                        NewVMWizard.TheVMWizard.VmNameTextBox.Refresh();
                        // The description is set on the same pane as the name, from vm_desc or its
                        // default.
                        NewVMWizard.TheVMWizard.DescriptionTextBox.Text = test_vm_desc;
                        NewVMWizard.TheVMWizard.DescriptionTextBox.Refresh();

                        // With test_os null the counter rises by two on this pass, e.g. from 1 to
                        // 3, so the next pass handles the pane at index 3 while the wizard has
                        // moved on by one Next click.
                        if (test_os == null)
                        {
                            // Skip newly introduced VM Location Parameters page - default is to leave it as is
                            // and go to the next page
                            AutomatedTests.WizardStep++;
                        }
                    }
                    else if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageParams"))
                    {
                        // An os_iso of "none" is treated like no ISO, so the install source falls
                        // through to install_repo or the physical drive.
                        if (test_os_iso != null && !test_os_iso.Equals("none"))
                        {
                            // Select the OS ISO - if specified
                            NewVMWizard.TheVMWizard.ISOImageRadioButton.Checked = true;
                            NewVMWizard.TheVMWizard.ISOImageRadioButton.Refresh();

                            lock (NewVMWizard.TheVMWizard.IsoComboBox.Items)
                            {
                                foreach (Object lbo in NewVMWizard.TheVMWizard.IsoComboBox.Items)
                                {
                                    // ISO entries are matched after trimming whitespace from their
                                    // text; the first match is selected.
                                    if (lbo != null && lbo.ToString().Trim().Equals(test_os_iso))
                                    {
                                        NewVMWizard.TheVMWizard.IsoComboBox.SelectedItem = lbo;
                                        break;
                                    }
                                }
                            }
                            // Refreshed whether or not a match was found, and the log shows the
                            // resulting selection.
                            NewVMWizard.TheVMWizard.IsoComboBox.Refresh();
                            AutomatedTests.log.Debug("VMOpsTestProvider: Selected ISO in the VM wizard is " + NewVMWizard.TheVMWizard.IsoComboBox.SelectedItem);
                        }
                        else if (test_install_repo != null)
                        {
                            // if ISO is not given to select, specify the install URL/repository if indicated: 
                            // This is needed for cases of installation from external repository - for OS that do not 
                            // support installation using an ISO (e.g.: RHEL 5.1)
                            NewVMWizard.TheVMWizard.rhFiveUrlRadioButton.Checked = true;

                            // The repository URL is written to both InstallRepoTextBox and
                            // rhFiveUrlTextBox.
                            NewVMWizard.TheVMWizard.InstallRepoTextBox.Text = test_install_repo;
                            NewVMWizard.TheVMWizard.InstallRepoTextBox.Refresh();
                            NewVMWizard.TheVMWizard.rhFiveUrlTextBox.Text = test_install_repo;
                            NewVMWizard.TheVMWizard.rhFiveUrlTextBox.Refresh();
                            AutomatedTests.log.Debug("VMOpsTestProvider: Using Install Repository: [" + NewVMWizard.TheVMWizard.InstallRepoTextBox.Text + "] .");
                        }
                        else
                        {
                            // If neither ISO file or URL specified default to physical CD/DVD, select first available one
                            NewVMWizard.TheVMWizard.PhysicalCDRadioButton.Checked = true;
                            // SelectedIndex 0 picks the first drive; with an empty combo this
                            // assignment throws ArgumentOutOfRangeException.
                            NewVMWizard.TheVMWizard.PhysicalCDCombo.SelectedIndex = 0;
                            NewVMWizard.TheVMWizard.PhysicalCDCombo.Refresh();
                            AutomatedTests.log.Debug("VMOpsTestProvider: Using Physical Disk: [" + NewVMWizard.TheVMWizard.PhysicalCDCombo.SelectedItem + "] .");
                        }

                        // Boot parameters apply with any of the three install sources.
                        if (test_os_params != null)
                        {
                            // If OS boot parameters are specified, use it up
                            NewVMWizard.TheVMWizard.OSBootParamsTextBox.Text = test_os_params;
                            NewVMWizard.TheVMWizard.OSBootParamsTextBox.Refresh();
                            AutomatedTests.log.Debug("VMOpsTestProvider: Using Boot Parameters: [" + NewVMWizard.TheVMWizard.OSBootParamsTextBox.Text + "] .");
                        }
                    }
                    else if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageAffinity"))
                    {
                    }
                    else if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageCpuAndMemory"))
                    {

                        // The Memory slider control will always be enabled, , so we can set values to it directly
                        if (test_vm_ram != null)
                        {
                            // int.Parse throws FormatException on a non-numeric mem_value, and
                            // NumericUpDown.Value throws ArgumentOutOfRangeException outside the
                            // control's Minimum to Maximum range.
                            NewVMWizard.TheVMWizard.MemoryNumericUpDown.Value = int.Parse(test_vm_ram);
                            NewVMWizard.TheVMWizard.MemoryNumericUpDown.Refresh();
                        }

                        // The CPU slider may be disabled in certain cases, please make sure the control is enabled before trying to move it.
                        if (test_vm_vcpu != null)
                        {
                            // Set VCPU value in the control directly
                            NewVMWizard.TheVMWizard.CPUsNumericUpDown.Value = int.Parse(test_vm_vcpu);
                            NewVMWizard.TheVMWizard.CPUsNumericUpDown.Refresh();
                        }
                    }
                    else if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageDiskConfiguration"))
                    {

                    }
                    else if (NewVMWizard.TheVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageNetworkConfiguration"))
                    {

                    }

                    // Next is clicked for every non-final pane, including those whose branches are
                    // empty, such as disks and networks, which keep their defaults.
                    NewVMWizard.TheVMWizard.buttonNext.PerformClick();
                }
                // The step counter advances after both Next and Finish.
                AutomatedTests.WizardStep++;
            }
        }

        /// <summary>
        /// Checks the New VM wizard's panes. The pane count must equal the host or pool list
        /// length, and then each Steps[i].Text must match the chosen list at i. The first mismatch
        /// fails and returns. A pool connection is logged and checked against the pool list.
        /// </summary>
        public static void TestNewVMWizardPaneList(Object sender, EventArgs args)
        {
            if (NewVMWizard.TheVMWizard == null)
            {
                // testPassed is set to false before Fail is called, on this path only.
                AutomatedTests.testPassed = false;
                if (AutomatedTests.TestParameters.ContainsKey("testname"))
                {
                    AutomatedTests.Fail("VM Wizard is not up. Was the environment incorrectly setup for this test?");
                }
                else
                {
                    AutomatedTests.Fail("VM Wizard is not up!");
                }
                return;
            }
            AutomatedTests.log.Debug("VMOpsTestProvider: Checking panes of VM Wizard.");
            AutomatedTests.capture(NewVMWizard.TheVMWizard);

            // Pool detection uses the main window's selected connection, not the tree node.
            Boolean isPool = Helpers.IsPool(AutomatedTests.TheMainWindow.SelectedXenConnection);

            // The expected count is 8 for a pool and 7 for a single host.
            int NumPanes = isPool ? AddVMWizardIsPoolSteps.Length : AddVMWizardSteps.Length; 

            if (isPool)
            {
                AutomatedTests.log.Debug("AutomatedTest: TestNewVMWizardPaneList unexpectedly detected a master server (isPool == true) ");
                AutomatedTests.log.Debug("AutomatedTest: Was the environment incorrectly setup for this test?");
                AutomatedTests.log.Debug("AutomatedTest: Executing pane list count test for master server.");
            }

            // Passing this check keeps the title loop below within the chosen array.
            if (NewVMWizard.TheVMWizard.myWizardProgress.Steps.Count != NumPanes)
            {
                AutomatedTests.Fail("Incorrect number of panes in the Install VM wizard. Expected - " + NumPanes +
                    ", Actual - " + NewVMWizard.TheVMWizard.myWizardProgress.Steps.Count);
                AutomatedTests.log.Debug("AutomatedTest selected host, isPool: " + isPool);
                 return;
            }

            // The same isPool value picks the titles, so count and titles are checked against one
            // layout.
            String[] thelist = isPool ? AddVMWizardIsPoolSteps : AddVMWizardSteps; 

            for (int i = 0; i < NewVMWizard.TheVMWizard.myWizardProgress.Steps.Count; i++)
            {
                if (!thelist[i].Equals(NewVMWizard.TheVMWizard.myWizardProgress.Steps[i].Text))
                {
                    AutomatedTests.Fail("Incorrect tab at index " + i +
                        " Expected - " + thelist[i] + ", Actual " + NewVMWizard.TheVMWizard.myWizardProgress.Steps[i].Text);
                    return;
                }
            }
            // The state is cleared only when every title matched.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Opens the New VM wizard from a selected Host or Pool node by clicking the main window's
        /// New VM handler. Any other selection fails, with a message that depends on whether a
        /// testnumber parameter is present.
        /// </summary>
        public static void TestLaunchNewVMWizard(Object sender, EventArgs args)
        {
            IXenModelObject serverO = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            // Accepts a Host or a Pool, unlike the import launchers, which accept only Host.
            if (serverO == null || (!(serverO.ServerXenObject is Host) && !(serverO.ServerXenObject is Pool)))
            {
                AutomatedTests.testPassed = false;
                if ( AutomatedTests.TestParameters.ContainsKey("testnumber"))
                {
                    AutomatedTests.Fail("No pool or host available. Was the environment incorrectly setup for this test?");
                }
                else
                {
                    AutomatedTests.Fail("Did not find the server node at the expected location in the tree!");
                }
            }
            else
            {
                // The state is cleared right after the click, so the wizard tests that follow find
                // the wizard open.
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "NewVmToolStripMenuItem_Click");
                AutomatedTests.ClearTestState();
            }
        }

        /// <summary>
        /// One-shot export driven by an event rather than by polling. It marks the test active,
        /// starts ExportVmAction and relies on action_Completed to end the test. If any test is
        /// already active, it returns without doing anything.
        /// </summary>
        public static void TestExportVM(object sender, EventArgs args)
        {
            if (AutomatedTests.testActive != null)
                return;

            // The marker is set first, so a repeat call while the export is running returns at the
            // guard above.
            AutomatedTests.testActive = "ExportVM";

            String test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
            // test_os and os_iso are read but not used by this method.
            String test_os = AutomatedTests.GetParameterValue("test_os", null);
            String test_os_iso = AutomatedTests.GetParameterValue("os_iso", null);
            String filename = AutomatedTests.GetParameterValue("filename", AutomatedTests.test_export_filename);

            // GetParameterValue falls back to defaults, so this check trips only when those
            // defaults are themselves null.
            if (test_vm_name == null || filename == null)
            {
                AutomatedTests.Fail("VM or filename not specified");
                return;
            }

            // The VM is found by name; a missing node leads to a null model object and the failure
            // below.
            TreeNode vmNode = AutomatedTests.findNodeWithName(test_vm_name);
            IXenModelObject vmObj = AutomatedTests.TheMainWindow.GetXenModelObject(vmNode);

            if (vmObj == null || !(vmObj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("Could not find VM to export");
                return;
            }

            XenModelObject<VM> obj = (XenModelObject<VM>)vmObj;

            AsyncAction action = new ExportVmAction(obj.Connection, null, obj, filename, true);
            // The handler is attached before RunAsync, so completion is reported through
            // action_Completed however fast the action finishes.
            action.Completed += new EventHandler<EventArgs>(action_Completed);
            action.RunAsync();
        }

        /// <summary>
        /// Completion handler for TestExportVM. If Succeeded is false it fails with the action's
        /// exception text, or "Null exception" when there is none. It clears the test state in
        /// every case.
        /// </summary>
        private static void action_Completed(object sender, EventArgs e)
        {
            AsyncAction completedAction = (AsyncAction)sender;
            if (!completedAction.Succeeded)
            {
                AutomatedTests.Fail(completedAction.Exception == null ? "Null exception" : completedAction.Exception.ToString());
            }
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Switches the main tab control to the Console page. When SwitchTab returns false, the
        /// method returns without clearing the test state.
        /// </summary>
        public static void TestSelectVMConsoleTab(object sender, EventArgs args)
        {
            if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageConsole))
                return;

            AutomatedTests.log.Debug("VMOpsTestProvider: Currently selected tab is [" + AutomatedTests.TheTabs.SelectedTab.Text + "]");
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Requires the selected node to be the test VM and the Console tab to be showing with an
        /// active VNC view. If the toggle button's text is neither VNCTabView.UseVNC nor UseXVNC,
        /// the console is taken to be in VNC mode already and only a message is logged. Otherwise
        /// the toggle is clicked, and the button must end up enabled with the text "Graphical
        /// Console".
        /// </summary>
        public static void TestSwitchToVNC(object sender, EventArgs args)
        {
            String test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);

            // SelectedNode is dereferenced directly, so a node must be selected; the match is on
            // the node's display text.
            if (AutomatedTests.TheTree.SelectedNode.Text != test_vm_name)
            {
                AutomatedTests.Fail("Could not find test VM.");
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab == null)
            {
                AutomatedTests.Fail("Could not find the console tab.");
                return;
            }

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VM node not found!");
                return;
            }

            // All three conditions are needed: Console tab selected, an active VNC view, and its
            // tab view, whose toggle button is read next.
            if (AutomatedTests.TheTabs.SelectedTab.Text == "Console" &&
                AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView != null &&
                AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.vncTabView != null)
            {
                Button toggleConsoleButton = AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.vncTabView.toggleConsoleButton;
                String ctrltext = toggleConsoleButton.Text;
                if (ctrltext != VNCTabView.UseVNC && ctrltext != VNCTabView.UseXVNC)
                {
                    AutomatedTests.logMessage = "Switch to VNC Console Button not available. Is console already in VNC mode?";
                }
                else
                {
                    // The click goes through the handler, and the button is checked right after it
                    // returns.
                    AutomatedTests.DoClick(AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.vncTabView, "toggleConsoleButton_Click");
                    
                    if (toggleConsoleButton.Enabled == false || toggleConsoleButton.Text != "Graphical Console")
                    {
                        AutomatedTests.Fail("Failed to switch to VNC for VM " + test_vm_name);
                    }
                }
            }
            else
                AutomatedTests.Fail("Current active tab is not the console tab or could not get a handle on the console panel!");

            // Cleared on every path that reaches here, including the failure branches.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Undocks the active console by clicking dockButton; a non-null undockedForm afterwards
        /// means success. A console that is already undocked is logged as nothing to do.
        /// </summary>
        public static void TestUndockConsole(object sender, EventArgs args)
        {
            String test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);

            AutomatedTests.log.Debug("VMOpsTestProvider: Testing undock console for VM " + test_vm_name);
            // The selected node's text must equal the VM name; SelectedNode must not be null here.
            if (!AutomatedTests.TheTree.SelectedNode.Text.Equals(test_vm_name))
            {
                AutomatedTests.Fail("Could not find test VM.");
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab == null)
            {
                AutomatedTests.Fail("Could not find the console tab.");
                return;
            }

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VMOpsTestProvider: VM node not found!");
                return;
            }

            // The Console tab must be selected and an active VNC view must exist before its
            // undocked form is inspected.
            if (AutomatedTests.TheTabs.SelectedTab.Text.Equals("Console") && AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView != null)
            {
                AutomatedTests.log.Debug("VMOpsTestProvider: Attempting to undock console for VM " + test_vm_name);
                if(AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.undockedForm != null) 
                {
                    AutomatedTests.logMessage = "Console for VM " + test_vm_name + " is already undocked. Nothing to do.";
                }
                else
                {
                    // The result is read as soon as the click returns, so this check relies on the
                    // click handler creating the undocked form before it returns.
                    AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.vncTabView.dockButton.PerformClick();
                    if (AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.undockedForm == null)
                    {
                        AutomatedTests.Fail("VMOpsTestProvider: VNC for VM " + test_vm_name + " not undocked.");
                    }
                }
            }
            else
                AutomatedTests.Fail("Current active tab is not the console tab or could not get a handle on the console panel!");

            // Cleared after success, the nothing-to-do message and failure alike.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Minimises the undocked console form by setting its WindowState and reading it back. The
        /// test fails when the Console tab is not selected or the console has no undocked form.
        /// </summary>
        public static void TestMinimiseConsole(object sender, EventArgs args)
        {
            String test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);

            AutomatedTests.log.Debug("VMOpsTestProvider: Testing undock console for VM " + test_vm_name);
            if (!AutomatedTests.TheTree.SelectedNode.Text.Equals(test_vm_name))
            {
                AutomatedTests.Fail("Could not find test VM.");
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab == null)
            {
                AutomatedTests.Fail("Could not find the console tab.");
                return;
            }

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VMOpsTestProvider: VM node not found!");
                return;
            }

            // An undocked form is required, which is why this test names UndockConsole in its
            // first list.
            if (AutomatedTests.TheTabs.SelectedTab.Text == "Console" &&
                AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView != null &&
                AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.undockedForm != null)
            {
                AutomatedTests.log.Debug("VMOpsTestProvider: Attempting to switch to VNC from the console for " + test_vm_name);

                if (AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.undockedForm.WindowState == FormWindowState.Minimized)
                {
                    AutomatedTests.logMessage = "Console for VM " + test_vm_name + " is already minimised. Nothing to do";
                }
                else
                {
                    AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.undockedForm.WindowState = FormWindowState.Minimized;
                }

                // The read-back covers both branches, so an already minimised form also passes
                // this check.
                if (AutomatedTests.TheMainWindow.TheVNCPanel.activeVNCView.undockedForm.WindowState != FormWindowState.Minimized)
                {
                    AutomatedTests.Fail("Failed to minimise console for VM " + test_vm_name);
                }
            }
            else
                AutomatedTests.Fail("Current active tab is not the console tab or could not get a handle on the console panel!");

            // Cleared on every path that reaches here.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Single-pass check that asks the VNC panel whether the console for the selected VM is
        /// paused, logging the result on success.
        /// </summary>
        public static void TestVerifyPausedVNC(object sender, EventArgs args)
        {
            String test_vm_name = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);

            // The selected node's text must equal the VM name; SelectedNode must not be null here.
            if (!AutomatedTests.TheTree.SelectedNode.Text.Equals(test_vm_name))
            {
                AutomatedTests.Fail("Could not find test VM.");
                return;
            }

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VMOpsTestProvider: VM node not found!");
                return;
            }

            // The model object is cast to XenModelObject<VM> for the panel query; the VM type
            // check above comes first.
            if (!AutomatedTests.TheMainWindow.TheVNCPanel.isVNCPausedForSource((XenModelObject<VM>)obj))
            {
                AutomatedTests.Fail("VMOpsTestProvider: VNC for VM " + test_vm_name + " not paused.");
            }
            else
            {
                AutomatedTests.logMessage = "VNC is paused for VM " + test_vm_name;
            }

            // Cleared whether or not the console was paused.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Clears the test state without touching any property, so this method records no failure.
        /// </summary>
        public static void TestSetVMGeneralProperties(object sender, EventArgs args)
        {
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Exports the named template to filename with ExportVmAction, the same flow as
        /// TestAutoExportVM. The first pass deletes any existing file, starts the action and sets
        /// the marker. Later passes wait for IsCompleted and then require the file to exist.
        /// </summary>
        public static void TestExportTemplate(object sender, EventArgs args)
        {
            // Thirty minutes, applied only while the export action is still running.
            const long timeoutMillisecs = 1800000;   // 30 minutes timeout for export

            string test_template_name = AutomatedTests.GetParameterValue("template", AutomatedTests.test_template_name);
            string test_export_filename = AutomatedTests.GetParameterValue("filename", AutomatedTests.test_export_filename);

            if (AutomatedTests.testActive == "ExportTemplate")
            {
                //if action is started, check for completion
                //do timeout check only after newly started action is completed
                //i.e: in next loop.
                if (AutomatedTests.activeAction != null && !AutomatedTests.activeAction.IsCompleted)
                {
                    // The timeout counts only while the action is incomplete.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;
                    AutomatedTests.NextLoop();
                }
                else if (AutomatedTests.activeAction.IsCompleted)
                {
                    // Success is judged by the file's presence alone, not by the action's
                    // Succeeded flag.
                    if (System.IO.File.Exists(test_export_filename))
                    {
                        AutomatedTests.logMessage = "Template " + test_template_name + " successfully exported to " + test_export_filename;
                        AutomatedTests.log.Debug("VMOpsTestProvider: Template " + test_template_name + " successfully exported to " + test_export_filename + " at " + DateTime.Now);
                        AutomatedTests.ClearTestState();
                        return;
                    }
                    else
                    {
                        AutomatedTests.Fail("VMOpsTestProvider: Could not find exported file at specified location " + test_export_filename);
                        return;
                    }
                }
            }

            // From here on, we are either starting the test or waiting for the action to complete
            TreeNode selectedNode = AutomatedTests.findNodeWithName(test_template_name);

            // The template is found by name in the tree, which must already show templates, for
            // example after EnableTemplateDisplay.
            if (selectedNode == null)
            {
                AutomatedTests.Fail("VMOpsTestProvider: Could not find Template to be exported!");
                return;
            }

            AutomatedTests.TheTree.SelectedNode = selectedNode;
            AutomatedTests.TheTree.Refresh();

            IXenModelObject obj = AutomatedTests.TheMainWindow.GetXenModelObject(selectedNode);

            // The node must resolve to a VM model object, as templates do here; unlike the VM
            // export, no power state is checked.
            if (obj == null || !(obj.ServerXenObject is VM))
            {
                AutomatedTests.Fail("VMOpsTestProvider: Template node not found!");
                return;
            }

            if (AutomatedTests.testActive == null)
            {
                XenModelObject<VM> templateObj = (XenModelObject<VM>)obj;

                // The old file is removed first, so only this run's output can satisfy the
                // completion check.
                if (System.IO.File.Exists(test_export_filename))
                {
                    System.IO.File.Delete(test_export_filename);
                }
                AutomatedTests.activeAction = new ExportVmAction(templateObj.Connection, null, templateObj, test_export_filename, true);
                AutomatedTests.activeAction.RunAsync();
                // The marker is set after RunAsync, so the next pass enters the polling branch.
                AutomatedTests.testActive = "ExportTemplate";
                AutomatedTests.log.Debug("VMOpsTestProvider: Started export of Template " + test_template_name + " to " + test_export_filename + " at " + DateTime.Now);
            }
        }

        /// <summary>
        /// Fills in the import wizard for a template from template, filename and sr_name, with a
        /// Host selected. It then polls until the tree grows and a node with the template name
        /// resolves to a VM object. Unlike the VM import, no power state is examined, and Next is
        /// clicked without waiting for it to be enabled.
        /// </summary>
        public static void TestImportTemplate(object sender, EventArgs args)
        {
            // Thirty minutes, counted only after Finish has been clicked.
            const long timeoutMillisecs = 1800000;   // 30 minutes timeout for import

            string test_template_name = AutomatedTests.GetParameterValue("template", AutomatedTests.test_template_name);
            string test_export_filename = AutomatedTests.GetParameterValue("filename", AutomatedTests.test_export_filename);
            string sr_name = AutomatedTests.GetParameterValue("sr_name", null);

            IXenModelObject obj = null;

            if (AutomatedTests.testActive == "ImportTemplate")
            {
                //if the wizard has completed, start the timeout timer
                if (AutomatedTests.WizardCompleted)
                {
                    // The timeout applies only after WizardCompleted is set by the Finish click.
                    if (AutomatedTests.TestTimeout(timeoutMillisecs))
                        return;
                }

                // The count is compared with the snapshot taken before the first pane, e.g. 40
                // then 41.
                if (AutomatedTests.TheTree.GetNodeCount(true) > _TestImportTemplateNodeCount)
                {
                    // Node was added, find it!
                    TreeNode testTemplateNode = AutomatedTests.findNodeWithName(test_template_name);
                    if (testTemplateNode == null)
                    {
                        AutomatedTests.Fail("VMOpsTestProvider: Could not find test Template!");
                        return;
                    }

                    // The found node is selected, so the host check further down no longer applies
                    // on this pass because it returns first.
                    AutomatedTests.TheTree.SelectedNode = testTemplateNode;
                    AutomatedTests.TheTree.Refresh();
                    obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

                    if (obj == null || !(obj.ServerXenObject is VM))
                    {
                        AutomatedTests.Fail("VMOpsTestProvider: Template node not found!");
                        return;
                    }
                    else
                    {
                        // WizardStep is reset to 0 so the next wizard test starts at the first
                        // pane.
                        AutomatedTests.WizardStep = 0;
                        AutomatedTests.logMessage = "Template " + test_template_name + " successfully imported from " + test_export_filename;
                        AutomatedTests.log.Debug("VMOpsTestProvider: Template " + test_template_name + " successfully imported from " + test_export_filename + " at " + DateTime.Now);
                        AutomatedTests.ClearTestState();
                        return;
                    }
                }
                else
                {
                    // After NextLoop the method does not return; it goes on to the host check
                    // below.
                    AutomatedTests.NextLoop();
                }
            }

            // Each pass re-reads the selection and requires a Host. A polling pass that still has
            // a host selected continues to the wizard block; any other selection fails.
            obj = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);

            if (obj == null || !(obj.ServerXenObject is Host))
            {
                AutomatedTests.Fail("Could not find host to import to!");
                return;
            }


            if (ImportVMWizard.TheImportVMWizard != null)
            {
                // Set-up happens once: the file check, the node snapshot and the marker.
                if (AutomatedTests.testActive == null)
                {
                    XenModelObject<Host> server = (XenModelObject<Host>)obj;

                    if (!File.Exists(test_export_filename))
                    {
                        AutomatedTests.Fail("Source file for import does not exist at specified location : " + test_export_filename);
                        return;
                    }

                    // The snapshot is taken before any pane is filled, so the template added after
                    // Finish raises the count.
                    _TestImportTemplateNodeCount = AutomatedTests.TheTree.GetNodeCount(true);
                    AutomatedTests.testActive = "ImportTemplate";
                }

                AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);

                AutomatedTests.log.Debug("VMOpsTestProvider: Importing Template ... TabPage name is " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name);
                // On the last index Finish is clicked, and WizardCompleted switches on the timeout
                // check.
                if (AutomatedTests.WizardStep == ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count - 1)
                {
                    ImportVMWizard.TheImportVMWizard.buttonFinish.PerformClick();
                    AutomatedTests.WizardCompleted = true;
                    AutomatedTests.log.Debug("VMOpsTestProvider: Starting import of Template " + test_template_name + " from " + test_export_filename + " at " + DateTime.Now);
                }
                else
                {
                    // The path pane is matched as "SelectPathPage" here, while the VM import
                    // matches "pathPicker".
                    if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("SelectPathPage"))
                    {
                        ImportVMWizard.TheImportVMWizard.pathPicker.PathTextBox.Text = test_export_filename;
                        ImportVMWizard.TheImportVMWizard.pathPicker.PathTextBox.Refresh();
                    }
                    else if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("SelectSRPage"))
                    {
                        // sr_index -1 means no match. The loop walks Items by index without a lock
                        // and stops at the first SR name equal to sr_name, ignoring case.
                        int sr_index = -1;
                        if (sr_name != null)
                        {
                            for (int i = 0; i < ImportVMWizard.TheImportVMWizard.srPicker.srListBox.Items.Count; i++)
                            {
                                Object lbo = ImportVMWizard.TheImportVMWizard.srPicker.srListBox.Items[i];
                                if (lbo != null)
                                {
                                    // Non-null items are cast to SrPickerItem, and the name is
                                    // read from the SR's server object.
                                    String this_sr_name = ((SrPickerItem)lbo).TheSR.Server.name_label;
                                    if (this_sr_name.ToLower().Equals(sr_name.ToLower()))
                                    {
                                        sr_index = i;
                                        break;
                                    }
                                }
                            }
                        }
                        if (sr_index != -1)
                        {
                            ImportVMWizard.TheImportVMWizard.srPicker.srListBox.SelectedIndex = sr_index;
                            ImportVMWizard.TheImportVMWizard.srPicker.srListBox.Refresh();
                        }
                    }
                    // Next is clicked on every non-final pane, whether or not the pane has
                    // finished validating.
                    ImportVMWizard.TheImportVMWizard.buttonNext.PerformClick();
                    AutomatedTests.WizardStep++;
                }
            }
        }

        /// <summary>
        /// Cancels an open template import wizard. The first root node of the tree must have at
        /// least one child, and the wizard must be open, otherwise the test fails.
        /// </summary>
        public static void TestCancelImportTemplateWizard(object sender, EventArgs args)
        {
            if (AutomatedTests.TheTree.Nodes[0].Nodes.Count == 0)
            {
                AutomatedTests.Fail("No pool or host available. Cannot proceed with this test!");
            }
            else
            {
                if (ImportVMWizard.TheImportVMWizard != null)
                {
                    // Captured before Cancel so the record shows the wizard's last state.
                    AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);
                    ImportVMWizard.TheImportVMWizard.buttonCancel.PerformClick();
                    AutomatedTests.ClearTestState();
                }
                else
                {
                    AutomatedTests.Fail("Import Template Wizard is not up!");
                }
            }
        }

        /// <summary>
        /// Compares the five expected template pane titles with the wizard's steps. After a count
        /// mismatch the titles are not compared. The title loop keeps going past a mismatch and
        /// reports each one. The test state is cleared afterwards whatever the outcome.
        /// </summary>
        public static void TestImportTemplateWizardPaneList(object sender, EventArgs args)
        {
            if (ImportVMWizard.TheImportVMWizard == null)
            {
                AutomatedTests.Fail("Import Template Wizard is not up!");
                return;
            }
            AutomatedTests.log.Debug("VMOpsTestProvider: Checking panes of Import Template Wizard.");
            AutomatedTests.capture(ImportVMWizard.TheImportVMWizard);
            // Passing the count check keeps the title loop within ImportTemplateWizardSteps.
            if (ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count != ImportTemplateWizardSteps.Length)
            {
                AutomatedTests.Fail("Incorrect number of panes in the Import Template wizard. Expected - " + ImportTemplateWizardSteps.Length +
                    ", Actual - " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count);
            }
            else
            {
                for (int i = 0; i < ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps.Count; i++)
                {
                    if (!ImportTemplateWizardSteps[i].Equals(ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[i].Text))
                    {
                        AutomatedTests.Fail("Incorrect tab at index " + i +
                            " Expected - " + ImportTemplateWizardSteps[i] + ", Actual " + ImportVMWizard.TheImportVMWizard.myWizardProgress.Steps[i].Text);
                    }
                }
            }
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Opens the template import wizard from a selected host through the main window's
        /// import-template handler; any selection that is not a Host fails.
        /// </summary>
        public static void TestLaunchImportTemplateWizard(object sender, EventArgs args)
        {
            IXenModelObject serverO = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
            if (serverO == null || !(serverO.ServerXenObject is Host))
            {
                AutomatedTests.Fail("Could not find host to import Template to!");
                return;
            }
            AutomatedTests.capture(AutomatedTests.TheMainWindow);
            AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "ImportTemplateToolStripMenuItem_Click");
            // Cleared right after the click, so the pane-list test that follows finds the wizard
            // open.
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Selects the tree node found for the template name. When no node exists, SelectedNode is
        /// set to null and the test fails.
        /// </summary>
        public static void TestSelectTemplateNode(object sender, EventArgs args)
        {
            string test_template_name = AutomatedTests.GetParameterValue("template", AutomatedTests.test_template_name);

            TreeNode node = AutomatedTests.findNodeWithName(test_template_name);
            // Assigning null clears the tree's selection, which the null check below then reports.
            AutomatedTests.TheTree.SelectedNode = node;
            AutomatedTests.TheTree.Refresh();

            if (AutomatedTests.TheTree.SelectedNode == null)
            {
                AutomatedTests.Fail("VMOpsTestProvider: Could not find test Template");
            }
            // Cleared after both success and failure.
            AutomatedTests.ClearTestState();
        }


        /// <summary>
        /// Turns on the display of templates by clicking the templates menu handler. Only in
        /// sequence mode is an already checked menu item treated as done. Outside sequence mode the
        /// handler is clicked whatever the item's current Checked state.
        /// </summary>
        public static void TestEnableTemplateDisplay(object sender, EventArgs args)
        {
            if (AutomatedTests.InSequenceMode && AutomatedTests.TheMainWindow.templatesToolStripMenuItem1.Checked)
            {
                AutomatedTests.logMessage = "Built-in templates already enabled. Nothing to do.";
                AutomatedTests.ClearTestState();
                return;
            }

            // The marker is set just before the click and cleared right after it, so it exists
            // only while the handler runs.
            AutomatedTests.testActive = "EnableTemplateDisplay";
            AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "templatesToolStripMenuItem1_Click");
            AutomatedTests.ClearTestState();
        }
        #endregion
    }
}
