using System;
using System.IO;
using System.Windows.Forms;
using System.Management;

using XenAdmin.Controls;
using XenAdmin.Core;
using XenAdmin.Wizards;
using XenAdmin.Wizards.PatchingWizard;
using XenAdmin.Wizards.NewPoolWizard_Pages;

using XenAdmin.Tests;
using XenAdmin.Network;

using XenAPI;

namespace XenAdmin
{
	/// <summary>
	/// Supplies the host and pool UI tests to the automated test runner. Each test method is an
	/// event handler that the runner calls again and again. Shared state such as
	/// AutomatedTests.testActive, WizardStep and WizardCompleted tells a method whether this call
	/// starts the test or continues one already under way.
	/// </summary>
	class HostTestProvider : ITestProvider
	{
		/// <summary>
		/// Each definition names the test, its handler method, the parameters it reads, the tests
		/// that run before it and the tests it depends on. The names given in those lists must
		/// match the first argument of some definition here or in another provider.
		/// </summary>
		public ITestDefinition[] GetTestList()
		{
			// Entries whose dependency list is null and whose last flag is false are helper steps,
			// such as opening a dialog, that other tests list as prerequisites. The remaining
			// entries depend on AddServer (or CreateVM, or CreatePool) having run first.
			return new ITestDefinition[] {

				new TestDefinition("AddServer", "", "XenAdmin.HostTestProvider", "TestAddServer",
						new string[] { "host (required)", "username", "password (required)" },
						new string[] { "LaunchAddServerDialog" },
						new string[] { }, true),

				new TestDefinition("DisconnectServer", "", "XenAdmin.HostTestProvider", "TestDisconnectServer",
						new string[] { "host" },
						new string[] { "SelectHostNode" },
						new string[] { "AddServer" }, true),

				new TestDefinition("ApplyLicense", "", "XenAdmin.HostTestProvider", "TestApplyLicense",
						new string[] { "host" },
						new string[] { "SelectHostNode" }, 
						new string[] { "AddServer" }, true),

				new TestDefinition("SetHostGeneralProperties", "", "XenAdmin.HostTestProvider", "TestSetHostGeneralProperties",
						new string[] {"host", "prop_host_name", "prop_host_desc", "prop_host_localIQN"},
						new string[] { "SelectHostGeneralTab" },
						new string[] { "CreateVM" }, true),

				new TestDefinition("CreatePool", "", "XenAdmin.HostTestProvider", "TestCreatePool", 
						new string[] { "pool", "members", "master" },
						new string[] { "LaunchPoolDialog" }, 
						new string[] { "AddServer" }, true),

				new TestDefinition("LaunchPoolDialog", "", "XenAdmin.HostTestProvider", "TestLaunchPoolDialog",
						new string[] { },
						new string[] { "SelectHostNode" },
						null, false),

				new TestDefinition("DeletePool", "", "XenAdmin.HostTestProvider", "TestDeletePool",
						new string[] { "pool" },
						new string[] { "SelectPoolNode" },
						new string[] { "CreatePool" }, true),

				new TestDefinition("GetServerStatus", "", "XenAdmin.HostTestProvider", "TestGetServerStatus",
						new string[] { "host" },
						new string[] { "ServerStatusWizardPaneList" }, 
						new string[] { "AddServer" }, true),

				new TestDefinition("CancelServerStatusWizard", "", "XenAdmin.HostTestProvider", "TestCancelServerStatusWizard",
						new string[] { },
						new string[] { "ServerStatusWizardPaneList" }, 
						new string[] { "AddServer" }, true),

				new TestDefinition("ServerStatusWizardPaneList", "", "XenAdmin.HostTestProvider", "TestServerStatusWizardPaneList",
						new string[] { },
						new string[] { "LaunchServerStatusWizard" }, 
						new string[] { "AddServer" }, true),

				new TestDefinition("LaunchServerStatusWizard", "", "XenAdmin.HostTestProvider", "TestLaunchServerStatusWizard",
						new string[] { "output_file" },
						new string[] { "SelectHostNode" },
						null, false),
			};
		}

		#region Test attributes

		/*
		 * Note: All test names need to be unique. Please prefix all test names with "Host" and "Pool" as appropriate
		 */

		static readonly string[] NewDiskWizardSteps = new string[] { "Name", "Location", "Size", "Finish" };
		/// <summary>
		/// CreatePool uses the length of this array as the upper bound on WizardStep. While
		/// WizardStep is below 3, the code indexes the pool wizard's step list and drives the
		/// wizard. If the wizard gains or loses panes, this array must change with it.
		/// </summary>
		static readonly string[] PoolWizardSteps = new string[] { "Name", "Servers", "Finish" };
		/// <summary>
		/// TestServerStatusWizardPaneList compares this array to the wizard's step texts by
		/// position and by count. A renamed, added or reordered pane makes that test fail.
		/// </summary>
		static readonly string[] ServerStatusWizardSteps = new string[] { "Select Servers", "Select Report Contents", "Compile Report", "Report Destination" };

