/*
 * Creates, introduces or reattaches storage repositories through the connection's session. Create
 * is a single server call. Introduce and reattach first record or rename the SR on the pool, then
 * share Plug, which builds a PBD for a host, carrying the device config, and plugs it before
 * moving to the next host. The shared flag decides whether Plug covers every host of the
 * connection or only the master. An exception from any call propagates to the action runner, and
 * Plug does not destroy PBDs it made on earlier hosts.
 */
using System.Collections.Generic;
using XenAPI;
using XenAdmin.Core;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Actions
{
    /// <summary>
    /// Creates an SR at a location that holds none, plugged on the host, or on every host when
    /// shared.
    /// </summary>
    public class SrCreateAction : AsyncAction
    {
        private readonly XenModelObject<Host> host;
        private readonly string name, description, contentType;
        private readonly SR.SRTypes type;
        private readonly bool shared;
        private readonly Dictionary<string, string> deviceConfig;

        public SrCreateAction(XenConnection connection, XenModelObject<Host> host, string name, string description,
            SR.SRTypes type, string contentType, bool shared, Dictionary<string, string> deviceConfig)
            : base(connection, string.Format(Messages.ACTION_SR_CREATING, name))
        {
            this.host = host;
            this.name = name;
            this.description = description;
            this.type = type;
            this.contentType = contentType;
            this.shared = shared;
            this.deviceConfig = deviceConfig;
        }

        protected override void Run()
        {
            // The enum member's name is passed as the SR type string. No PBD is created or plugged
            // here, unlike the introduce and reattach paths.
            SR.create(Session, host.ServerOpaqueRef, deviceConfig, name, description, type.ToString(), contentType, shared);
        }
    }

    /// <summary>
    /// Makes an SR found at a location known to the pool, then plugs it on every host when
    /// shared, else on the master.
    /// </summary>
    public class SrIntroduceAction : AsyncAction
    {
        private readonly string uuid, name, description, contentType;
        private readonly SR.SRTypes type;
        private readonly bool shared;
        private readonly Dictionary<string, string> deviceConfig;

        public SrIntroduceAction(XenConnection connection, string uuid, string name, string description,
            SR.SRTypes type, string contentType, bool shared, Dictionary<string, string> deviceConfig)
            : base(connection, string.Format(Messages.ACTION_SR_INTRODUCING, name))
        {
            this.uuid = uuid;
            this.name = name;
            this.description = description;
            this.type = type;
            this.contentType = contentType;
            this.shared = shared;
            this.deviceConfig = deviceConfig;
        }

        protected override void Run()
        {
            // Introduce takes no host and no device config, which is why Plug must follow to
            // attach the SR anywhere.
            XenRef<SR> sr = SR.introduce(Session, uuid, name, description, type.ToString(), contentType, shared);
            Plug(Connection, Session, sr, shared, deviceConfig);
        }

        internal static void Plug(XenConnection connection, Session session, XenRef<SR> sr, bool shared, Dictionary<string, string> deviceConfig)
        {
            // With shared true and three hosts in the pool, three PBDs are made. With shared
            // false, one PBD is made, on the master only.
            XenModelObject<Host>[] hosts = shared ? connection.XenModelObjectCollection.Hosts : new XenModelObject<Host>[] { Helpers.GetMaster(connection) };
            foreach (XenModelObject<Host> host in hosts)
            {
                PBD pbd = new PBD();
                pbd.host = new XenRef<Host>(host.ServerOpaqueRef);
                pbd.SR = sr;
                pbd.device_config = deviceConfig;
                // Create returns the new PBD's reference, which is plugged at once, so each host
                // is attached before the next host's PBD exists.
                PBD.plug(session, PBD.create(session, pbd));
            }
        }
    }

    /// <summary>
    /// Renames a detached SR of the pool and plugs it again, on every host when it is shared.
    /// </summary>
    public class SrReattachAction : AsyncAction
    {
        private readonly XenModelObject<SR> sr;
        private readonly string name, description;
        private readonly Dictionary<string, string> deviceConfig;

        public SrReattachAction(XenModelObject<SR> sr, string name, string description, Dictionary<string, string> deviceConfig)
            : base(sr.Connection, string.Format(Messages.ACTION_SR_REATTACHING, name))
        {
            this.sr = sr;
            this.name = name;
            this.description = description;
            this.deviceConfig = deviceConfig;
        }

        protected override void Run()
        {
            // The name and description are set before plugging, so a plug failure still leaves the
            // new name in place.
            SR.set_name_label(Session, sr.ServerOpaqueRef, name);
            SR.set_name_description(Session, sr.ServerOpaqueRef, description);
            // Whether to plug on every host comes from the SR's cached record, not from a
            // parameter.
            SrIntroduceAction.Plug(Connection, Session, new XenRef<SR>(sr.ServerOpaqueRef), sr.Server.shared, deviceConfig);
        }
    }
}
