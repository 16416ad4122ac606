using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Controls;
using XenAdmin.SettingsPanels;
using XenAdmin.Wizards;
using Xunit;

namespace XenAdmin.Tests
{
    public class NetworkTests
    {
        private static Driver Start()
        {
            Driver d = new Driver();
            d.UseInAutomatedTests(new Dictionary<string, string>());
            return d;
        }

        private static void Select(Driver d, string name)
        {
            d.Ui(() => AutomatedTests.SelectNodeByName(name));
        }

        private static List<string[]> Rows(Driver d)
        {
            return d.Ui(() => d.Window.NetworkPanel.TheHeaderListBox.DataGridViewObject.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToList());
        }

        private static void SelectRow(Driver d, string first)
        {
            d.Ui(() => d.Window.NetworkPanel.TheHeaderListBox.SelectedIndex = Rows(d).FindIndex(r => r[0] == first));
        }

        private static T Field<T>(Driver d, string name)
        {
            return (T)AutomatedTests.GetField(d.Window.NetworkPanel, name);
        }

        private static void Click(Driver d, string handler)
        {
            d.Window.BeginInvoke(new MethodInvoker(() => AutomatedTests.DoClick(d.Window.NetworkPanel, handler)));
        }

        [Fact]
        public void AHostListsItsNetworksByNameAndThePoolWithoutMacAndLinkStatus()
        {
            using (Driver d = Start())
            {
                Select(d, "host1");
                Assert.Equal(new[] {
                    "AutoTestNetwork|Internal|-|-|Yes|-|-",
                    "Network 0|Management|NIC 0| - |Yes|Connected|00:16:3e:01:00:00",
                    "Network 1||NIC 1| - |No|Disconnected|00:16:3e:01:00:01",
                    "VLAN 10 network||NIC 1|10|Yes|-|-" }, Rows(d).Select(r => string.Join("|", r)));

                Select(d, "AutoTestPool");
                Assert.Equal("Network 0|Management|NIC 0| - |Yes|-|-", string.Join("|", Rows(d)[1]));
            }
        }

        [Fact]
        public void AVMListsItsInterfaces()
        {
            using (Driver d = Start())
            {
                Select(d, "AutoTestVM");
                Assert.Equal(new[] {
                    "02:00:00:00:00:01|100|Network 0|10.0.0.11|Yes",
                    "02:00:00:00:00:02||VLAN 10 network|192.168.0.11|Yes" }, Rows(d).Select(r => string.Join("|", r)));
            }
        }

        [Fact]
        public void RemoveDeletesTheSelectedNetworkAndTheSelectedInterface()
        {
            using (Driver d = Start())
            {
                Select(d, "host1");
                SelectRow(d, "AutoTestNetwork");
                Click(d, "RemoveNetworkButton_Click");
                d.AnswerMessageBox(DialogResult.Yes);
                d.Wait(() => !Rows(d).Any(r => r[0] == "AutoTestNetwork"));

                Select(d, "AutoTestVM");
                SelectRow(d, "02:00:00:00:00:02");
                Click(d, "RemoveNetworkButton_Click");
                d.AnswerMessageBox(DialogResult.Yes);
                d.Wait(() => Rows(d).Count == 1);
            }
        }

        [Fact]
        public void ANetworkOnAPhysicalNicCannotBeRemoved()
        {
            using (Driver d = Start())
            {
                Select(d, "host1");
                SelectRow(d, "Network 0");
                Assert.False(d.Ui(() => Field<Button>(d, "RemoveNetworkButton").Enabled));
                Assert.Equal(Messages.TOOLTIP_REMOVE_PIF, d.ToolTip(Field<ToolTipContainer>(d, "RemoveButtonContainer")));
                SelectRow(d, "AutoTestNetwork");
                Assert.True(d.Ui(() => Field<Button>(d, "RemoveNetworkButton").Enabled));
            }
        }

        [Fact]
        public void HiddenAndSlaveNetworksShowInGreyWhenHiddenObjectsAreShown()
        {
            using (Driver d = Start())
            {
                Select(d, "host1");
                Assert.Equal(4, Rows(d).Count);
                try
                {
                    d.Ui(() => Properties.Settings.Default.ShowHiddenVMs = true);
                    List<DataGridViewRow> grey = d.Ui(() => d.Window.NetworkPanel.TheHeaderListBox.DataGridViewObject.Rows.Cast<DataGridViewRow>()
                        .Where(r => r.DefaultCellStyle.ForeColor == System.Drawing.SystemColors.GrayText).ToList());
                    Assert.Equal(new[] { "Bond slave network (slave)", "Hidden network (hidden)" }, d.Ui(() => grey.Select(r => (string)r.Cells[0].Value).ToArray()));
                }
                finally
                {
                    d.Ui(() => Properties.Settings.Default.ShowHiddenVMs = false);
                }
            }
        }

