/*
 * Drives the new storage wizard through the main window on the UI thread and checks what each way
 * of finishing it does to the connection's SR collection. Open selects a node in the tree, clicks
 * the New SR menu item and waits for the wizard form. FinishNfs picks NFS, fills in the location
 * and posts the Finish click, so the test thread stays free to answer or read the message boxes
 * that follow. The last two tests check which storage types the licence and the host state enable,
 * using either a rewritten copy of the shipped state or a named state file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Controls;
using XenAdmin.Model;
using Xunit;

namespace XenAdmin.Tests
{
    public class NewSRWizardTests
    {
        /// <summary>
        /// Reads a private button field of the wizard by name through AutomatedTests.GetField; the
        /// cast fails if the field holds anything other than a Button.
        /// </summary>
        private static Button WizardButton(NewSRWizard wizard, string name)
        {
            return (Button)AutomatedTests.GetField(wizard, name);
        }

        /// <summary>
        /// Opens the wizard from the Storage menu with the pool selected.
        /// </summary>
        private static NewSRWizard Open(Driver d)
        {
            // The first child of the first root node is selected before the menu click, so the
            // wizard opens for that node.
            d.Ui(() => d.Window.treeView.SelectedNode = d.Window.treeView.Nodes[0].Nodes[0]);
            d.Ui(() => d.Window.NewSRToolStripMenuItem.PerformClick());
            return d.WaitForForm<NewSRWizard>();
        }

        /// <summary>
        /// Goes to the NFS page, fills in the location and clicks Finish, which runs on after this
        /// returns.
        /// </summary>
        private static void FinishNfs(Driver d, NewSRWizard wizard, string serverPath)
        {
            d.Ui(() => wizard.NfsRadioButton.Checked = true);
            d.Ui(() => WizardButton(wizard, "buttonNext").PerformClick());
            // After Next, the NFS fields are looked up by name, children included, on whatever tab
            // page the progress control is showing.
            Control page = d.Ui(() => wizard.myWizardProgress.CurrentStepTabPage);
            d.Ui(() => page.Controls.Find("server", true)[0].Text = "nfs.example");
            // With only the server filled in, Finish stays disabled, and it turns on once the
            // server path is set, so the pair of asserts shows that Finish needs both fields.
            Assert.False(d.Ui(() => WizardButton(wizard, "buttonFinish").Enabled));
            d.Ui(() => page.Controls.Find("serverpath", true)[0].Text = serverPath);
            Assert.True(d.Ui(() => WizardButton(wizard, "buttonFinish").Enabled));
            // BeginInvoke queues the click without waiting for it, because Finish can raise a
            // modal message box that would block a synchronous call; callers then wait for the
            // wizard, answer the box or close it.
            wizard.BeginInvoke(new MethodInvoker(() => WizardButton(wizard, "buttonFinish").PerformClick()));
        }

        /// <summary>
        /// Returns the connection's SR model object whose server object has the given uuid, or null
        /// when none matches.
        /// </summary>
        private static XenModelObject<SR> Sr(Driver d, string uuid)
        {
            return Program.Connections[0].XenModelObjectCollection.SRs.FirstOrDefault(sr => sr.Server.uuid == uuid);
        }

        /// <summary>
        /// Finishing on a path that is not in use closes the wizard and adds an SR with the NFS
        /// default label, and a new SrListBox then lists it once it is attached.
        /// </summary>
        [Fact]
        public void FinishCreatesANewSRThatTheNewDiskDialogOffers()
        {
            using (Driver d = new Driver())
            {
                NewSRWizard wizard = Open(d);
                FinishNfs(d, wizard, "/new");
                d.Wait(() => AutomatedTests.FindForm<NewSRWizard>() == null);
                XenModelObject<SR> created = Program.Connections[0].XenModelObjectCollection.SRs.First(sr => sr.Server.name_label == "NFS virtual disk storage");
                d.Wait(() => !created.Server.IsDetached, false);
                // The list is built on the UI thread and given the connection, and its items are
                // read back there.
                SrListBox list = d.Ui(() => new SrListBox { Connection = Program.Connections[0] });
                Assert.Contains(created, d.Ui(() => list.srListBox.Items.Cast<object>().ToList()));
            }
        }

        /// <summary>
        /// sr-old-uuid starts detached and orphan-sr-uuid starts unknown to the connection; each
        /// Finish asks a question answered Yes, after which that SR is attached.
        /// </summary>
        [Fact]
        public void FinishReattachesADetachedSROfThePoolAndIntroducesAnUnknownOne()
        {
            using (Driver d = new Driver())
            {
                Assert.True(Sr(d, "sr-old-uuid").Server.IsDetached);
                FinishNfs(d, Open(d), "/old");
                d.AnswerMessageBox(DialogResult.Yes);
                d.Wait(() => !Sr(d, "sr-old-uuid").Server.IsDetached, false);

                Assert.Null(Sr(d, "orphan-sr-uuid"));
                FinishNfs(d, Open(d), "/orphan");
                d.AnswerMessageBox(DialogResult.Yes);
                // Sr returns null until the orphan is introduced, so the null check must come
                // before the IsDetached read.
                d.Wait(() => Sr(d, "orphan-sr-uuid") != null && !Sr(d, "orphan-sr-uuid").Server.IsDetached, false);
            }
        }

        /// <summary>
        /// Finishing on /autotest shows the storage-in-use message naming AutoTestSR and
        /// AutoTestPool; once it is closed, the wizard is still open and no SR was added.
        /// </summary>
        [Fact]
        public void FinishStopsAtAnSRThatIsInUse()
        {
            using (Driver d = new Driver())
            {
                NewSRWizard wizard = Open(d);
                // The count is taken before Finish so the last assert can show the collection did
                // not grow.
                int count = Program.Connections[0].XenModelObjectCollection.SRs.Length;
                FinishNfs(d, wizard, "/autotest");
                Assert.Equal(string.Format(Messages.STORAGE_IN_USE, "AutoTestSR", "AutoTestPool"), d.CloseMessageBox());
                Assert.NotNull(AutomatedTests.FindForm<NewSRWizard>());
                Assert.Equal(count, Program.Connections[0].XenModelObjectCollection.SRs.Length);
            }
        }

        [Fact]
        public void EnhancedTypesShowTheUpsellWhileTheLicenceRestrictsThem()
        {
            // A state file that says the hosts are unrestricted does not lift the licence.
            XDocument state = XDocument.Load(Driver.ShippedState);
            // Every Host element of the shipped state gets license_params with all three
            // restrictions off, and the result is saved under a unique temp name, leaving the
            // shipped file unchanged.
            foreach (XElement host in state.Root.Elements("Host"))
                host.SetAttributeValue("license_params", "restrict_storage_choices=false restrict_pool_attached_storage=false restrict_qos=false");
            string path = Path.Combine(Path.GetTempPath(), "unrestricted-" + Guid.NewGuid() + ".xml");
            state.Save(path);
            using (Driver d = new Driver(state: path))
            {
                NewSRWizard wizard = Open(d);
                // For each enhanced type, the upsell panel shows the enhanced-SR blurb and Next is
                // disabled, so the wizard cannot go on.
                foreach (RadioButton radio in new[] { wizard.NetAppRadioButton, wizard.EquallogicRadioButton })
                {
                    d.Ui(() => radio.Checked = true);
                    Assert.True(d.Ui(() => ((Panel)AutomatedTests.GetField(wizard, "UpsellPanel")).Visible));
                    Assert.Equal(Messages.UPSELL_BLURB_ENHANCEDSR, d.Ui(() => ((Label)AutomatedTests.GetField(AutomatedTests.GetField(wizard, "upsellPage1"), "blurb")).Text));
                    Assert.False(d.Ui(() => WizardButton(wizard, "buttonNext").Enabled));
                }
                // iSCSI is not restricted: selecting it hides the panel and turns Next back on.
                d.Ui(() => wizard.IScsiRadioButton.Checked = true);
                Assert.False(d.Ui(() => ((Panel)AutomatedTests.GetField(wizard, "UpsellPanel")).Visible));
                Assert.True(d.Ui(() => WizardButton(wizard, "buttonNext").Enabled));

                // Only clearing the static StandInServer.LicenceRestricted lifts the restriction,
                // after which NetApp is selectable with no upsell.
                StandInServer.LicenceRestricted = false;
                d.Ui(() => wizard.NetAppRadioButton.Checked = true);
                Assert.False(d.Ui(() => ((Panel)AutomatedTests.GetField(wizard, "UpsellPanel")).Visible));
                Assert.True(d.Ui(() => WizardButton(wizard, "buttonNext").Enabled));
            }
        }

        /// <summary>
        /// With old-host-state.xml, NetApp stays enabled while Fibre Channel and EqualLogic are
        /// disabled, and each disabled option's container carries its own requirement tooltip.
        /// </summary>
        [Fact]
        public void AnOldHostDisablesFibreChannelAndEqualLogicWithTheirTooltips()
        {
            using (Driver d = new Driver(state: "old-host-state.xml"))
            {
                NewSRWizard wizard = Open(d);
                Assert.True(d.Ui(() => wizard.NetAppRadioButton.Enabled));
                Assert.False(d.Ui(() => wizard.FibreChannelRadioButton.Enabled));
                Assert.False(d.Ui(() => wizard.EquallogicRadioButton.Enabled));
                // The tooltips are read through the wizard's private container fields, looked up
                // by name.
                Assert.Equal(Messages.NEWSR_FIBRECHANNEL_REQUIRES_ORLANDO,
                    d.ToolTip((ToolTipContainer)AutomatedTests.GetField(wizard, "FibreChannelToolTipContainer")));
                Assert.Equal(Messages.NEWSR_EQUALLOGIC_REQUIRES_ORLANDO,
                    d.ToolTip((ToolTipContainer)AutomatedTests.GetField(wizard, "EqualLogicToolTipContainer")));
            }
        }
    }
}
