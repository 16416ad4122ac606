using System.Collections.Generic;
using XenAdmin.Controls;
using Xunit;

namespace XenAdmin.Tests
{
    public class MainWindowTests
    {
        private static List<string> Tree(VirtualTreeNode node, string indent = "")
        {
            List<string> lines = new List<string> { indent + node.Text };
            foreach (VirtualTreeNode child in node.Nodes)
                lines.AddRange(Tree(child, indent + "  "));
            return lines;
        }

        [Fact]
        public void StartShowsThePoolItsHostsVMsAndTemplates()
        {
            using (Driver d = new Driver())
            {
                d.Wait(() => d.Window.treeView.Nodes[0].Nodes.Count == 1);
                Assert.Equal(new[] {
                    "XenAdmin",
                    "  AutoTestPool",
                    "    host1",
                    "      AutoTestVM",
                    "    host2",
                    "      HaltedVM",
                    "    Debian Etch 4.0",
                    "    Windows Vista" }, d.Ui(() => Tree(d.Window.treeView.Nodes[0])));
                Assert.Equal("AutoTestPool", d.Ui(() => d.Window.treeView.SelectedNode.Text));
            }
        }

        [Fact]
        public void WrongPasswordShowsAnErrorAndLeavesTheRootAlone()
        {
            using (Driver d = new Driver("wrong"))
            {
                Assert.Contains("password", d.CloseMessageBox());
                Assert.Equal(new[] { "XenAdmin" }, d.Ui(() => Tree(d.Window.treeView.Nodes[0])));
                Assert.Empty(Program.Connections);
            }
        }

        [Fact]
        public void ARenameOnTheServerReachesTheTree()
        {
            using (Driver d = new Driver())
            {
                d.Wait(() => AutomatedTests.findNodeWithName("AutoTestVM", d.Window.treeView.Nodes[0]) != null);
                XenAPI.Session session = new XenAPI.Session();
                session.login_with_password("root", "standin");
                XenAPI.VM.set_name_label(session, "OpaqueRef:vm1", "RenamedVM");
                d.Wait(() => AutomatedTests.findNodeWithName("RenamedVM", d.Window.treeView.Nodes[0]) != null);
                Assert.Null(d.Ui(() => AutomatedTests.findNodeWithName("AutoTestVM", d.Window.treeView.Nodes[0])));
            }
        }

        [Fact]
        public void AnUnsavedObjectEqualsOnlyItself()
        {
            Model.XenModelObject<XenAPI.VIF> first = new Model.XenModelObject<XenAPI.VIF>(null);
            Assert.True(first.Equals(first));
            Assert.False(first.Equals(new Model.XenModelObject<XenAPI.VIF>(null)));
        }
    }
}
