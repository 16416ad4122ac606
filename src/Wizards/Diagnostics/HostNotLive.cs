/*
 * A diagnostic problem for a host that is not live. Its title carries the host's name, and it
 * returns that host as SkipHost. When a host metrics object reports a change to its live property,
 * it asks for the problem list to be recalculated.
 */
using XenAdmin.Model;
using XenAPI;
using System.Windows.Forms;
using System.ComponentModel;

namespace XenAdmin.Wizards.Diagnostics
{
    public class HostNotLive : Problem
    {
        public HostNotLive(MethodInvoker RecalculateProblems, XenModelObject<Host> host)
            : base(RecalculateProblems, host)
        {
        }

        public override string Title
        {
            get { return string.Format(Messages.UPDATES_WIZARD_HOST_NOT_LIVE_TITLE, host.Server.name_label); }
        }

        public override string Description
        {
            get { return Messages.UPDATES_WIZARD_HOST_NOT_LIVE; }
        }

        public override XenModelObject<Host> SkipHost/* so patch does not try to apply here */
        {
            get { return host; }
        }

        protected override void PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.PropertyChanged(sender, args);
            // The base handler runs first. Only a live-property change from a Host_metrics sender
            // triggers recalculation, and other changes are left to the base class.
            if (sender is Host_metrics && args.PropertyName == "live")
                RecalculateProblems();
        }
    }
}
