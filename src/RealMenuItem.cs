/*
 * Adds a context-menu entry for one XenModelObject<T>, driven by three delegates that decide
 * whether it is enabled, give its tooltip and run its action. AddToMenu builds the item, stores
 * the object in its Tag and wires item_Click, which reads the object back from Tag.
 */
using System.Windows.Forms;
using XenAdmin.Core;
using XenAPI;
using XenAdmin.Actions;
using System.Drawing;
using System;
using XenAdmin.Model;

namespace XenAdmin
{
    public class RealMenuItem<T> : BaseMenuItem where T : XenObject<T>,new()
    {
        private readonly MenuItemEnabled<T> enabled;
        private readonly MenuItemInvoke<T> invoke;
        private readonly MenuItemToolTip<T> toolTip;

        public RealMenuItem(string text, Image image, MenuFlags menuFlags, MenuItemEnabled<T> enabled, MenuItemInvoke<T> invoke, MenuItemToolTip<T> toolTip)
            : base(text, image, menuFlags)
        {
            this.enabled = enabled;
            this.invoke = invoke;
            this.toolTip = toolTip;
        }

        public override void AddToMenu(bool ignoreDisabled, ContextMenuStrip menuStrip, IXenModelObject ixmo)
        {
            // If ixmo is not a XenModelObject<T>, every delegate receives null.
            XenModelObject<T> xenModelObject = ixmo as XenModelObject<T>;
            // A disabled entry is skipped when the caller asks to ignore disabled items or the
            // entry hides when disabled; otherwise it is shown greyed out.
            if (!enabled(xenModelObject) && (ignoreDisabled || HideWhenDisabled))
                return;

            ToolStripMenuItem menuItem = GetMenuItem();
            // The tooltip delegate is optional; without it the text is empty.
            menuItem.ToolTipText = toolTip == null ? string.Empty : toolTip(xenModelObject);
            menuItem.Enabled = enabled(xenModelObject);
            menuItem.Tag = xenModelObject;
            menuItem.Click += item_Click;
            menuStrip.Items.Add(menuItem);
        }

        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
                return;

            XenModelObject<T> xenModelObject = menuItem.Tag as XenModelObject<T>;
            // enabled is checked again at click time, so invoke runs only if it still returns true
            // then.
            if (enabled(xenModelObject))
                invoke(xenModelObject);
        }
    }
}
