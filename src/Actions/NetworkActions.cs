using System.Collections.Generic;
using XenAPI;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Actions
{
    /// <summary>
    /// Removes a network with its VLAN interfaces.
    /// </summary>
    public class NetworkAction : AsyncAction
    {
        private readonly XenModelObject<XenAPI.Network> network;

        public NetworkAction(XenConnection connection, XenModelObject<XenAPI.Network> network)
            : base(connection, string.Format(Messages.ACTION_NETWORK_REMOVING, network.GetName()))
        {
            this.network = network;
        }

        protected override void Run()
        {
            foreach (XenRef<PIF> pif in network.Server.PIFs)
                PIF.destroy(Session, pif);
            XenAPI.Network.destroy(Session, network.ServerOpaqueRef);
        }
    }

    /// <summary>
    /// Removes a VM's interface, unplugging it first.
    /// </summary>
    public class VIFAction : AsyncAction
    {
        private readonly XenModelObject<VIF> vif;

        public VIFAction(XenModelObject<VM> vm, XenModelObject<VIF> vif)
            : base(vm.Connection, string.Format(Messages.ACTION_VIF_REMOVING, vm.GetName()))
        {
            this.vif = vif;
        }

        protected override void Run()
        {
            if (vif.Server.currently_attached)
                VIF.unplug(Session, vif.ServerOpaqueRef);
            VIF.destroy(Session, vif.ServerOpaqueRef);
        }
    }

    /// <summary>
    /// Creates a network, and for an external one a VLAN of the NIC on each host of the pool.
    /// </summary>
    public class NetworkCreateAction : AsyncAction
    {
        private readonly XenAPI.Network network;
        private readonly string device;
        private readonly long vlan;

        /// <summary>
        /// A null device makes an internal network.
        /// </summary>
        public NetworkCreateAction(XenConnection connection, XenAPI.Network network, string device, long vlan)
            : base(connection, string.Format(Messages.ACTION_NETWORK_CREATING, network.name_label))
        {
            this.network = network;
            this.device = device;
            this.vlan = vlan;
        }

        protected override void Run()
        {
            XenRef<XenAPI.Network> networkRef = XenAPI.Network.create(Session, network);
            if (device == null)
                return;
            foreach (XenModelObject<Host> host in Connection.XenModelObjectCollection.Hosts)
                PIF.create_VLAN(Session, device, networkRef, host.ServerOpaqueRef, vlan);
        }
    }

    /// <summary>
    /// Adds an interface to a VM, plugged when the VM is running.
    /// </summary>
    public class VIFCreateAction : AsyncAction
    {
        private readonly XenModelObject<VM> vm;
        private readonly VIF vif;

        public VIFCreateAction(XenModelObject<VM> vm, VIF vif)
            : base(vm.Connection, string.Format(Messages.ACTION_VIF_CREATING, vm.GetName()))
        {
            this.vm = vm;
            this.vif = vif;
        }

        protected override void Run()
        {
            XenRef<VIF> vifRef = VIF.create(Session, vif);
            if (vm.Server.power_state == vm_power_state.Running)
                VIF.plug(Session, vifRef);
        }
    }
}