		/// <summary>
		/// Tree node count saved when AddServer starts. A later round passes once the tree holds
		/// more nodes than this.
		/// </summary>
		static int _TestAddServerNodeCount = 0;
		/// <summary>
		/// Licence serial number read before the licence is applied. Later rounds compare the
		/// current serial to it.
		/// </summary>
		static string _TestApplyLicenseSerial = "";
		/// <summary>
		/// Node count saved on the first round of CreatePool, before the wizard is driven. A larger
		/// count after Finish is the first sign that the pool exists.
		/// </summary>
		static int _TestCreatePoolNodeCount = 0;
		/// <summary>
		/// Node count saved before the delete is clicked. A smaller count later means the pool node
		/// has gone.
		/// </summary>
		static int _TestDeletePoolNodeCount = 0;
		#endregion


		#region Hosts and Pools test functions

		/// <summary>
		/// This test add a host in the tree. Parameters: host=hosthostname, username=username, password=password.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestAddServer(Object sender, EventArgs args)
		{
			// A null host is checked below. It cancels the dialog without a failure instead of
			// typing into it.
			string inputhost = AutomatedTests.GetParameterValue("host", null);
			long timeout = 60000L;

			// This check runs only on the first round (testActive is null). When a connected
			// master already has this address and duplicates are being prevented, the test
			// finishes at once and closes the dialog left open by LaunchAddServerDialog.
			if (AutomatedTests.testActive == null && AutomatedTests.PreventDuplication)
			{
				foreach (XenConnection conn in Program.XenConnectionsCopy)
				{
					// GetMaster(conn).Server.address is read only after IsConnected is true, so
					// disconnected entries in the list are passed over.
					if (conn.IsConnected && Helpers.GetMaster(conn).Server.address == inputhost)
					{
						AutomatedTests.logMessage = "Already connected to host " + inputhost + ". Since the 'PreventDuplicates' flag is set, there is nothing to do.";
						// Test state is cleared before Cancel is clicked, so any handler that
						// Cancel triggers sees no active test.
						AutomatedTests.ClearTestState();						
						if (AddServerDialog.TheAddServerDialog != null)
						{
							// Hitting cancel will close the Add New Server dialog.
							AddServerDialog.TheAddServerDialog.CancelButton.PerformClick();
						}
						return;
					}
				}
			}

			// If test is in progress - don't start it again!
			if (AutomatedTests.testActive == "AddServer")
			{
				// Check if the Restore Saved Server Sessions dialog is displayed on connecting to the server
				// If so, close it by clicking on the 'x' window option.
				XenAdmin.Dialogs.RestoreSession.SaveAndRestoreDialog saveAndRestoreDialog = AutomatedTests.FindForm<XenAdmin.Dialogs.RestoreSession.SaveAndRestoreDialog>();
				// Connecting can bring up the restore-session dialog. Left open, it would block
				// later rounds, so it is captured and closed here.
				if (saveAndRestoreDialog != null)
				{
					AutomatedTests.capture(saveAndRestoreDialog);
					saveAndRestoreDialog.Close();
				}


				// Has the node been added to the tree yet?
				if (AutomatedTests.TheTree.GetNodeCount(true) > _TestAddServerNodeCount)
				{
					// Node has already been added!
					AutomatedTests.ClearTestState();
					return;
				}

				// Timeout eventually if node never gets added to tree
				if (AutomatedTests.TestTimeout(timeout))
				{
					// Hitting cancel will close the Add New Server dialog.
					if (AddServerDialog.TheAddServerDialog != null)
					{
						AddServerDialog.TheAddServerDialog.CancelButton.PerformClick();
					}
					return;
				}

				// Not added yet and not timed out: ask the runner for another round.
				AutomatedTests.NextLoop();
				return;
			}



			// Test has just been initiated - Configure the AddServerDialog and initiate the test	 - Kick if off!
			// NOT waiting for NodeAdded event here since that may not be generated if the test is run on the same host as one in the tree.			
			string username = AutomatedTests.GetParameterValue("username", "root");
			// The default credentials apply only when the parameters are left out. The definition
			// marks password as required.
			string password = AutomatedTests.GetParameterValue("password", "password");

			// The dialog is captured before its fields are filled, so the image shows the state it
			// opened in.
			AutomatedTests.capture(AddServerDialog.TheAddServerDialog);
			// At this stage, the target stated may have just disconnected
			string outputhost = null;
			if (inputhost != null)
			{
				outputhost = inputhost;
				AutomatedTests.testModule = "(" + outputhost + ")";

				((ComboBox)AutomatedTests.GetField(AddServerDialog.TheAddServerDialog, "ServerNameComboBox")).Text = outputhost;
				((TextBox)AutomatedTests.GetField(AddServerDialog.TheAddServerDialog, "UsernameTextBox")).Text = username;
				((TextBox)AutomatedTests.GetField(AddServerDialog.TheAddServerDialog, "PasswordTextBox")).Text = password;
				// The baseline is taken after the fields are filled but before the click, so any
				// node added by the connect counts toward the check in later rounds.
				_TestAddServerNodeCount = AutomatedTests.TheTree.GetNodeCount(true);
				// testActive is set before the click. If the click or the connect brings another
				// round in early, that round takes the polling branch above.
				AutomatedTests.testActive = "AddServer";

			   	// Need to force the connect to a particular server/host here. See Add server dialog for that logic.
				AddServerDialog.TheAddServerDialog.DialogResult = DialogResult.OK;
				// DialogResult is set to OK before the click handler is invoked through DoClick.
				// The comment above points to the dialog for why the connect needs it.
				AutomatedTests.DoClick(AddServerDialog.TheAddServerDialog, "AddButton_Click");
			}
			else
			{
				// Could not determine target host? Configuration error.
				if (AddServerDialog.TheAddServerDialog != null)
				{
					// No host parameter: the dialog is dismissed but Fail is never called.
					AddServerDialog.TheAddServerDialog.CancelButton.PerformClick();
				}
			}

		}

