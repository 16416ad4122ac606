// Stand-in record classes of the server's client library: the fields and calls that the program
// uses. Calls change the in-process stand-in server (StandInServer.cs).
using System.Collections.Generic;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAPI
{
    public enum vm_power_state { Halted, Paused, Running, Suspended, unknown }
    public enum vm_operations { start, clean_shutdown, hard_shutdown, suspend, resume, migrate, unknown }

    public class Pool : XenObject<Pool>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public XenRef<Host> master { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public bool HAEnabled { get { return Get<bool>(); } set { Set(value); } }
        public bool HAAllowOvercommitting { get { return Get<bool>(); } set { Set(value); } }
        public long HAToleratedHostFailures { get { return Get<long>(); } set { Set(value); } }

        public static void enable_ha(Session session)
        {
            foreach (Pool pool in StandInServer.All<Pool>(session))
                StandInServer.Modify<Pool>(session, pool.ServerOpaqueRef, r => r.HAEnabled = true);
        }

        public static void disable_ha(Session session)
        {
            foreach (Pool pool in StandInServer.All<Pool>(session))
                StandInServer.Modify<Pool>(session, pool.ServerOpaqueRef, r => r.HAEnabled = false);
        }
    }

    public class Host : XenObject<Host>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public string address { get { return Get<string>(); } set { Set(value); } }
        public Dictionary<string, string> software_version { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
        public Dictionary<string, string> license_params { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }

        private bool Restricted(string key)
        {
            string value;
            return license_params.TryGetValue(key, out value) && value == "true";
        }

        public static bool RestrictStorageChoices(Host host)
        {
            return host.Restricted("restrict_storage_choices");
        }

        public bool RestrictPoolAttachedStorage
        {
            get { return Restricted("restrict_pool_attached_storage"); }
        }

        public bool RestrictQoS
        {
            get { return Restricted("restrict_qos"); }
        }
    }

    public class VM : XenObject<VM>
    {
        public enum VirtualisationStatus { NOT_INSTALLED, OPTIMIZED }

        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public bool is_a_template { get { return Get<bool>(); } set { Set(value); } }
        public bool is_control_domain { get { return Get<bool>(); } set { Set(value); } }
        public vm_power_state power_state { get { return Get<vm_power_state>(); } set { Set(value); } }
        public XenRef<Host> resident_on { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public XenRef<Host> affinity { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public XenRef<VM_guest_metrics> guest_metrics { get { return Get<XenRef<VM_guest_metrics>>(); } set { Set(value); } }
        public Dictionary<string, vm_operations> current_operations { get { return Get<Dictionary<string, vm_operations>>(); } set { Set(value); } }
        public List<XenRef<VBD>> VBDs { get { return Get<List<XenRef<VBD>>>(); } set { Set(value); } }

        public static void set_name_label(Session session, string vm, string value)
        {
            StandInServer.Modify<VM>(session, vm, r => r.name_label = value);
        }

        public VirtualisationStatus GetVirtualisationStatus(XenConnection connection)
        {
            XenModelObject<VM_guest_metrics> metrics = connection.Resolve(guest_metrics);
            return metrics != null && metrics.Server.PV_drivers_installed ? VirtualisationStatus.OPTIMIZED : VirtualisationStatus.NOT_INSTALLED;
        }
    }

    public class VM_guest_metrics : XenObject<VM_guest_metrics>
    {
        public bool PV_drivers_installed { get { return Get<bool>(); } set { Set(value); } }
        public Dictionary<string, string> networks { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
    }
}

namespace XenAPI
{
    public enum vbd_type { CD, Disk }

    public class SR : XenObject<SR>
    {
        public enum SRTypes { nfs, lvmoiscsi, netapp, lvmohba, iso, equal }

        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public string type { get { return Get<string>(); } set { Set(value); } }
        public string content_type { get { return Get<string>(); } set { Set(value); } }
        public bool shared { get { return Get<bool>(); } set { Set(value); } }
        public long physical_size { get { return Get<long>(); } set { Set(value); } }
        public List<XenRef<VDI>> VDIs { get { return Get<List<XenRef<VDI>>>(); } set { Set(value); } }
        public List<XenRef<PBD>> PBDs { get { return Get<List<XenRef<PBD>>>(); } set { Set(value); } }

        public string Name
        {
            get { return name_label; }
        }

        /// <summary>
        /// The UUID of the SR that the location holds, or "".
        /// </summary>
        public static string probe(Session session, Dictionary<string, string> device_config, string type)
        {
            StorageLocation location = StorageLocation.Find(session, type, device_config);
            return location == null ? "" : location.sr_uuid;
        }

        /// <summary>
        /// Refused where the location already holds an SR; plugged on the host, or on every host
        /// when shared.
        /// </summary>
        public static XenRef<SR> create(Session session, string host, Dictionary<string, string> device_config, long physical_size,
            string name_label, string name_description, string type, string content_type, bool shared)
        {
            StandInServer.Get<Host>(session, host);
            if (StorageLocation.Find(session, type, device_config) != null)
                throw new Failure("SR_BACKEND_FAILURE", "The location already holds an SR.");
            SR sr = NewRecord("", name_label, name_description, type, content_type, shared);
            sr.physical_size = physical_size;
            XenRef<SR> srRef = StandInServer.Create(session, sr);
            StorageLocation location = new StorageLocation();
            location.type = type;
            location.device_config = device_config;
            location.sr_uuid = sr.uuid;
            StandInServer.Create(session, location);
            foreach (Host h in StandInServer.All<Host>(session))
            {
                if (!shared && h.ServerOpaqueRef != host)
                    continue;
                PBD pbd = new PBD();
                pbd.host = new XenRef<Host>(h.ServerOpaqueRef);
                pbd.SR = srRef;
                pbd.device_config = device_config;
                PBD.plug(session, PBD.create(session, pbd));
            }
            return srRef;
        }

        /// <summary>
        /// Makes an SR that a location holds known to the pool, with no PBDs yet.
        /// </summary>
        public static XenRef<SR> introduce(Session session, string uuid, string name_label, string name_description,
            string type, string content_type, bool shared)
        {
            if (StandInServer.All<SR>(session).Exists(sr => sr.uuid == uuid))
                throw new Failure("SR_ALREADY_EXISTS", "The SR is already known.");
            return StandInServer.Create(session, NewRecord(uuid, name_label, name_description, type, content_type, shared));
        }

        private static SR NewRecord(string uuid, string name_label, string name_description, string type, string content_type, bool shared)
        {
            SR record = new SR();
            record.uuid = uuid;
            record.name_label = name_label;
            record.name_description = name_description;
            record.type = type;
            record.content_type = content_type;
            record.shared = shared;
            return record;
        }

        public static void set_name_label(Session session, string sr, string value)
        {
            StandInServer.Modify<SR>(session, sr, r => r.name_label = value);
        }

        public static void set_name_description(Session session, string sr, string value)
        {
            StandInServer.Modify<SR>(session, sr, r => r.name_description = value);
        }

        /// <summary>
        /// True when no host has the SR plugged.
        /// </summary>
        public bool IsDetached
        {
            get { return Connection == null || !Connection.ResolveAll(PBDs).Exists(pbd => pbd.Server.currently_attached); }
        }
    }

    public class PBD : XenObject<PBD>
    {
        public XenRef<Host> host { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public XenRef<SR> SR { get { return Get<XenRef<SR>>(); } set { Set(value); } }
        public Dictionary<string, string> device_config { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
        public bool currently_attached { get { return Get<bool>(); } set { Set(value); } }

        public static XenRef<PBD> create(Session session, PBD record)
        {
            StandInServer.Get<Host>(session, record.host);
            StandInServer.Get<SR>(session, record.SR);
            return StandInServer.Create(session, record);
        }

        public static void plug(Session session, string pbd)
        {
            StandInServer.Modify<PBD>(session, pbd, r => r.currently_attached = true);
        }
    }

    /// <summary>
    /// A storage driver; one that is hidden is not offered for new SRs.
    /// </summary>
    public class SM : XenObject<SM>, IamHideable
    {
        public string type { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public bool hidden { get { return Get<bool>(); } set { Set(value); } }

        public bool IsHidden
        {
            get { return hidden; }
        }

        public static SM GetByType(XenConnection connection, string type)
        {
            foreach (XenModelObject<SM> sm in connection.XenModelObjectCollection.SM.ToArray())
                if (sm.Server.type == type)
                    return sm.Server;
            return null;
        }
    }

    /// <summary>
    /// The stand-in server's own record of storage at a location (a type and its device config)
    /// and the UUID of the SR it holds; probing reads it.
    /// </summary>
    public class StorageLocation : XenObject<StorageLocation>
    {
        public string type { get { return Get<string>(); } set { Set(value); } }
        public Dictionary<string, string> device_config { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
        public string sr_uuid { get { return Get<string>(); } set { Set(value); } }

        internal static StorageLocation Find(Session session, string type, Dictionary<string, string> device_config)
        {
            return StandInServer.All<StorageLocation>(session).Find(l => l.type == type && Helper.AreEqual(l.device_config, device_config));
        }
    }

    public class VDI : XenObject<VDI>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public XenRef<SR> SR { get { return Get<XenRef<SR>>(); } set { Set(value); } }
        public long virtual_size { get { return Get<long>(); } set { Set(value); } }
        public List<XenRef<VBD>> VBDs { get { return Get<List<XenRef<VBD>>>(); } set { Set(value); } }

        public static XenRef<VDI> create(Session session, VDI record)
        {
            StandInServer.Get<SR>(session, record.SR);
            return StandInServer.Create(session, record);
        }

        /// <summary>
        /// Refused while a VBD of the disk is attached.
        /// </summary>
        public static void destroy(Session session, string vdi)
        {
            foreach (XenRef<VBD> vbd in StandInServer.Get<VDI>(session, vdi).VBDs)
                if (StandInServer.Get<VBD>(session, vbd).currently_attached)
                    throw new Failure("VDI_IN_USE", "The disk is in use.");
            StandInServer.Destroy<VDI>(session, vdi);
        }
    }

    public class VBD : XenObject<VBD>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public XenRef<VM> VM { get { return Get<XenRef<VM>>(); } set { Set(value); } }
        public XenRef<VDI> VDI { get { return Get<XenRef<VDI>>(); } set { Set(value); } }
        public string userdevice { get { return Get<string>(); } set { Set(value); } }
        public vbd_type type { get { return Get<vbd_type>(); } set { Set(value); } }
        public bool currently_attached { get { return Get<bool>(); } set { Set(value); } }

        public static XenRef<VBD> create(Session session, VBD record)
        {
            StandInServer.Get<VM>(session, record.VM);
            StandInServer.Get<VDI>(session, record.VDI);
            return StandInServer.Create(session, record);
        }

        /// <summary>
        /// Plugging needs a running VM.
        /// </summary>
        public static void plug(Session session, string vbd)
        {
            if (StandInServer.Get<VM>(session, StandInServer.Get<VBD>(session, vbd).VM).power_state != vm_power_state.Running)
                throw new Failure("VM_BAD_POWER_STATE", "The VM is not running.");
            StandInServer.Modify<VBD>(session, vbd, r => r.currently_attached = true);
        }

        public static void unplug(Session session, string vbd)
        {
            StandInServer.Modify<VBD>(session, vbd, r => r.currently_attached = false);
        }

        public static void destroy(Session session, string vbd)
        {
            if (StandInServer.Get<VBD>(session, vbd).currently_attached)
                throw new Failure("DEVICE_ALREADY_ATTACHED", "The disk is still attached.");
            StandInServer.Destroy<VBD>(session, vbd);
        }
    }
}
