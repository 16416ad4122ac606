/*
 * A diagnostic problem for a VM that cannot be suspended. Its title carries the VM's name, and it
 * offers no immediate fix, only a deferred shutdown recorded for that VM.
 */
using System.Collections.Generic;
using XenAdmin.Model;
using XenAPI;
using System.Windows.Forms;

namespace XenAdmin.Wizards.Diagnostics
{
    class CannotSuspendVM : Problem
    {
        public CannotSuspendVM(MethodInvoker ReRunChecks, XenModelObject<VM> vm)
            : base(ReRunChecks, vm)
        {
        }

        public override string Description
        {
            get { return Messages.UPDATES_WIZARD_CANNOT_SUSPEND_VM; }
        }

        public override string Title
        {
            get { return string.Format(Messages.UPDATES_WIZARD_CANNOT_SUSPEND_VM_TITLE, vm.Server.name_label); }
        }

        public override bool HasDeferredSolution
        {
            get { return true; }
        }

        public override void GetDeferredSolution(Dictionary<XenModelObject<VM>, DeferredSolutions> deferredSolution)
        {
            // Assigning through the indexer replaces any earlier deferred choice for this VM
            // instead of throwing on a duplicate key.
            deferredSolution[vm] = DeferredSolutions.Shutdown;
        }
    }
}