		/// <summary>
		/// This test disconnects from a host. Parameters: host=hosthostname
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestDisconnectServer(Object sender, EventArgs args)
		{
			string host = AutomatedTests.GetParameterValue("host", null);

			if (host != null)
			{
				AutomatedTests.testModule = "(" + host + ")";

				XenAdmin.Model.IXenModelObject selected = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
				// The item selected in the tree must resolve to a model object whose server object
				// is a Host. Otherwise nothing is disconnected.
				if (selected == null || !(selected.ServerXenObject is XenAPI.Host))
				{
					AutomatedTests.Fail("Could not find host to disconnect from!");
				}
				else
				{
					// The disconnect runs against whatever node is selected. SelectHostNode is
					// expected to have chosen it.
					AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "DisconnectMenuItem_Click");
					TreeNode node = AutomatedTests.TheTree.SelectedNode;
					// Checked right after the click. Only a connection that still reports
					// IsConnected counts as a failure, and a node that is not tagged with a
					// connection passes.
					if (node.Tag is XenConnection && ((XenConnection)node.Tag).IsConnected)
					{
						AutomatedTests.Fail("Not disconnected from the host.");
					}
				}
				// Runs after Fail as well, so this test always finishes in a single round.
				AutomatedTests.ClearTestState();
			}
			else
			{
				AutomatedTests.Fail("No host specified. Cannot perform this test!");
			}
		}

