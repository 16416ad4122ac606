/*
 * Removes the last disk on a VM's storage tab across repeated RunTest calls: deactivate it, delete
 * it, then wait for the storage list to shrink. Each of the first two phases is left only once its
 * button was enabled and clicked, so a disabled button makes the next call retry that phase.
 */
using System;

using XenAPI;
using XenAdmin.Actions;
using XenAdmin.Network;
using XenAdmin;
using XenAdmin.Dialogs;
using XenAdmin.Controls;

namespace XenAdmin.Tests
{
    /// <summary>
    /// deactivates and deletes the last disk on storage tab & checks to see if the disk gets removed
    /// </summary>
    public class DeleteDisk : TickTest
    {
        private bool diskDeleted = false;
        private bool diskDeactivated = false;
        private int testDeleteDiskItemCount;
        protected override bool RunTest()
        {
            String vm = AutomatedTests.GetParameterValue("vm", "AutoTestVM");
            if (!diskDeactivated)
            {
                // Selects the bottom row; with an empty list this index is -1, which clears the
                // selection.
                AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.SelectedIndex = AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count - 1;
                // Deactivation is clicked only when the button shows the deactivate caption, so a
                // disk whose button shows another caption keeps this phase retrying.
                if(AutomatedTests.MainWindow.VMStoragePage.DeactivateButton.Enabled && AutomatedTests.MainWindow.VMStoragePage.DeactivateButton.Text == Messages.DEACTIVATE)
                {
                    AutomatedTests.DoClick(AutomatedTests.MainWindow.VMStoragePage, "DeactivateButton_Click");
                    diskDeactivated = true;
                }
                return false;
            }
            if (!diskDeleted)
            {
                // Count recorded before deleting: 3 here means done once the list holds 2.
                testDeleteDiskItemCount = AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count;
                AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.SelectedIndex = AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count - 1;
                if (AutomatedTests.MainWindow.VMStoragePage.DeleteDriveButton.Enabled)
                {
                    AutomatedTests.DoClick(AutomatedTests.MainWindow.VMStoragePage, "DeleteDriveButton_Click");
                    diskDeleted = true;
                }
                return false;
            }
            else
            {
                // A failed latest action is rethrown, so the test ends with that action's error
                // instead of polling on.
                if (AutomatedTests.LatestAction != null && AutomatedTests.LatestAction.Exception != null)
                    throw AutomatedTests.LatestAction.Exception;
                AutomatedTests.log.DebugFormat("StorageTestProvider: Checking if the disk has been deleted: Current list size is {0} while waiting for it to become less than {1}",
                    AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count,
                    testDeleteDiskItemCount);
                if (AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count >= testDeleteDiskItemCount)
                    return false;
            }
            return true;
        }

    }
}
