/*
 * Drives a disk-creation test as a three-phase state machine over repeated RunTest calls: open the
 * new-disk dialog from the VM's storage tab, fill in and submit it, then wait for the storage list
 * to grow. The boolean fields carry the phase from one call to the next, so each call performs one
 * phase. Every call returns false until the final check sees the list grow.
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
    /// add new disk on storage tab & checks to see if the disk gets added
    /// </summary>
    public class AddDisk : TickTest
    {
        /// <summary>
        /// Storage list row count taken just before OK is clicked; the final phase compares against
        /// it.
        /// </summary>
        private int testAddDiskItemCount;
        private bool dialogLaunched = false;
        private bool diskAdded = false;
        protected override bool RunTest()
        {
            String vm = AutomatedTests.GetParameterValue("vm", "AutoTestVM");
            String diskName = AutomatedTests.GetParameterValue("disk_name", "AutoTestDisk");
            String diskDesc = AutomatedTests.GetParameterValue("disk_desc", "Test Disk created by Automated Test");
            String diskSize = AutomatedTests.GetParameterValue("disk_size", null);
            String srName = AutomatedTests.GetParameterValue("sr_name", null);

            // Runs on every call, so the VM node is reselected before each phase.
            AutomatedTests.SelectNodeByName(vm);
            if (!dialogLaunched)
            {
                AutomatedTests.SwitchTab(AutomatedTests.MainWindow.TabPageStorage);
                AutomatedTests.capture(AutomatedTests.MainWindow);
                AutomatedTests.DoClick(AutomatedTests.MainWindow.VMStoragePage, "AddButton_Click");
                dialogLaunched = true;
                return false;
                
            }
            if (!diskAdded)
            {
                // Counted before submitting so that growth shows the new disk: 2 rows here means
                // success once there are 3.
                testAddDiskItemCount = AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count;
                NewDiskDialog.TheNewDiskDialog.NameTextBox.Text = diskName;
                NewDiskDialog.TheNewDiskDialog.DescriptionTextBox.Text = diskDesc;
                // Size is only set when a value is given; decimal.Parse throws on text that is not
                // a number.
                if (!string.IsNullOrEmpty(diskSize))
                    NewDiskDialog.TheNewDiskDialog.DiskSizeNumericUpDown.Value = decimal.Parse(diskSize);
                if (!string.IsNullOrEmpty(srName))
                {
                    // The SRs are visited in list order, and the first one with the name stays
                    // selected.
                    for (int i = 0; i < NewDiskDialog.TheNewDiskDialog.SrListBox.srListBox.Items.Count; i++)
                    {
                        NewDiskDialog.TheNewDiskDialog.SrListBox.srListBox.SelectedIndex = i;
                        XenAdmin.Model.XenModelObject<SR> sr = NewDiskDialog.TheNewDiskDialog.SrListBox.SR;
                        // Matches on the name of the SR's server object, not on the list entry
                        // text.
                        if (sr.Server.Name == srName)
                        {
                            NewDiskDialog.TheNewDiskDialog.SrListBox.selectSRorNone(sr);
                            break;
                        }
                    }
                }
                NewDiskDialog.TheNewDiskDialog.OkButton.PerformClick();
                diskAdded = true;
                return false;
            }
            else
            {
                // Keeps waiting while the dialog still reports work in progress; a null dialog
                // skips this wait.
                if (NewDiskDialog.TheNewDiskDialog != null && NewDiskDialog.TheNewDiskDialog.InProgress)
                    return false;

                if (AutomatedTests.MainWindow.VMStoragePage.TheHeaderListBox.Items.Count > testAddDiskItemCount)
                    return true;
                return false;
            }
        }

    }
}
