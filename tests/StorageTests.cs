/*
 * Checks adding and removing a VM disk, both through a runtests process with disk.testrun and by
 * running AddDisk and the storage page's handlers directly under a Driver. Row reads one row of
 * the VM storage page's grid on the UI thread as strings, and the tests compare it with expected
 * cells.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace XenAdmin.Tests
{
    public class StorageTests
    {
        [Fact]
        public void RunTestsAddsThenDeletesADisk()
        {
            // The same settings that later go to AutomatedTests are passed on the command line;
            // the run must report AddDisk then DeleteDisk, both passing.
            List<string[]> results = RunTestsTests.RunTests("testrun=disk.testrun disk_size=2 sr_name=AutoTestSR");
            Assert.Equal(new[] { "AddDisk", "DeleteDisk" }, results.Select(r => r[0]));
            Assert.All(results, r => Assert.Equal("Pass", r[1]));
        }

        private static string[] Row(Driver d, int index)
        {
            // Each cell value is cast to string, so a cell holding anything else throws.
            return d.Ui(() => d.Window.VMStoragePage.TheHeaderListBox.DataGridViewObject.Rows[index].Cells
                .Cast<System.Windows.Forms.DataGridViewCell>().Select(c => (string)c.Value).ToArray());
        }

        [Fact]
        public void AddDiskCreatesTheDiskOnTheNamedSR()
        {
            using (Driver d = new Driver())
            {
                d.UseInAutomatedTests(new Dictionary<string, string> { { "disk_size", "2" }, { "sr_name", "AutoTestSR" } });
                new AddDisk().Run();
                // The new disk is expected in row 1, with its 2 GB size coming from disk_size=2.
                Assert.Equal(new[] { "AutoTestDisk", "Test Disk created by Automated Test", "AutoTestSR", "2 GB", "Yes" }, Row(d, 1));
            }
        }

        [Fact]
        public void DeleteIsDisabledUntilTheDiskIsDeactivated()
        {
            using (Driver d = new Driver())
            {
                d.UseInAutomatedTests(new Dictionary<string, string>());
                d.Ui(() => AutomatedTests.SelectNodeByName("AutoTestVM"));
                d.Ui(() => d.Window.VMStoragePage.TheHeaderListBox.SelectedIndex = 0);
                Assert.False(d.Ui(() => d.Window.VMStoragePage.DeleteDriveButton.Enabled));
                Assert.Equal(Messages.DEACTIVATE, d.Ui(() => d.Window.VMStoragePage.DeactivateButton.Text));

                // DoClick calls the private click handler by name rather than clicking the button.
                d.Ui(() => AutomatedTests.DoClick(d.Window.VMStoragePage, "DeactivateButton_Click"));
                // Waits until column 4 of the first row reads No; the row is then selected again
                // before the buttons are checked.
                d.Wait(() => Row(d, 0)[4] == Messages.NO);
                d.Ui(() => d.Window.VMStoragePage.TheHeaderListBox.SelectedIndex = 0);
                Assert.True(d.Ui(() => d.Window.VMStoragePage.DeleteDriveButton.Enabled));
                Assert.Equal(Messages.ACTIVATE, d.Ui(() => d.Window.VMStoragePage.DeactivateButton.Text));
            }
        }
    }
}