        [Fact]
        public void EditSavesANetworkAndMovesAnInterface()
        {
            using (Driver d = Start())
            {
                Select(d, "host1");
                SelectRow(d, "Network 1");
                Click(d, "EditNetworkButton_Click");
                Dialogs.EditNetworkSettingsDialog network = d.WaitForForm<Dialogs.EditNetworkSettingsDialog>();
                d.Ui(() => network.NameTextBox.Text = "Storage network");
                d.Ui(() => network.DescriptionTextBox.Text = "iSCSI");
                d.Ui(() => network.OkButton.PerformClick());
                d.Wait(() => Rows(d).Any(r => r[0] == "Storage network" && r[1] == "iSCSI"));

                Select(d, "AutoTestVM");
                SelectRow(d, "02:00:00:00:00:02");
                d.Window.BeginInvoke(new MethodInvoker(() => AutomatedTests.DoClick(d.Window.NetworkPanel, "TheHeaderListBox_CellMouseDoubleClick")));
                Dialogs.EditVIFDialog vif = d.WaitForForm<Dialogs.EditVIFDialog>();
                Assert.False(d.Ui(() => vif.LimitCheckBox.Enabled));
                d.Ui(() => vif.NetworkComboBox.SelectedItem = vif.NetworkComboBox.Items.Cast<object>().First(n => n.ToString() == "Network 0"));
                d.Ui(() => vif.OkButton.PerformClick());
                d.Wait(() => Rows(d).Count(r => r[2] == "Network 0") == 2);
            }
        }

        [Fact]
        public void NewNetworkWizardCreatesInternalAndVlanNetworksAndRefusesAVlanInUse()
        {
            using (Driver d = Start())
            {
                Select(d, "host1");
                d.Ui(() => AutomatedTests.DoClick(d.Window.NetworkPanel, "AddNetworkButton_Click"));
                NewNetworkWizard wizard = d.WaitForForm<NewNetworkWizard>();
                d.Ui(() => wizard.InternalRadioButton.Checked = true);
                d.Ui(() => wizard.NameTextBox.Text = "Private");
                wizard.BeginInvoke(new MethodInvoker(() => AutomatedTests.DoClick(wizard, "buttonFinish_Click")));
                d.Wait(() => Rows(d).Any(r => r[0] == "Private"));

                foreach (int vlan in new[] { 10, 42 })
                {
                    d.Ui(() => AutomatedTests.DoClick(d.Window.NetworkPanel, "AddNetworkButton_Click"));
                    wizard = d.WaitForForm<NewNetworkWizard>();
                    d.Ui(() => wizard.NameTextBox.Text = "VLAN " + vlan);
                    d.Ui(() => wizard.NicComboBox.SelectedIndex = 1);
                    d.Ui(() => wizard.VlanNumericUpDown.Value = vlan);
                    wizard.BeginInvoke(new MethodInvoker(() => AutomatedTests.DoClick(wizard, "buttonFinish_Click")));
                    if (vlan == 10)
                    {
                        Assert.Equal(string.Format(Messages.NEWNETWORK_VLAN_IN_USE, 10, "NIC 1"), d.CloseMessageBox());
                        d.Ui(() => wizard.Close());
                    }
                }
                d.Wait(() => Rows(d).Any(r => string.Join("|", r) == "VLAN 42||NIC 1|42|Yes|-|-"));
                Assert.DoesNotContain(Rows(d), r => r[0] == "VLAN 10");
            }
        }

        [Fact]
        public void NewVMNetworkWizardAddsAnActiveInterfaceUpToTheLimit()
        {
            using (Driver d = Start())
            {
                Select(d, "AutoTestVM");
                d.Ui(() => AutomatedTests.DoClick(d.Window.NetworkPanel, "AddNetworkButton_Click"));
                NewVMNetworkWizard wizard = d.WaitForForm<NewVMNetworkWizard>();
                Assert.False(d.Ui(() => wizard.LimitCheckBox.Enabled));
                d.Ui(() => wizard.NetworkListBox.SelectedItem = wizard.NetworkListBox.Items.Cast<object>().First(n => n.ToString() == "AutoTestNetwork"));
                d.Ui(() => AutomatedTests.DoClick(wizard, "buttonFinish_Click"));
                d.Wait(() => Rows(d).Any(r => r[2] == "AutoTestNetwork" && r[4] == Messages.YES));

                Session session = new Session();
                session.login_with_password("root", "standin");
                for (int device = 3; device < 7; device++)
                    VIF.create(session, new VIF { VM = new XenRef<VM>("OpaqueRef:vm1"), network = new XenRef<XenAPI.Network>("OpaqueRef:net0"), device = device.ToString() });
                d.Wait(() => Rows(d).Count == 7);
                Click(d, "AddNetworkButton_Click");
                Assert.Equal(FriendlyErrorNames.VIFS_MAX_ALLOWED, d.CloseMessageBox());
                Assert.Null(AutomatedTests.FindForm<NewVMNetworkWizard>());
            }
        }
    }
}