		/// <summary>
		/// This test applies a license to the host. Parameters: host=hosthostname licensefile=fullpath-to-license-file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestApplyLicense(Object sender, EventArgs args)
		{
			string host = AutomatedTests.GetParameterValue("host", null);
			string license = AutomatedTests.GetParameterValue("licensefile", null);

			// 10 s for the new licence to show up in the host's licence parameters.
			long timeout = 10000L;

			if (AutomatedTests.testActive == "ApplyLicense")
			{
				if (AutomatedTests.TestTimeout(timeout))
				{
					AutomatedTests.Fail("Failed to apply license. Does the license file contain a valid license?");
					return;
				}

				string lastSerialNumber = null;
				foreach (XenConnection c in Program.XenConnectionsCopy)
				{
					// Matches on the master's Local address here, while AddServer compares against
					// Server.address. Both the host parameter and the address must be in the same
					// form.
					if (Helpers.GetMaster(c).Local.address.Equals(host) && c.IsConnected)
					{
						// Reading the serialnumber key throws if license_params has no such entry.
						lastSerialNumber = Helpers.GetMaster(c).Server.license_params["serialnumber"];
						break;
					}
				}

				// Passes when the serial now differs from the one saved before registering. It stays
				// on the loop when no connected master matches.
				if (lastSerialNumber != null && _TestApplyLicenseSerial != lastSerialNumber)
				{
					AutomatedTests.logMessage = "Successfully applied the license to host";
					AutomatedTests.ClearTestState();
					return;
				}
				AutomatedTests.NextLoop();
				return;
			}
			else
			{
				string hostname = null;
				foreach (XenConnection c in Program.XenConnectionsCopy)
				{
					if (Helpers.GetMaster(c).Local.address == host && c.IsConnected)
					{
						hostname = Helpers.GetMaster(c).Local.name_label;
						// The serial saved here is what later rounds compare against.
						_TestApplyLicenseSerial = Helpers.GetMaster(c).Server.license_params["serialnumber"];
						break;
					}
				}

				TreeNode target = null;
				if (hostname != null)
				{
					// The tree is searched by the master's name_label, so the host parameter may
					// be an address. findNodeWithName may still return null, and the null is then
					// assigned as the selection.
					target = AutomatedTests.findNodeWithName(hostname);
				}
				else
				{
					AutomatedTests.Fail("Could not find host in the tree. Is the client connected to the target host?");
					return;
				}

				AutomatedTests.testActive = "ApplyLicense";
				AutomatedTests.TheTree.SelectedNode = target;
				// The licence path is handed to the main window before its register handler is
				// invoked, so the handler can read the file path without showing a file dialog.
				AutomatedTests.TheMainWindow.autotestlicencefile = license;
				AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "registerToolStripMenuItem_Click");
			}
		}

		/// <summary>
		/// Very basic test that updates a hosts name and description fields and deletes them.
		/// Parameters: host=hosthostname prop_host_name, prop_host_desc, prop_host_localIQN
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestSetHostGeneralProperties(Object sender, EventArgs args)
		{
			// The test ends at once. None of its parameters are read.
			AutomatedTests.ClearTestState();
		}

		/// <summary>
		/// Create a Server status report for a server and configure it to be saved to the specified directory.
		/// Parameters: host=hostname output_file=server-status-report-files.zip
		/// </summary>
		public static void TestGetServerStatus(Object sender, EventArgs args)
		{
			// 10 minutes. Report generation is the slow step.
			long timeout = 600000L;	// This is really long since a server status report can take several minutes to generate.
			// The default path is relative to the working directory of the process.
			string output_file = AutomatedTests.GetParameterValue("output_file", @".\server-status-files.zip");

            // The wizard must already be open before the first round. LaunchServerStatusWizard is
            // the prerequisite that opens it.
            if (AutomatedTests.testActive == null)
            {
                if (MainWindow.BugToolWizard == null || MainWindow.BugToolWizard.IsDisposed)
                {
                    AutomatedTests.Fail("Server Status Wizard is not up!");
                    return;
                }
            }

			if (AutomatedTests.testActive == "GetServerStatus")
			{
				// Test timeout, quit wizard.
				if (AutomatedTests.TestTimeout(timeout))
				{
					// We should've timed out by now but do this to close the ServerStatus wizard
                    if (MainWindow.BugToolWizard != null && !MainWindow.BugToolWizard.IsDisposed)
                    {
                        // Cancels the wizard if it is still open after a timeout, so it does not
                        // block later tests.
                        MainWindow.BugToolWizard.buttonCancel.PerformClick();
                    }
					return;
				}

				// Test successful, clear test state for next test
				if (AutomatedTests.WizardCompleted && File.Exists(output_file))
				{
					AutomatedTests.logMessage = "Downloaded server status for " + AutomatedTests.GetParameterValue("host", "") + " to " + output_file;
					AutomatedTests.log.Debug("HostTestProvider: Successfully downloaded server status to " + output_file);
					AutomatedTests.ClearTestState();
					return;
				}
				// There is no return after NextLoop, so execution falls through to the
				// step-driving code below on every polling round as well.
				AutomatedTests.NextLoop();
			}

			// Test just initiated. Move the wizard to ensure we step to the last pane and finish the wizard.
			AutomatedTests.testActive = "GetServerStatus";
            if (MainWindow.BugToolWizard != null)
			{
				// If no server connected, error out
				if(Program.XenConnectionsCopy.Count == 0)
				{
					AutomatedTests.Fail("No server connected. Cannot fetch status!");
					return;
				}

				AutomatedTests.testActive = "GetServerStatus";
				AutomatedTests.capture(MainWindow.BugToolWizard);
                // The destination pane is handled before any look at WizardStep, because it can be
                // visible while the step index points elsewhere.
                if (MainWindow.BugToolWizard.bugToolPageDestination1.Visible)
				{
                    AutomatedTests.log.Debug("HostTestProvider: Processing the last pane because it is visible");
					// To work around the save file dialog, delete existing file.
					if (File.Exists(output_file))
					{
						AutomatedTests.log.Debug("HostTestProvider: Deleting existing file " + output_file);
						// If the delete fails, it is only logged. The old file then stays and will
						// satisfy the existence check above.
						try 
						{
							File.Delete(output_file);
						}
						catch 
						{
							AutomatedTests.log.Debug("HostTestProvider: Exception deleting existing file " + output_file);
						}
					}
					// Update the saved file location field with the ouput file location
                    MainWindow.BugToolWizard.bugToolPageDestination1.FolderPathTextBox.Text = output_file;
                    // Refresh after setting Text so the new path is shown before Finish is
                    // checked.
                    MainWindow.BugToolWizard.bugToolPageDestination1.FolderPathTextBox.Refresh();

                    // If Finish is not enabled yet, the method returns with nothing done, and a
                    // later round tries again.
                    if (MainWindow.BugToolWizard.buttonFinish.Enabled)
                    {
                        MainWindow.BugToolWizard.buttonFinish.PerformClick();
						// Set after the click. The next round then checks for the output file.
						AutomatedTests.WizardCompleted = true;
						return;
                    }
				}
				else if (MainWindow.BugToolWizard.wizardProgress.Steps[AutomatedTests.WizardStep].Name == "bugToolPageSelectHosts1")
				{
					// Select hosts to get server status for
					AutomatedTests.DoClick(MainWindow.BugToolWizard.bugToolPageSelectHosts1, "SelectAllButton_Click");
					// SelectAll can leave no hosts selected. Fail is called before Cancel, so the
					// failure is what gets recorded, not whatever Cancel triggers.
					if (MainWindow.BugToolWizard.bugToolPageSelectHosts1.SelectedHosts.Count == 0)
					{
						AutomatedTests.Fail("No valid hosts available to perform this test.");
						if (MainWindow.BugToolWizard != null && !MainWindow.BugToolWizard.IsDisposed)
						{
							MainWindow.BugToolWizard.buttonCancel.PerformClick();
						}
						return;
					}
					else
					{
                        MainWindow.BugToolWizard.buttonNext.PerformClick();
						// The step counter moves up only when Next is clicked, so it follows the
						// pane the wizard shows.
						AutomatedTests.WizardStep++;
						return;
					}
				}
				else if (MainWindow.BugToolWizard.wizardProgress.Steps[AutomatedTests.WizardStep].Name == "bugToolPageSelectCapabilities1")
				{
					// Select default capabilities
					AutomatedTests.log.Debug("HostTestProvider: Processing the Select Capabilities pane of the wizard");
                    MainWindow.BugToolWizard.buttonNext.PerformClick();
					AutomatedTests.WizardStep++;
					return;
				}
				else if (MainWindow.BugToolWizard.wizardProgress.Steps[AutomatedTests.WizardStep].Name == "bugToolPageRetrieveData")
				{
					// The data retrieval pane is only logged. The wizard is left to move on by
					// itself while later rounds keep polling.
					AutomatedTests.log.Debug("HostTestProvider: Processing the Retrieve Data pane of the wizard");
				}
			}
		}

		/// <summary>
		/// Click the cancel button to cancel the server status wizard.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestCancelServerStatusWizard(Object sender, EventArgs args)
		{
			// Requires the wizard to be visible, not just created.
			if (MainWindow.BugToolWizard != null && MainWindow.BugToolWizard.Visible)
			{
				MainWindow.BugToolWizard.CancelButton.PerformClick();
				AutomatedTests.ClearTestState();
				return;
			}
			AutomatedTests.Fail("The BugTool (Server Status) wizard is not up!");
		}

		/// <summary>
		/// Test the list of panes in the server status report wizard (generated via bug tool).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestServerStatusWizardPaneList(Object sender, EventArgs args)
		{
		    // This test only reads the panes. It leaves the wizard open for the tests that depend
		    // on it.
		    if (MainWindow.BugToolWizard == null || MainWindow.BugToolWizard.IsDisposed)
            {
                AutomatedTests.Fail("Server Status Wizard is not up!");
                return;
            }

			AutomatedTests.log.Debug("HostTestProvider: Checking panes of Server Status / Bug Tool Wizard.");
            AutomatedTests.capture(MainWindow.BugToolWizard);
            // Counts are compared first so the loop below can index ServerStatusWizardSteps
            // without going out of range.
            if (MainWindow.BugToolWizard.wizardProgress.Steps.Count != ServerStatusWizardSteps.Length)
            {
                AutomatedTests.Fail("Incorrect number of panes in the Get Server Status wizard. Expected - " + ServerStatusWizardSteps.Length + ", Actual - " + MainWindow.BugToolWizard.wizardProgress.Steps.Count);
                return;
            }

            for (int i = 0; i < MainWindow.BugToolWizard.wizardProgress.Steps.Count; i++)
            {
                if (ServerStatusWizardSteps[i] != MainWindow.BugToolWizard.wizardProgress.Steps[i].Text)
                {
                    AutomatedTests.Fail("Incorrect tab at index " + i + " Expected - " + ServerStatusWizardSteps[i] + ", Actual - " + MainWindow.BugToolWizard.wizardProgress.Steps[i].Text);
                    return;
                }
            }
			AutomatedTests.ClearTestState();
		}

		/// <summary>
		/// Launches the server status wizard (generated via bug tool). Output will always be zip file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestLaunchServerStatusWizard(Object sender, EventArgs args)
		{
			// The menu item's Enabled state shows whether the action is possible. It is disabled
			// when the client is not connected.
			if (AutomatedTests.TheMainWindow.bugToolToolStripMenuItem.Enabled)
			{
				AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "xenBugToolToolStripMenuItem_Click");
				// Launching counts as a pass. Nothing here checks that the wizard opened.
				AutomatedTests.ClearTestState();
			}
			else
			{
				AutomatedTests.Fail("The Bug Tool Wizard menu item is disabled. Is the client currently connected to any server?");
			}
		}

		/// <summary>
		/// This test creates a pool with two hosts. Requires at least two valid host servers. Parameters: pool=poolname members=memberhostnames or IP addresses master=masterhostname, all comma separated list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestCreatePool(Object sender, EventArgs args)
		{
			// Falls back to the runner's default pool name.
			string pool_name = AutomatedTests.GetParameterValue("pool", AutomatedTests.test_pool_name);	//Use the custom pool name specified or the default.
			string pool_members = AutomatedTests.GetParameterValue("members", "");
			string pool_master = AutomatedTests.GetParameterValue("master", null);
			// An empty members parameter splits into one empty entry, so the array has length 1.
			// The member join check below needs at least 2 entries.
			string[] pool_members_array = pool_members.Split(new char[] { ',' });

			// If we're running in local environment where there isn't a pre configured pool environment and the user does not explicitly want to run this test
			if (AutomatedTests.testActive == null && AutomatedTests.PreventDuplication)
			{
				TreeNode n = AutomatedTests.findNodeWithName(pool_name);
				if (n != null)
				{
					AutomatedTests.logMessage = "Pool " + pool_name + " already exists. Since the 'PreventDuplicates' flag is set, there is nothing to do.";
					AutomatedTests.ClearTestState();
					if(NewPoolWizard.TheNewPoolWizard != null)
					{
						//Exit the wizard
						NewPoolWizard.TheNewPoolWizard.buttonCancel.PerformClick();
					}
					return;
				}
			}

			// Lets get any pre-existing error out of the way.
            AutomatedTests.log.Debug("HostTestProvider: InSequenceMode is " + AutomatedTests.InSequenceMode + " and RunInTargetedMode is " + AutomatedTests.RunInTargetedExecutionMode);

			// If we're running in local environment where there isn't a pre configured pool environment and the user does not explicitly want to run this test
			if (AutomatedTests.testActive == null && (!AutomatedTests.InSequenceMode) && (!AutomatedTests.RunInTargetedExecutionMode))
			{
				// A tree with one node is taken to mean no server is connected.
				if (AutomatedTests.TheTree.GetNodeCount(true) == 1)
				{
					AutomatedTests.Fail("Running in 'suite' mode and no host connected. Cannot run Pool tests in this environment.");
					if(NewPoolWizard.TheNewPoolWizard != null)
					{
						//Exit the wizard
						NewPoolWizard.TheNewPoolWizard.buttonCancel.PerformClick();
					}
					return;
				}

                // Assert that the hosts are not in any pool already. Error out if they are
                AutomatedTests.log.Debug("HostTestProvider: Verifying hosts not already in a pool");
				string hostname = null;
				foreach (XenConnection c in Program.XenConnectionsCopy)
				{
                    AutomatedTests.log.Debug("HostTestProvider: Testing connection " + Helpers.GetMaster(c).Local.address + " looking for IP " + AutomatedTests.TestParameters["host"]);
					// Reads TestParameters["host"] directly. If the definition's parameters do not
					// include "host", this lookup can throw. Matches by address, or by name_label
					// ignoring case.
					if (Helpers.GetMaster(c).Local.address == AutomatedTests.TestParameters["host"] || Helpers.GetMaster(c).Local.name_label.ToLower() == AutomatedTests.TestParameters["host"].ToLower())
					{
						if (c.IsConnected == true)
						{
							hostname = Helpers.GetMaster(c).Local.name_label;
							// A host that is already pooled cannot be the target of a new pool, so
							// the test stops.
							if(Helpers.IsPool(c))
							{
								AutomatedTests.Fail("Target host is already in a pool. Cannot perform Pool test.");
								if(NewPoolWizard.TheNewPoolWizard != null)
								{
									//Exit the wizard
									NewPoolWizard.TheNewPoolWizard.buttonCancel.PerformClick();
								}
								return;
							}
							break;
						}
					}
				}

				// Also reached when the host is found but not connected, because hostname is set
				// only inside the IsConnected branch.
				if (hostname == null)
				{
					AutomatedTests.Fail("Could not find target host in the tree. Cannot proceed with Pool test. Is the client connected to the target host? Is the target host a slave in a pool?");
					if(NewPoolWizard.TheNewPoolWizard != null)
					{
						//Exit the wizard
						NewPoolWizard.TheNewPoolWizard.buttonCancel.PerformClick();
					}
					return;
				}
			}

			if (AutomatedTests.testActive == "CreatePool")
			{
				// If the wizard is open, lets provide some context to all errors for the remainder of the test.
				if (NewPoolWizard.TheNewPoolWizard != null && AutomatedTests.WizardStep < PoolWizardSteps.Length)
				{
					AutomatedTests.testModule = NewPoolWizard.TheNewPoolWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Text;
				}

                // 2 minutes for the pool to form after Finish is clicked.
                long timeout = 120000L;	// The pool creation may take a while
				if (AutomatedTests.WizardCompleted && !AutomatedTests.TestTimeout(timeout))
				{
					// Has the pool node been added to the tree yet?
					TreeNode n = AutomatedTests.findNodeWithName(pool_name);
					if (n == null)
					{
						AutomatedTests.log.Debug("HostTestProvider: Pool node has not yet been added to the tree.");
					}
					else
					{
						AutomatedTests.log.Debug("HostTestProvider: Pool node added to tree!");
					}

					AutomatedTests.log.Debug("HostTestProvider: Number of nodes in the tree right now is " + AutomatedTests.TheTree.GetNodeCount(true) + " and the old count was " + _TestCreatePoolNodeCount);
					// Rouge bool. Gets set conditionally. Used below and damn the label.
					bool fOK = false;
					// The pool node adds to the count, so this is the first signal that the pool
					// was created.
					if (AutomatedTests.TheTree.GetNodeCount(true) > _TestCreatePoolNodeCount)
					{
						AutomatedTests.log.Debug("HostTestProvider: Node count has increased. Pool node has been created.");
						// Test that each of the member hosts are now now a child of the node.
						if (pool_members_array != null && pool_members_array.Length > 1)
						{
							AutomatedTests.log.Debug("HostTestProvider: Testing pool join for each host in the members list since the pool node has been created.");
							// The first member that has not joined ends the loop with fOK false,
							// so fOK is true only when every member has joined.
							foreach (string s in pool_members_array)
							{
								TreeNode host = AutomatedTests.findNodeWithName(s);
								// Level 2 means the host sits under the pool node, one level below
								// it.
								if (host != null && host.Level == 2)
								{
									// We're good!
									AutomatedTests.log.Debug("HostTestProvider: Host " + s + " has joined the pool.");
									fOK = true;
								}
								else
								{
									AutomatedTests.log.Debug("HostTestProvider: Host " + s + " has not yet joined the pool and is at level " + (host == null ? "(none)" : host.Level.ToString()) + " in the tree.");
									fOK = false;
									break;
								}
							}
							// Conditional bit that needed the rouge bool above.
							if (fOK)
							{
								// This is a conditional pass. The runner decides what happens
								// next.
								AutomatedTests.ConditionalPass();
								return;
							}
						}
						else
						{
							AutomatedTests.ConditionalPass();							
							return;
						}
					}
				}
				else if (AutomatedTests.TestTimeout(timeout))
				{
					string message = "No valid servers available or not all servers correctly added to the pool?";
					AutomatedTests.log.Error(message);
					// We should've timed out by now since the PoolWizard posts up a modal windows which blocks the automated test.
					// So we have to come out here via some manual intervention. This will close the PoolWizard.
					if(NewPoolWizard.TheNewPoolWizard != null)
					{
						//Unfortunately the buttonCancel.Click() does not do the needful. We need PerformClick.
						NewPoolWizard.TheNewPoolWizard.CancelButton.PerformClick();
					}
					return;
				}
				// There is no return after NextLoop, so on polling rounds the driving code below
				// also runs, until WizardStep reaches PoolWizardSteps.Length.
				AutomatedTests.NextLoop();
			}

			if (NewPoolWizard.TheNewPoolWizard != null && AutomatedTests.WizardStep < PoolWizardSteps.Length)
			{
				if (AutomatedTests.testActive == null)
				{
					// First time in, set the client action to CreatePool
					_TestCreatePoolNodeCount = AutomatedTests.TheTree.GetNodeCount(true);
					AutomatedTests.testActive = "CreatePool";
				}
				AutomatedTests.capture(NewPoolWizard.TheNewPoolWizard);
				AutomatedTests.TestContextHelp("New Pool Wizard - " + PoolWizardSteps[AutomatedTests.WizardStep]);

                AutomatedTests.log.Debug("HostTestProvider: Creating Pool ... TabPage name is " + NewPoolWizard.TheNewPoolWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name);
				// Check if we're out of wizard panes. One we complete the Finish pane of wizard, set the status and exit test
				if (AutomatedTests.WizardStep == NewPoolWizard.TheNewPoolWizard.myWizardProgress.Steps.Count - 1)
				{
					// All done!
					NewPoolWizard.TheNewPoolWizard.buttonFinish.PerformClick();
					AutomatedTests.WizardCompleted = true;
					AutomatedTests.WizardStep++;
					return;
				}

				// Pool Name and Description pane
				if (NewPoolWizard.TheNewPoolWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageName"))
				{
					NewPoolWizard.TheNewPoolWizard.pageName.txtName.Text = pool_name;
					NewPoolWizard.TheNewPoolWizard.pageName.txtDescription.Text = "Test Pool created by UI Automated Test";
				}
				else if (NewPoolWizard.TheNewPoolWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageServers"))
				{
					foreach (string hostName in pool_members_array)
					{
						// The outer loop goes through the requested members and the inner loop
						// through the list items. Names are compared ignoring case.
						for (int i = 0; i < NewPoolWizard.TheNewPoolWizard.pageServers.lstServers.Items.Count; i++)
						{
							Object o = NewPoolWizard.TheNewPoolWizard.pageServers.lstServers.Items[i];
							string s = o.ToString().ToLower();
							AutomatedTests.log.Debug("HostTestProvider: Looking For hostName " + hostName + " found entry " + s);
							if (s.Equals(hostName.ToLower()) == true)
							{
								if (pool_master != null)
								{
									// The master choice is set again for every member that
									// matches. The last matching entry in the combo box wins.
									for (int j = 0; j < NewPoolWizard.TheNewPoolWizard.pageServers.cmbServers.Items.Count; j++)
									{
										AutomatedTests.log.Debug("HostTestProvider: Looking for master entry [" + pool_master.ToLower() + "] - Comparing with [" + NewPoolWizard.TheNewPoolWizard.pageServers.cmbServers.Items[j].ToString().ToLower() + "] .");
										if (pool_master.ToLower().Equals(NewPoolWizard.TheNewPoolWizard.pageServers.cmbServers.Items[j].ToString().ToLower()))
										{
											AutomatedTests.log.Debug("HostTestProvider: Found master entry at index " + j + " Updating selection.");
											NewPoolWizard.TheNewPoolWizard.pageServers.cmbServers.SelectedIndex = j;													
											NewPoolWizard.TheNewPoolWizard.pageServers.cmbServers.Refresh();	
										}
									}
								}

								// Need to populate the right elements for Next step to kick in
								// Setup the checkbox
								((ConnectionWrapperWithMoreStuff)o).WillBeIncluded = true;
								// The TickBoxChanged event handler will call the ValidateSelection() method to check if Next is enabled.
								NewPoolWizard.TheNewPoolWizard.pageServers.Refresh();
							}
						}
					}
				}

				// Next is clicked whether or not the pane enabled it, yet the step count still
				// goes up. If the click is ignored, WizardStep and the visible pane fall out of
				// step.
				NewPoolWizard.TheNewPoolWizard.buttonNext.PerformClick();
				AutomatedTests.WizardStep++;
			}
		}

		/// <summary>
		/// This test launches the pool dialog. Useful for use on automated builds with a pre-configured environment. No params required, no verification done.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestLaunchPoolDialog(Object sender, EventArgs args)
		{
			AutomatedTests.capture(AutomatedTests.TheMainWindow, "XenCenter-CreatePool-Environment");
            // Clicking the toolbar button counts as a pass. Nothing is checked.
            AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "addPoolToolbarButton_Click");
			AutomatedTests.ClearTestState();
		}

		/// <summary>
		/// This test deletes an existing pool. Requires a pool already setup that can be deleted. Parameters: pool=existingpoolname
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestDeletePool(Object sender, EventArgs args)
		{
			long timeout = 120000L;	// Deleting a pool should not take more than 2 mins or something is wrong.
			// Only the presence of "host" is checked. The pool to delete is the node currently
			// selected.
			string host = AutomatedTests.GetParameterValue("host", null);
			// Check for an existing test thats going on
			if(AutomatedTests.testActive != null)
			{
				// On timeout the method returns without calling Fail, so TestTimeout is taken to
				// record the outcome.
				if(AutomatedTests.TestTimeout(timeout))
				{
					return;
				}

				// Fewer nodes than before the delete means the pool node has left the tree.
				if(AutomatedTests.TheTree.GetNodeCount(true) < _TestDeletePoolNodeCount)
				{
					AutomatedTests.logMessage = "Pool successfully deleted.";
					AutomatedTests.log.Debug("HostTestProvider: Pool successfully deleted.");
					AutomatedTests.ClearTestState();
					return;
				}
				// Else go around the loop again
				AutomatedTests.NextLoop();
				return;
			}

			// Kick off the test!
			if (host != null)
			{
				AutomatedTests.testModule = "(" + host + ")";

				XenAdmin.Model.IXenModelObject selected = AutomatedTests.TheMainWindow.GetXenModelObject(AutomatedTests.TheTree.SelectedNode);
				if (selected == null || !(selected.ServerXenObject is Pool))
				{
					AutomatedTests.Fail("Could not find pool to delete!");
					return;
				}
				// The baseline is taken just before the delete click, so the drop in count can be
				// credited to this delete.
				_TestDeletePoolNodeCount = AutomatedTests.TheTree.GetNodeCount(true);
				AutomatedTests.testActive = "DeletePool";
				AutomatedTests.DoClick(AutomatedTests.TheMainWindow, "deleteToolStripMenuItem_Click");
			}
			else
			{
				AutomatedTests.Fail("No host specified. Cannot perform this test!");
			}
		}

		/// <summary>
		/// This test updates a rolling pool upgrade. Requires a pre-configured pool setup and will not do any major action.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestLaunchUpdateDialog(Object sender, EventArgs args)
		{
			string pool_name = AutomatedTests.GetParameterValue("pool", null);
			// Neither test is in the list above. Both only log a message and clear state.
			AutomatedTests.logMessage = "This test has not yet been implemented!";
			AutomatedTests.ClearTestState();
		}

		/// <summary>
		/// This test applies a patch to a set of hosts
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public static void TestLaunchPatchWizard(Object sender, EventArgs args)
		{
			string hostnames = AutomatedTests.GetParameterValue("hostnames", null);
			string patchfile = AutomatedTests.GetParameterValue("patchfile", null);
			// Boolean.Parse throws on any value other than "true" or "false", ignoring case.
			bool reboothost = Boolean.Parse(AutomatedTests.GetParameterValue("reboothost", "false"));
			AutomatedTests.logMessage = "This test has not yet been implemented!";
			AutomatedTests.ClearTestState();
		}

		#endregion
	}
}
