/*
 * Registers GUI automation tests for host networks and VM network interfaces, and implements each
 * test as a static handler that drives the main window's network panel and the New Network and New
 * VM Network wizards. GetTestList names every handler by class and method string, together with
 * the parameter keys it reads and lists of other tests in the same set. Most handlers run over
 * several calls: while AutomatedTests.testActive is null they do the first action and then set it,
 * and later calls only poll until a condition holds or TestTimeout reports expiry. Completion is
 * judged against a static list-box item count recorded before the action, which must rise for add
 * tests and fall for delete tests. The wizard tests also share AutomatedTests.WizardStep and
 * WizardCompleted, and they handle one wizard page per call.
 */
using System;
using System.Windows.Forms;

using XenAdmin.Tests;
using XenAdmin.Diagnostics;
using XenAdmin.Dialogs;
using XenAdmin.Controls;
using XenAdminTests;
using XenAdmin.Wizards;
using XenAdmin.Model;

using XenAPI;


namespace XenAdmin
{
    /// <summary>
    /// Supplies the network test definitions and holds the per-test item counts that separate calls
    /// to the same handler compare against.
    /// </summary>
    class NetworkTestProvider : ITestProvider
    {
        #region ITestProvider Members

		/// <summary>
		/// Step labels of the New Network Wizard, indexed by AutomatedTests.WizardStep to build
		/// context-help names; for example, step 1 gives "New Network Wizard - Name".
		/// </summary>
		internal static String[] NewNetworkWizardSteps = { "Type", "Name", "Location" };

		/// <summary>
		/// Expected page titles of the New VM Network Wizard, in order.
		/// TestNewVMNetworkWizardPaneList checks the count and each title against this, and
		/// TestAddVMNetwork uses it for context-help names, so its length must match the wizard's
		/// real step count.
		/// </summary>
		internal static String[] NewVMNetworkWizardSteps = {"Location and Settings", "Finish"};

        /// <summary>
        /// Builds a new array on each call. Each definition binds to its handler only through the
        /// class and method name strings, so renaming a handler below means changing the matching
        /// string here. The first string array lists the keys that the handler reads with
        /// GetParameterValue.
        /// </summary>
        public ITestDefinition[] GetTestList()
        {
            ITestDefinition[] tests = {
                 new TestDefinition("DeleteNetwork", "", "XenAdmin.NetworkTestProvider", "TestDeleteNetwork",
                       new String[]{"network"}, new String[]{"SelectNetworkNode"}, new String[] { "CreateNetwork"}, true),
				 new TestDefinition("AddExternalNetwork", "", "XenAdmin.NetworkTestProvider", "TestAddExternalNetwork",
					   new String[]{"network", "description", "location", "vlan", "auto_add"}, 
					   new String[]{"LaunchNewNetworkWizard"}, new String[] { "AddServer"}, true),
				 new TestDefinition("AddInternalNetwork", "", "XenAdmin.NetworkTestProvider", "TestAddInternalNetwork",
					   new String[]{"network", "description", "location", "vlan", "auto_add"}, 
					   new String[]{"LaunchNewNetworkWizard"}, new String[] { "AddServer"}, true),
				 new TestDefinition("AddBondedNetwork", "", "XenAdmin.NetworkTestProvider", "TestAddBondedNetwork",
					   new String[]{"network", "description", "location", "vlan", "auto_add"}, 
					   new String[]{"LaunchNewNetworkWizard"}, new String[] { "AddServer"}, true),
            	new TestDefinition("CancelNewNetworkWizard", "", "XenAdmin.NetworkTestProvider", "TestCancelNewNetworkWizard", 
                       new String[] {}, new String[] { "LaunchNewNetworkWizard" }, null, false),
            	new TestDefinition("LaunchNewNetworkWizard", "", "XenAdmin.NetworkTestProvider", "TestLaunchNewNetworkWizard",
                       new String[] { }, new String[] { "SelectNetworkNode" }, null, false),
            	new TestDefinition("SelectNetworkNode", "", "XenAdmin.NetworkTestProvider", "TestSelectNetworkNode",
                       new String[] { }, new String[] { "SelectHostNode" }, null, false),
				 new TestDefinition("DeleteVMNetwork", "", "XenAdmin.NetworkTestProvider", "TestDeleteVMNetwork",
					   new String[]{"vm"}, new String[]{"SelectVMNetworkTab"}, new String[] { "AddVMNetwork"}, true),
				 new TestDefinition("AddVMNetwork", "", "XenAdmin.NetworkTestProvider", "TestAddVMNetwork",
					   new String[]{"vm", "network", "mac", "limit"}, new String[]{"SelectVMNetworkTab"}, new String[] { "CreateVM"}, true),
				 new TestDefinition("NewVMNetworkWizardPaneList", "", "XenAdmin.NetworkTestProvider", "TestNewVMNetworkWizardPaneList",
					   new String[]{}, new String[]{"LaunchNewVMNetworkWizard"}, null, false),
				 new TestDefinition("LaunchNewVMNetworkWizard", "", "XenAdmin.NetworkTestProvider", "TestLaunchNewVMNetworkWizard",
					   new String[]{ }, new String[]{"SelectVMNetworkTab"}, null, false),
				 new TestDefinition("SelectVMNetworkTab", "", "XenAdmin.NetworkTestProvider", "TestSelectVMNetworkTab",
					   new String[]{}, new String[]{"SelectVMNode"}, null, false),
            };
            // The order here is just list order; the name arrays inside each definition are what
            // link the tests to each other.
            return tests;
        }

