/*
 * Exercises the high-availability page of the pool properties dialog, comparing what the dialog
 * saves with the pool read back from StandInServer over a freshly logged-in session. OpenHAPage
 * selects the pool node, posts the menu click, waits for the dialog and returns the control on its
 * first tab; Set writes the three HA fields in one UI call. One test saves with OK and reopens the
 * dialog, the other closes without saving and checks the server is unchanged.
 */
using System.Windows.Forms;
using XenAPI;
using XenAdmin.Dialogs;
using Xunit;

namespace XenAdmin.Tests
{
    public class PropertiesTests
    {
        /// <summary>
        /// Logs in a new session on every call and returns the first pool StandInServer holds, so
        /// the asserts read server-side values rather than the connection's model objects.
        /// </summary>
        private static Pool ServerPool()
        {
            Session session = new Session();
            session.login_with_password("root", "standin");
            return StandInServer.All<Pool>(session)[0];
        }

        /// <summary>
        /// Selects the pool and opens its properties from the main window's menu.
        /// </summary>
        private static Control OpenHAPage(Driver d, out PropertiesDialog dialog)
        {
            d.UseInAutomatedTests(new System.Collections.Generic.Dictionary<string, string>());
            d.Ui(() => AutomatedTests.SelectNode(d.Window.treeView.Nodes[0].Nodes[0]));
            // The click is posted with BeginInvoke so this thread can go on to wait for the dialog
            // instead of blocking on it.
            d.Window.BeginInvoke(new MethodInvoker(() => d.Window.PoolPropertiesToolStripMenuItem.PerformClick()));
            PropertiesDialog opened = d.WaitForForm<PropertiesDialog>();
            dialog = opened;
            // The HA page is taken to be the first control on the first tab, so a change in page
            // order breaks every caller.
            return d.Ui(() => opened.PagesTabControl.TabPages[0].Controls[0]);
        }

        private static void Set(Driver d, Control page, bool enabled, int failures, bool overcommit)
        {
            d.Ui(() =>
            {
                ((CheckBox)AutomatedTests.GetField(page, "HAEnabledCheckBox")).Checked = enabled;
                ((NumericUpDown)AutomatedTests.GetField(page, "ToleratedFailures")).Value = failures;
                ((CheckBox)AutomatedTests.GetField(page, "AllowOvercommittingCheckBox")).Checked = overcommit;
            });
        }

        [Fact]
        public void OkEnablesHAWithItsValuesAndDisablesIt()
        {
            using (Driver d = new Driver())
            {
                PropertiesDialog dialog;
                Control page = OpenHAPage(d, out dialog);
                Assert.False(d.Ui(() => ((CheckBox)AutomatedTests.GetField(page, "HAEnabledCheckBox")).Checked));
                Set(d, page, true, 1, true);
                d.Ui(() => dialog.OkButton.PerformClick());
                // HAEnabled is read from the server, so the wait ends only once OK's change has
                // reached it; the other two values are checked after that.
                d.Wait(() => ServerPool().HAEnabled, false);
                Assert.Equal(1, ServerPool().HAToleratedHostFailures);
                Assert.True(ServerPool().HAAllowOvercommitting);

                // Waits until the connection's pool model is no longer Locked before the dialog is
                // opened again.
                d.Wait(() => !Program.Connections[0].XenModelObjectCollection.Pools[0].Locked);
                page = OpenHAPage(d, out dialog);
                // The reopened page shows the saved value, 1.
                Assert.Equal(1m, d.Ui(() => ((NumericUpDown)AutomatedTests.GetField(page, "ToleratedFailures")).Value));
                d.Ui(() => ((CheckBox)AutomatedTests.GetField(page, "HAEnabledCheckBox")).Checked = false);
                d.Ui(() => dialog.OkButton.PerformClick());
                d.Wait(() => !ServerPool().HAEnabled, false);
            }
        }

        [Fact]
        public void CancelSavesNothing()
        {
            using (Driver d = new Driver())
            {
                PropertiesDialog dialog;
                Control page = OpenHAPage(d, out dialog);
                Set(d, page, true, 2, true);
                d.Ui(() => dialog.CloseButton.PerformClick());
                d.Wait(() => AutomatedTests.FindForm<PropertiesDialog>() == null);
                // The half-second pause gives any save that did start time to reach the server, so
                // the asserts below would catch it.
                System.Threading.Thread.Sleep(500);
                Pool pool = ServerPool();
                Assert.False(pool.HAEnabled);
                Assert.Equal(0, pool.HAToleratedHostFailures);
                Assert.False(pool.HAAllowOvercommitting);
            }
        }
    }
}
