/*
 * Imports a file as a VM on the chosen SR, then sets that VM's home host and gives it one network
 * interface. The three steps run in order on the action's background thread through the
 * connection's session. Each later call needs the reference that the import returns, so a failure
 * in any step stops the rest and is recorded on the action.
 */
using XenAPI;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Actions
{
    /// <summary>
    /// Imports a file as a template on the SR, homed on the host, with an interface on the
    /// network.
    /// </summary>
    public class ImportTemplateAction : AsyncAction
    {
        private readonly string filename;
        private readonly XenModelObject<Host> host;
        private readonly XenModelObject<SR> sr;
        private readonly XenModelObject<XenAPI.Network> network;

        public ImportTemplateAction(XenConnection connection, string filename, XenModelObject<Host> host,
            XenModelObject<SR> sr, XenModelObject<XenAPI.Network> network)
            : base(connection, string.Format(Messages.ACTION_IMPORTING, System.IO.Path.GetFileName(filename)))
        {
            this.filename = filename;
            this.host = host;
            this.sr = sr;
            this.network = network;
        }

        protected override void Run()
        {
            XenRef<VM> template = VM.import(Session, filename, sr.ServerOpaqueRef);
            // The affinity takes the host's opaque reference as it is, while the network's
            // reference below has to be wrapped in a XenRef to fit the VIF record.
            VM.set_affinity(Session, template, host.ServerOpaqueRef);
            VIF vif = new VIF();
            vif.VM = template;
            vif.network = new XenRef<XenAPI.Network>(network.ServerOpaqueRef);
            vif.device = "0";
            VIF.create(Session, vif);
        }
    }
}