        /// <summary>
        /// Size of the network list just before the remove click. The delete is treated as done
        /// once the list shrinks below this value.
        /// </summary>
        private static int _TestDeleteNetworkNodeCount = 0;

        /// <summary>
        /// Runs in two phases. On the first call (testActive null) it needs the Network tab
        /// selected, records the list size, selects the network whose name_label matches, clicks
        /// Remove and marks itself active. Later calls wait, with a budget of 240000 passed to
        /// TestTimeout, for the list to shrink.
        /// </summary>
        public static void TestDeleteNetwork(object sender, EventArgs args)
        {
            String networkName = AutomatedTests.GetParameterValue("network", AutomatedTests.test_network_name);
            long timeout = 240000;
            // Polling phase: any call after the remove click lands here and never repeats the
            // search or the click.
            if (AutomatedTests.testActive != null)
            {
                // When TestTimeout reports expiry, the call returns without clearing the test
                // state.
                if (AutomatedTests.TestTimeout(timeout))
                {
                    return;
                }
                // If the tab switch does not succeed yet, the call stops and the count is checked
                // again on a later call.
                if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
                {
                    return;
                }
                AutomatedTests.log.Debug("NetworkTestProvider: Checking if the network has been deleted: " +
					"Current list size is " + AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count.ToString() + 
					" while waiting for it to become less than " + _TestDeleteNetworkNodeCount.ToString());
                // Example: a recorded size of 5 and a current size of 4 ends the test through
                // ClearTestState. A size still at 5 calls NextLoop and keeps waiting.
                if (AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count < _TestDeleteNetworkNodeCount)
                {
                    AutomatedTests.ClearTestState();
                    return;
                }
                AutomatedTests.NextLoop();
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab == null)
            {
                AutomatedTests.Fail("Could not find the network tab.");
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab.Text == "Network")
            {
                AutomatedTests.capture(AutomatedTests.TheMainWindow);

				// The size must be recorded before the click, because the polling phase has no
				// other way to tell that a network went away.
				_TestDeleteNetworkNodeCount = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count;

				String targetNetwork = networkName;
				bool found = false;

                // Find the Network
                for (int i = 0; i < AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count; ++i)
                {
					// Every item's TheObject is cast to XenModelObject<Network>. The name
					// comparison is exact and case-sensitive, and the first match wins.
					XenModelObject<Network> n = (XenModelObject<Network>)AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items[i].TheObject;
					AutomatedTests.log.Debug("NetworkTestProvider: Looking at Network " + n.Local.name_label + " for deletion.");
                    if (n.Local.name_label.Equals(targetNetwork))
                    {
                        AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.SelectedIndex = i;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    AutomatedTests.Fail("Could not find network " + targetNetwork + " to delete.");
                    return;
                }

                // The panel's remove handler is invoked by its method name string, so the
                // wizard-free delete depends on that name staying the same.
                AutomatedTests.DoClick(AutomatedTests.TheMainWindow.TheNetworkPanel, "RemoveNetworkButton_Click");
                // Setting testActive only after the click sends every later call to the polling
                // branch above.
                AutomatedTests.testActive = "DeleteNetwork";

            }
            else
            {
                AutomatedTests.Fail("Current active tab is not the network tab!");
            }
        }
        #region Add Bond Network
		/// <summary>
		/// Network list size taken on the first active call of the bonded-network test; it is
		/// written to the debug log.
		/// </summary>
		private static int _TestAddBondedNetworkCount = 0;

		/// <summary>
		/// Handles one wizard page per call. On any page other than the bond details page, it
		/// selects the Bonded option, clicks Next and advances WizardStep. On the bond details page
		/// it tries to move two enabled NICs into the bond, and then cancels the wizard. If too few
		/// NICs are available it cancels early; in both cases the result is a ConditionalPass.
		/// </summary>
		public static void TestAddBondedNetwork(object sender, EventArgs args)
		{
			String autoAdd = AutomatedTests.GetParameterValue("auto_add", null);

            if (AutomatedTests.testActive == null &&AutomatedTests.testActive == null && NewNetworkWizard.TheNewNetworkWizard == null)
            {
                AutomatedTests.Fail("New Network Wizard is not up!");
                return;
            }
            // Jump over patch testModule
			if (NewNetworkWizard.TheNewNetworkWizard != null)
			{
                // Records the current step's title as the test module before any page handling,
                // while the wizard is still open.
                AutomatedTests.testModule = NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Text;
			}

            long timeout = 240000;

            AutomatedTests.NextLoop();

            if (NewNetworkWizard.TheNewNetworkWizard != null)
            {
                // First active call: the list size is captured, testActive is set, and the
                // wizard's autoAccept is switched on. Later calls skip this block.
                if (AutomatedTests.testActive == null)
                {
                    _TestAddBondedNetworkCount = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count;
                    AutomatedTests.log.Debug("NetworkTestProvider: Existing number of Networks in list : " + _TestAddBondedNetworkCount);
                    AutomatedTests.testActive = "AddBondNetwork";
                    NewNetworkWizard.TheNewNetworkWizard.autoAccept = true;
                }

                AutomatedTests.capture(NewNetworkWizard.TheNewNetworkWizard);
                AutomatedTests.TestContextHelp("New Network Wizard - " + NewNetworkWizardSteps[AutomatedTests.WizardStep]);


				AutomatedTests.log.Debug("NetworkTestProvider: Creating Network ... TabPage name is " + NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name);
                // Pages are recognised by the step's control Name, not by its position, so the
                // type page can appear at any step index.
                if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageBondDetails"))
                {
					
					// The box is ticked whenever auto_add is supplied; the parameter's text is not
					// parsed.
					if(autoAdd != null)
					{
						NewNetworkWizard.TheNewNetworkWizard.pageBondDetails.Details.cbxAutomatic.Checked = true;
					}

					CustomTreeView availNICs = NewNetworkWizard.TheNewNetworkWizard.pageBondDetails.Details.AvailableNICsTreeView;
					// Two passes are made, one NIC each, and each pass searches the tree from the
					// top. An empty tree or no enabled NIC in either pass cancels the wizard and
					// ends with a conditional pass, so a host with only one usable NIC never
					// reaches the code after the loop.
					for(int i = 0; i < 2; i++)
					{
						if (availNICs.Items.Count == 0)
						{
							AutomatedTests.log.Info("Not enough NICs to create bond on this host, test complete");
							NewNetworkWizard.TheNewNetworkWizard.buttonCancel.PerformClick();
							AutomatedTests.ConditionalPass();
							return;
						}
						else
						{
							if (!FindAvailableNIC(availNICs))
							{
								AutomatedTests.log.Info("Not enough enabled NICs to create bond on this host (may be in use already), test complete");
								NewNetworkWizard.TheNewNetworkWizard.buttonCancel.PerformClick();
								AutomatedTests.ConditionalPass();
								return;
							}
						}
					}
                   // After both NICs are moved, the wizard is cancelled rather than finished.
                   // WizardCompleted is set, and a pass is given if the 240000 budget has not run
                   // out.
                   NewNetworkWizard.TheNewNetworkWizard.buttonCancel.PerformClick();
                   AutomatedTests.WizardCompleted = true;
				   if (!AutomatedTests.TestTimeout(timeout))
				   {
					   AutomatedTests.ConditionalPass();
					   return;
				   }
                }
                else
                {
					// Any page other than bond details is treated as the network-type page: Bonded
					// is chosen, and Refresh repaints the radio button before Next is clicked.
					NewNetworkWizard.TheNewNetworkWizard.pageNetworkType.rbtnBondedNetwork.Checked = true;
					NewNetworkWizard.TheNewNetworkWizard.pageNetworkType.rbtnBondedNetwork.Refresh();
					NewNetworkWizard.TheNewNetworkWizard.buttonNext.PerformClick();
					// WizardStep advances only on this branch, and it must stay in step with the
					// page shown so that the Steps lookups index the right page.
					AutomatedTests.WizardStep++;

                }
            }
        }
		
		/// <summary>
		/// Selects each tree item in turn from index 0 and moves the first enabled one to the bond
		/// with MoveRightButton, returning true. It returns false for an empty tree or when no item
		/// is enabled. Selection is left on the last item it examined, and each item is cast to
		/// CustomTreeNode.
		/// </summary>
		private static bool FindAvailableNIC(CustomTreeView availNICs)
		{
			for(int i = 0; i < availNICs.Items.Count; i++)
			{
				availNICs.SelectedIndex = i;
				if (((CustomTreeNode)availNICs.SelectedItem).Enabled)
				{
					NewNetworkWizard.TheNewNetworkWizard.pageBondDetails.Details.MoveRightButton.PerformClick();
					return true;
				}
			}
			return false;
		}
        #endregion

		#region Add External Network
		/// <summary>
		/// Network list size at the first active call, before Finish; success requires the list to
		/// grow past it.
		/// </summary>
		private static int _TestAddExternalNetworkCount = 0;

		/// <summary>
		/// Multi-call driver for the New Network Wizard that creates an external network. Each call
		/// checks for a duplicate and for the wizard, polls for the result once Finish has been
		/// clicked, and otherwise fills in the current page and advances WizardStep. The timeout
		/// budget is 120000.
		/// </summary>
		public static void TestAddExternalNetwork(object sender, EventArgs args)
		{
			String targetNetwork = AutomatedTests.GetParameterValue("network", AutomatedTests.test_network_name);
			AutomatedTests.GetParameterValue("description", null);
			String location = AutomatedTests.GetParameterValue("location", null);
			String vlan = AutomatedTests.GetParameterValue("vlan", null);
			String autoAdd = AutomatedTests.GetParameterValue("auto_add", null);

			TreeNode node;
			// The duplicate check runs only before the test is active. findNodeWithName searches
			// by name, and any hit clears the test state and cancels an open wizard, so nothing is
			// created.
			if (AutomatedTests.testActive == null && AutomatedTests.PreventDuplication)
			{
				node = AutomatedTests.findNodeWithName(targetNetwork);
				if (node != null)
				{
					AutomatedTests.logMessage = "Network " + targetNetwork + " already exists. Since the 'PreventDuplicates' flag is set, there is nothing to do.";
					AutomatedTests.ClearTestState();
                    if (NewNetworkWizard.TheNewNetworkWizard != null)
                    {
                        NewNetworkWizard.TheNewNetworkWizard.CancelButton.PerformClick();
                    }
					return;
				}
			}

			// The wizard must be open on the first call. Later calls tolerate its absence, because
			// it closes after Finish.
			if (AutomatedTests.testActive == null && NewNetworkWizard.TheNewNetworkWizard == null)
			{
				AutomatedTests.Fail("New Network Wizard is not up!");
				return;
			}
			// Jump over patch testModule
			if (NewNetworkWizard.TheNewNetworkWizard != null)
			{
				AutomatedTests.testModule = NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Text;
			}

			long timeout = 120000;
			// After Finish, with time left, the network tab is polled. For example, a recorded
			// size of 3 and a current size of 4 passes. Until then the call falls through to
			// NextLoop; the wizard is already closed then, so no page code runs.
			if (AutomatedTests.WizardCompleted && !AutomatedTests.TestTimeout(timeout))
			{
				if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
				{
					return;
				}
				if (AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count > _TestAddExternalNetworkCount)
				{
					AutomatedTests.ConditionalPass();
					return;
				}
			}
			else
			{
				// Before Finish, or once the budget is spent, an expired timeout ends the call
				// here.
				if (AutomatedTests.TestTimeout(timeout))
				{
					return;
				}
			}
			AutomatedTests.NextLoop();
			if (NewNetworkWizard.TheNewNetworkWizard != null)
			{
				if (AutomatedTests.testActive == null)
				{
					_TestAddExternalNetworkCount = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count;
					AutomatedTests.log.Debug("NetworkTestProvider: Existing number of Networks in list : " + _TestAddExternalNetworkCount);
					AutomatedTests.testActive = "AddExternalNetwork";
				}
				AutomatedTests.capture(NewNetworkWizard.TheNewNetworkWizard);
				AutomatedTests.TestContextHelp("New Network Wizard - " + NewNetworkWizardSteps[AutomatedTests.WizardStep]);


				AutomatedTests.log.Debug("NetworkTestProvider: Creating Network ... TabPage name is " + NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name);
				// The last step clicks Finish, and every other step fills its page and clicks
				// Next. With three steps, steps 0 and 1 click Next and step 2 clicks Finish.
				// WizardStep increments in both cases.
				if (AutomatedTests.WizardStep == NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps.Count -1)
				{
					NewNetworkWizard.TheNewNetworkWizard.buttonFinish.PerformClick();
					AutomatedTests.WizardCompleted = true;
				}
				else
				{
					if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageNetworkType"))
					{
						// On the type page, External is chosen before Next so that the following
						// pages are the external-network ones.
						NewNetworkWizard.TheNewNetworkWizard.pageNetworkType.rbtnExternalNetwork.Checked = true;
						NewNetworkWizard.TheNewNetworkWizard.pageNetworkType.rbtnExternalNetwork.Refresh();
					}
					else if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageName"))
					{
						// The name comes from the network parameter, which the delete test and the
						// duplicate check also look up. The description is fixed text.
						NewNetworkWizard.TheNewNetworkWizard.pageName.txtName.Text = targetNetwork;
						NewNetworkWizard.TheNewNetworkWizard.pageName.txtDescription.Text = "Test network created by Automated Test";
					}
					else if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageNetworkDetails"))
					{
						if(location != null)
						{
							// location, vlan and auto_add are applied only when supplied, so the
							// wizard's defaults apply otherwise.
							NewNetworkWizard.TheNewNetworkWizard.pageNetworkDetails.cmbHostNicList.SelectedText = location;
						}
						if (vlan != null)
						{
							// int.Parse throws on non-numeric text. Boolean.Parse below accepts
							// only "true" or "false", ignoring case, and throws on anything else.
							NewNetworkWizard.TheNewNetworkWizard.pageNetworkDetails.nudVLAN.Value = int.Parse(vlan);
						}
						if(autoAdd != null)
						{
							NewNetworkWizard.TheNewNetworkWizard.pageNetworkDetails.cbxAutomatic.Checked = Boolean.Parse(autoAdd);
						}
					}
					NewNetworkWizard.TheNewNetworkWizard.buttonNext.PerformClick();
				}
				AutomatedTests.WizardStep++;
			}
		}
		#endregion

		#region Add Internal Network
		/// <summary>
		/// Network list size at the first active call of the internal-network test, compared
		/// against the list size after Finish.
		/// </summary>
		private static int _TestAddInternalNetworkNodeCount = 0;

		/// <summary>
		/// Follows the same call-by-call flow as TestAddExternalNetwork, including the duplicate
		/// guard, the Finish-then-poll logic and the 120000 budget. It differs only in choosing the
		/// Internal option and in the testActive value it sets.
		/// </summary>
		public static void TestAddInternalNetwork(object sender, EventArgs args)
		{
			String targetNetwork = AutomatedTests.GetParameterValue("network", AutomatedTests.test_network_name);
			AutomatedTests.GetParameterValue("description", null);
			String location = AutomatedTests.GetParameterValue("location", null);
			String vlan = AutomatedTests.GetParameterValue("vlan", null);
			String autoAdd = AutomatedTests.GetParameterValue("auto_add", null);

			TreeNode node;
			if (AutomatedTests.testActive == null && AutomatedTests.PreventDuplication)
			{
				node = AutomatedTests.findNodeWithName(targetNetwork);
				if (node != null)
				{
					AutomatedTests.logMessage = "Network " + targetNetwork + " already exists. Since the 'PreventDuplicates' flag is set, there is nothing to do.";
					AutomatedTests.ClearTestState();
                    if (NewNetworkWizard.TheNewNetworkWizard != null)
                    {
                        NewNetworkWizard.TheNewNetworkWizard.CancelButton.PerformClick();
                    }
					return;
				}
			}

			if (AutomatedTests.testActive == null && NewNetworkWizard.TheNewNetworkWizard == null)
			{
				AutomatedTests.Fail("New Network Wizard is not up!");
				return;
			}
			// Jump over patch testModule
			if (NewNetworkWizard.TheNewNetworkWizard != null)
			{
				AutomatedTests.testModule = NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Text;
			}

			long timeout = 120000;
			// After Finish the list must grow past the recorded size before the test passes;
			// otherwise, unless the time has expired, the call keeps looping.
			if (AutomatedTests.WizardCompleted && !AutomatedTests.TestTimeout(timeout))
			{
				if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
				{
					return;
				}
				if (AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count > _TestAddInternalNetworkNodeCount)
				{
					AutomatedTests.ConditionalPass();
					return;
				}
			}
			else
			{
				if (AutomatedTests.TestTimeout(timeout))
				{
					return;
				}
			}
			AutomatedTests.NextLoop();
			if (NewNetworkWizard.TheNewNetworkWizard != null)
			{
				if (AutomatedTests.testActive == null)
				{
					_TestAddInternalNetworkNodeCount = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count;
					AutomatedTests.log.Debug("NetworkTestProvider: Existing number of Networks in list : " + _TestAddInternalNetworkNodeCount);
					AutomatedTests.testActive = "AddInternalNetwork";
				}
				AutomatedTests.capture(NewNetworkWizard.TheNewNetworkWizard);
				AutomatedTests.TestContextHelp("New Network Wizard - " + NewNetworkWizardSteps[AutomatedTests.WizardStep]);

				AutomatedTests.log.Debug("NetworkTestProvider: Creating Network ... TabPage name is " + NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name);
				// The final step clicks Finish and sets WizardCompleted, which switches later
				// calls to the polling branch above.
				if (AutomatedTests.WizardStep == NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps.Count - 1)
				{
					NewNetworkWizard.TheNewNetworkWizard.buttonFinish.PerformClick();
					AutomatedTests.WizardCompleted = true;
				}
				else
				{
					if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageNetworkType"))
					{
						// Selecting Internal on the type page decides which detail pages the
						// wizard shows next.
						NewNetworkWizard.TheNewNetworkWizard.pageNetworkType.rbtnInternalNetwork.Checked = true;
						NewNetworkWizard.TheNewNetworkWizard.pageNetworkType.rbtnInternalNetwork.Refresh();
					}
					else if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageName"))
					{
						NewNetworkWizard.TheNewNetworkWizard.pageName.txtName.Text = targetNetwork;
						NewNetworkWizard.TheNewNetworkWizard.pageName.txtDescription.Text = "Test network created by Automated Test";
					}
					else if (NewNetworkWizard.TheNewNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageNetworkDetails"))
					{
						if (location != null)
						{
							NewNetworkWizard.TheNewNetworkWizard.pageNetworkDetails.cmbHostNicList.SelectedText = location;
						}
						if (vlan != null)
						{
							NewNetworkWizard.TheNewNetworkWizard.pageNetworkDetails.nudVLAN.Value = int.Parse(vlan);
						}
						if (autoAdd != null)
						{
							NewNetworkWizard.TheNewNetworkWizard.pageNetworkDetails.cbxAutomatic.Checked = Boolean.Parse(autoAdd);
						}
					}
					NewNetworkWizard.TheNewNetworkWizard.buttonNext.PerformClick();
				}
				AutomatedTests.WizardStep++;
			}
		}
		#endregion


        /// <summary>
        /// Finishes in a single call. It requires the tree's first root to have children and the
        /// New Network Wizard to be open, then captures the wizard, cancels it and clears the test
        /// state.
        /// </summary>
        public static void TestCancelNewNetworkWizard(object sender, EventArgs args)
        {
            // Indexing Nodes[0] assumes the tree has at least one root; a root with no children
            // means no pool or host is connected.
            if (AutomatedTests.TheTree.Nodes[0].Nodes.Count == 0)
            {
                AutomatedTests.Fail("No pool or host available. Cannot proceed with this test!");
                return;
            }

            if (NewNetworkWizard.TheNewNetworkWizard == null)
            {
                AutomatedTests.Fail("New Network Wizard is not up!");
                return;
            }

            AutomatedTests.capture(NewNetworkWizard.TheNewNetworkWizard);
            NewNetworkWizard.TheNewNetworkWizard.buttonCancel.PerformClick();
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Checks that a host or pool exists and that the Network tab is showing, then clicks Add
        /// through the panel's handler name. The test state is cleared at once, without waiting for
        /// the wizard; later tests check NewNetworkWizard.TheNewNetworkWizard themselves.
        /// </summary>
        public static void TestLaunchNewNetworkWizard(object sender, EventArgs args)
        {
            if (AutomatedTests.TheTree.Nodes[0].Nodes.Count == 0)
            {
                AutomatedTests.Fail("No pool or host available. Cannot proceed with this test?");
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab == null)
            {
                AutomatedTests.Fail("Could not find the network tab.");
                return;
            }

            if (AutomatedTests.TheTabs.SelectedTab.Text != "Network")
            {
                AutomatedTests.Fail("Current active tab is not the network tab!");
                return;
            }

            AutomatedTests.capture(AutomatedTests.TheMainWindow);
            AutomatedTests.DoClick(AutomatedTests.TheMainWindow.TheNetworkPanel, "AddNetworkButton_Click");
            AutomatedTests.ClearTestState();
        }

        /// <summary>
        /// Succeeds once SwitchTab reports the Network tab active. Until then it returns without
        /// clearing the test state, so the test stays unfinished.
        /// </summary>
        public static void TestSelectNetworkNode(object sender, EventArgs args)
        {
            if (AutomatedTests.TheTree.Nodes[0].Nodes.Count == 0)
            {
                AutomatedTests.Fail("No pool or host available. Cannot proceed with this test?");
                return;
            }
            if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
            {
                return;
            }

            AutomatedTests.log.Debug("NetworkTestProvider: Currently selected tab is [" + AutomatedTests.TheTabs.SelectedTab.Text + "]");
            AutomatedTests.ClearTestState();
        }
		#region VM Network Tests
		/// <summary>
		/// List sizes recorded before the VM interface delete and add actions. The delete test
		/// waits for the list to drop below its value, and the add test waits for the list to rise
		/// above its value.
		/// </summary>
		private static int _TestDeleteVMNetworkNodeCount = 0;
		private static int _TestAddVMNetworkNodeCount = 0;

		/// <summary>
		/// Two-phase like TestDeleteNetwork, but it works on the selected VM's interface list with
		/// a 120000 budget. The interface to remove is found by MAC when mac is given, otherwise by
		/// the index parameter, otherwise it is the last row.
		/// </summary>
		public static void TestDeleteVMNetwork(object sender, EventArgs args)
		{
			String vmName = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
			String macAddress = AutomatedTests.GetParameterValue("mac", null);
			String indexStr = AutomatedTests.GetParameterValue("index", null);
			long timeout = 120000;
			if (AutomatedTests.testActive != null)
			{
				if (AutomatedTests.TestTimeout(timeout))
				{
					return;
				}
				if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
				{
					return;
				}
				if (AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count < _TestDeleteVMNetworkNodeCount)
				{
					AutomatedTests.ClearTestState();
					return;
				}
				AutomatedTests.NextLoop();
				return;
			}


			// Check the selected VM
			if (AutomatedTests.TheTree.SelectedNode.Text != vmName)
			{
				AutomatedTests.Fail("Could not find test VM.");
				return;
			}
			if (AutomatedTests.TheTabs.SelectedTab == null)
			{
				AutomatedTests.Fail("Could not find the network tab.");
				return;
			}

			if (AutomatedTests.TheTabs.SelectedTab.Text != "Network")
			{
				AutomatedTests.Fail("Current active tab is not the network tab!");
				return;
			}

			AutomatedTests.capture(AutomatedTests.TheMainWindow);

			_TestDeleteVMNetworkNodeCount = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count;

			// Default target is the last row; for example, three interfaces give index 2.
			int index = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count - 1;
			if (macAddress != null)
			{
				index = -1;
				for (int i = 0; i < AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count; ++i)
				{
					// Rows whose TheObject is null are skipped. The others are cast to
					// XenModelObject<VIF>, and MACs are compared after ToLower on both sides, so
					// case does not matter.
					Object obj = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items[i].TheObject;
					if (obj != null)
					{
						String vifMAC = ((XenModelObject<VIF>)obj).Local.MAC;
						if (vifMAC.ToLower().Equals(macAddress.ToLower()))
						{
							index = i;
							break;
						}
					}
				}
				if (index < 0)
				{
					AutomatedTests.Fail("Could not find network interface " + macAddress + " to delete.");
					return;
				}
			}
			else if (indexStr != null)
			{
				// int.Parse throws on non-numeric text. The value is then used directly as the
				// list's SelectedIndex.
				index = int.Parse(indexStr);
			}
			AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.SelectedIndex = index;

			AutomatedTests.DoClick(AutomatedTests.TheMainWindow.TheNetworkPanel, "RemoveNetworkButton_Click");
			// Marking the test active after the click moves later calls to the shrink-polling
			// branch at the top.
			AutomatedTests.testActive = "DeleteVMNetwork";
		}

		/// <summary>
		/// Drives the New VM Network Wizard one page per call, using the same WizardStep,
		/// WizardCompleted and Finish-then-poll scheme as the host network tests. Success means the
		/// VM's interface list grows past the size recorded on the first active call.
		/// </summary>
		public static void TestAddVMNetwork(object sender, EventArgs args)
		{
			AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);
			String targetNetwork = AutomatedTests.GetParameterValue("network", null);
			String mac = AutomatedTests.GetParameterValue("mac", "auto");
			String limit = AutomatedTests.GetParameterValue("limit", null);

			// Jump over patch testModule
			if (NewVMNetworkWizard.TheNewVMNetworkWizard != null)
			{
				// Takes the current step title as the test module while the wizard exists; after
				// Finish the wizard is gone and this is skipped.
				AutomatedTests.testModule = NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Text;
			}

			long timeout = 120000;
			// Once Finish has been clicked and time remains, the call polls the Network tab for a
			// larger interface list; otherwise an expired timeout ends the call.
			if (AutomatedTests.WizardCompleted && !AutomatedTests.TestTimeout(timeout))
			{
				if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
				{
					return;
				}
				if (AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count > _TestAddVMNetworkNodeCount)
				{
					AutomatedTests.ConditionalPass();
					return;
				}
			}
			else
			{
				if (AutomatedTests.TestTimeout(timeout))
				{
					return;
				}
			}
			AutomatedTests.NextLoop();
			if (NewVMNetworkWizard.TheNewVMNetworkWizard != null)
			{
				if (AutomatedTests.testActive == null)
				{
					_TestAddVMNetworkNodeCount = AutomatedTests.TheMainWindow.TheNetworkPanel.TheHeaderListBox.Items.Count;
					AutomatedTests.testActive = "AddVMNetwork";
				}
				AutomatedTests.capture(NewVMNetworkWizard.TheNewVMNetworkWizard);
				AutomatedTests.TestContextHelp("Add VM Network Wizard - " + NewVMNetworkWizardSteps[AutomatedTests.WizardStep]);


				// With the two steps in NewVMNetworkWizardSteps, step 0 (the location page) is
				// filled and Next is clicked, then step 1 clicks Finish.
				if (AutomatedTests.WizardStep == NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps.Count - 1)
				{
					NewVMNetworkWizard.TheNewVMNetworkWizard.buttonFinish.PerformClick();
					AutomatedTests.WizardCompleted = true;
				}
				else
				{
					if (NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps[AutomatedTests.WizardStep].Name.Equals("xenTabPageNetworkLocation"))
					{
						// Without a network parameter, the first listed network is chosen if the
						// list has any. With one, the first entry whose ToString equals it exactly
						// is selected, and no match leaves the combo unchanged.
						if (targetNetwork == null)
						{
							
							if(NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.cmbNetworkList.Items.Count > 0)
							{
								NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.cmbNetworkList.SelectedIndex = 0;
							}
						}
						else
						{
							foreach (ToStringWrapper<XenModelObject<Network>> w in NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.cmbNetworkList.Items)
							{
								if (w.ToString() == targetNetwork)
								{
									NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.cmbNetworkList.SelectedItem = w;
									break;
								}
							}
						}
						if (mac.ToLower() == "auto")
						{
							NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.rbtnAutoGen.Checked = true;
						}
						else
						{
							NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.rbtnManualMacAddress.Checked = true;
							NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.txtMACAddress.Text = mac;
						}
						if (limit != null)
						{
							// limit is written only when the limit box is enabled; otherwise it is
							// silently left out.
							if (NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.limitBox.Enabled)
							{
								NewVMNetworkWizard.TheNewVMNetworkWizard.pageNetworkLocation.limitBox.Text = limit;
							}
						}
					}
					NewVMNetworkWizard.TheNewVMNetworkWizard.buttonNext.PerformClick();
				}
				// The step counter advances after Finish as well, matching the host network tests.
				AutomatedTests.WizardStep++;
			}
		}

		/// <summary>
		/// Finishes in one call. It fails if the wizard is not open, if its step count differs from
		/// NewVMNetworkWizardSteps, or at the first step whose title differs from the expected one
		/// at the same index. If every title matches, it clears the test state.
		/// </summary>
		public static void TestNewVMNetworkWizardPaneList(object sender, EventArgs args)
		{
			if (NewVMNetworkWizard.TheNewVMNetworkWizard == null)
			{
				AutomatedTests.Fail("New VM Network Wizard is not up!");
				return;
			}
			else
			{
				AutomatedTests.log.Debug("NetworkTestProvider: Checking panes of New VM Network Wizard.");
				AutomatedTests.capture(NewVMNetworkWizard.TheNewVMNetworkWizard);

				// The count is compared first so that the per-index loop below cannot read past
				// the end of the expected array.
				if (NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps.Count != NewVMNetworkWizardSteps.Length)
				{
					AutomatedTests.Fail("Incorrect number of panes in the Add Disk wizard. Expected - " + NewVMNetworkWizardSteps.Length + ", Actual - " + NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps.Count);
					return;
				}

				for (int i = 0; i < NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps.Count; i++)
				{
					if (!NewVMNetworkWizardSteps[i].Equals(NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps[i].Text))
					{
						AutomatedTests.Fail("Incorrect tab at index " + i + " Expected - " + NewVMNetworkWizardSteps[i] + " <<" +NewVMNetworkWizardSteps+ ">>, Actual " + NewVMNetworkWizard.TheNewVMNetworkWizard.myWizardProgress.Steps[i].Text);
						return;
					}
				}
				AutomatedTests.ClearTestState();
				return;
			}
		}
		/// <summary>
		/// Requires the tree selection to be the test VM, matched exactly by name, and the Network
		/// tab to be showing. It then clicks Add on the network panel and clears the test state at
		/// once; the wizard is checked by the tests that follow.
		/// </summary>
		public static void TestLaunchNewVMNetworkWizard(object sender, EventArgs args)
		{
			String vmName = AutomatedTests.GetParameterValue("vm", AutomatedTests.test_vm_name);

			// Check the selected VM
			if (!AutomatedTests.TheTree.SelectedNode.Text.Equals(vmName))
			{
				AutomatedTests.Fail("Could not find test VM.");
				return;
			}
			if (AutomatedTests.TheTabs.SelectedTab == null)
			{
				AutomatedTests.Fail("Could not find the network tab.");
				return;
			}

			if (AutomatedTests.TheTabs.SelectedTab.Text != "Network")
			{
				AutomatedTests.Fail("Current active tab is not the network tab!");
				return;
			}

			AutomatedTests.capture(AutomatedTests.TheMainWindow);
			AutomatedTests.DoClick(AutomatedTests.TheMainWindow.TheNetworkPanel, "AddNetworkButton_Click");
			AutomatedTests.ClearTestState();
		}

		/// <summary>
		/// Succeeds once SwitchTab makes the Network tab active for the selected node, logging the
		/// tab's text. Until then it returns without clearing the test state.
		/// </summary>
		public static void TestSelectVMNetworkTab(object sender, EventArgs args)
		{
			// waits till we switch to the VM Network tab
			if (!AutomatedTests.SwitchTab(AutomatedTests.TheMainWindow.TabPageNetwork))
			{
				return;
			}

			AutomatedTests.log.Debug("NetworkTestProvider: Currently selected tab is [" + AutomatedTests.TheTabs.SelectedTab.Text + "]");
			AutomatedTests.ClearTestState();
		}
		#endregion
        #endregion
    }
}
