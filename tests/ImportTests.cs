using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Model;
using XenAdmin.Wizards;
using Xunit;

namespace XenAdmin.Tests
{
    public class ImportTests
    {
        [Fact]
        public void RunTestsOpensTheWizardWithItsFiveStepsForAHostOnlyAndCapturesIt()
        {
            string captures = Path.Combine(Path.GetTempPath(), "captures-" + System.Guid.NewGuid());
            Directory.CreateDirectory(captures);
            List<string[]> results = RunTestsTests.RunTests("testrun=import.testrun template=host1 generate_screencaps=true log_directory=" + captures);
            Assert.Equal(new[] { "SelectTemplateNode", "LaunchImportTemplateWizard", "ImportTemplateWizardPaneList" }, results.Select(r => r[0]));
            Assert.All(results, r => Assert.Equal("Pass", r[1]));
            Assert.Equal(new[] { "UITest_ScreenCap_0.jpg", "UITest_ScreenCap_1.jpg" }, Directory.GetFiles(captures).Select(Path.GetFileName).OrderBy(f => f));

            results = RunTestsTests.RunTests("testrun=import.testrun template=AutoTestPool");
            Assert.Equal(new[] { "Pass", "Fail", "Fail" }, results.Select(r => r[1]));
            Assert.Equal("Could not find host to import Template to!", results[1][2]);
        }

        [Fact]
        public void FinishImportsTheFileAsATemplateOnTheChosenSRAndNetwork()
        {
            string file = Path.Combine(Path.GetTempPath(), "Demo.xva");
            File.WriteAllBytes(file, new byte[4096]);
            using (Driver d = new Driver())
            {
                d.UseInAutomatedTests(new Dictionary<string, string>());
                d.Ui(() => AutomatedTests.SelectNodeByName("host2"));
                d.Ui(() => d.Window.ImportTemplateToolStripMenuItem.PerformClick());
                ImportVMWizard wizard = d.WaitForForm<ImportVMWizard>();
                Button next = d.Ui(() => (Button)AutomatedTests.GetField(wizard, "buttonNext"));
                Assert.False(d.Ui(() => next.Enabled));
                d.Ui(() => wizard.FileTextBox.Text = file);
                d.Ui(() => next.PerformClick());
                Assert.Equal("host2", d.Ui(() => wizard.HostListBox.SelectedItem.ToString()));
                d.Ui(() => next.PerformClick());
                d.Ui(() => wizard.SrListBox.srListBox.SelectedItem = wizard.SrListBox.srListBox.Items.Cast<object>().First(s => s.ToString() == "AutoTestSR"));
                d.Ui(() => next.PerformClick());
                d.Ui(() => wizard.NetworkListBox.SelectedItem = wizard.NetworkListBox.Items.Cast<object>().First(n => n.ToString() == "Network 1"));
                d.Ui(() => next.PerformClick());
                wizard.BeginInvoke(new MethodInvoker(() => AutomatedTests.DoClick(wizard, "buttonFinish_Click")));

                d.Wait(() => AutomatedTests.findNodeWithName("Demo", d.Window.treeView.Nodes[0]) != null);
                Assert.Equal("host2", d.Ui(() => AutomatedTests.findNodeWithName("Demo", d.Window.treeView.Nodes[0]).Parent.Text));
                XenModelObject<VM> demo = (XenModelObject<VM>)d.Ui(() => AutomatedTests.findNodeWithName("Demo", d.Window.treeView.Nodes[0]).Tag);
                Assert.True(demo.Server.is_a_template);
                d.Wait(() => demo.Server.VBDs.Count == 1 && demo.Server.VIFs.Count == 1, false);
                XenModelObject<VDI> disk = demo.Connection.Resolve(demo.Connection.Resolve(demo.Server.VBDs[0]).Server.VDI);
                Assert.Equal(4096, disk.Server.virtual_size);
                Assert.Equal("AutoTestSR", demo.Connection.Resolve(disk.Server.SR).Server.Name);
                Assert.Equal("Network 1", demo.Connection.Resolve(demo.Server.VIFs[0]).Server.NetworkName(demo.Connection));
            }
        }
    }
}
