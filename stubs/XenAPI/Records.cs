// Stand-in record classes of the server's client library: the fields and calls that the program
// uses. Calls change the in-process stand-in server (StandInServer.cs).
using System;
using System.Collections.Generic;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAPI
{
    public enum vm_power_state { Halted, Running, Suspended }
    public enum vm_operations { }

    public class Pool : XenObject<Pool>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public XenRef<Host> master { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public bool HAEnabled { get { return Get<bool>(); } set { Set(value); } }
        public bool HAAllowOvercommitting { get { return Get<bool>(); } set { Set(value); } }
        public long HAToleratedHostFailures { get { return Get<long>(); } set { Set(value); } }

        /// <summary>
        /// Only sets HAEnabled on each pool record, whereas the real Pool.enable_ha also takes the
        /// heartbeat SRs and a configuration, and can fail where HA cannot be turned on.
        /// </summary>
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
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public Dictionary<string, string> software_version { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
        public List<XenRef<PIF>> PIFs { get { return Get<List<XenRef<PIF>>>(); } set { Set(value); } }

        /// <summary>
        /// Every host has the restricted licence (see StandInServer.LicenceRestricted).
        /// </summary>
        public static bool RestrictStorageChoices(Host host)
        {
            return StandInServer.LicenceRestricted;
        }

        public bool RestrictPoolAttachedStorage
        {
            get { return StandInServer.LicenceRestricted; }
        }

        public bool RestrictQoS
        {
            get { return StandInServer.LicenceRestricted; }
        }
    }

    public class VM : XenObject<VM>
    {
        public enum VirtualisationStatus { NOT_INSTALLED, OPTIMIZED }

        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public bool is_a_template { get { return Get<bool>(); } set { Set(value); } }
        public vm_power_state power_state { get { return Get<vm_power_state>(); } set { Set(value); } }
        public XenRef<Host> resident_on { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public XenRef<Host> affinity { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public XenRef<VM_guest_metrics> guest_metrics { get { return Get<XenRef<VM_guest_metrics>>(); } set { Set(value); } }
        public Dictionary<string, vm_operations> current_operations { get { return Get<Dictionary<string, vm_operations>>(); } set { Set(value); } }
        public List<XenRef<VBD>> VBDs { get { return Get<List<XenRef<VBD>>>(); } set { Set(value); } }
        public List<XenRef<VIF>> VIFs { get { return Get<List<XenRef<VIF>>>(); } set { Set(value); } }

        /// <summary>
        /// The most virtual network interfaces that a VM may have.
        /// </summary>
        public int MaxVIFsAllowed
        {
            get { return 7; }
        }

        public static void set_name_label(Session session, string vm, string value)
        {
            StandInServer.Modify<VM>(session, vm, r => r.name_label = value);
        }

        public static void set_affinity(Session session, string vm, string host)
        {
            StandInServer.Get<Host>(session, host);
            StandInServer.Modify<VM>(session, vm, r => r.affinity = new XenRef<Host>(host));
        }

        /// <summary>
        /// Any file becomes a template named after it (without its extension), with one disk of
        /// the file's size on the SR.
        /// </summary>
        public static XenRef<VM> import(Session session, string filename, string sr)
        {
            StandInServer.Get<SR>(session, sr);
            System.IO.FileInfo file = new System.IO.FileInfo(filename);
            VM template = new VM();
            template.name_label = System.IO.Path.GetFileNameWithoutExtension(file.Name);
            template.is_a_template = true;
            template.power_state = vm_power_state.Halted;
            XenRef<VM> vm = StandInServer.Create(session, template);
            VDI vdi = new VDI();
            vdi.name_label = template.name_label;
            vdi.SR = new XenRef<SR>(sr);
            vdi.virtual_size = file.Length;
            VBD vbd = new VBD();
            vbd.VM = vm;
            vbd.VDI = XenAPI.VDI.create(session, vdi);
            vbd.userdevice = "0";
            vbd.type = vbd_type.Disk;
            XenAPI.VBD.create(session, vbd);
            return vm;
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
    public enum vbd_type { Disk }

    public class SR : XenObject<SR>
    {
        public enum SRTypes { nfs, lvmoiscsi, netapp, lvmohba, iso, equal }

        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public string type { get { return Get<string>(); } set { Set(value); } }
        public string content_type { get { return Get<string>(); } set { Set(value); } }
        public bool shared { get { return Get<bool>(); } set { Set(value); } }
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
        public static XenRef<SR> create(Session session, string host, Dictionary<string, string> device_config,
            string name_label, string name_description, string type, string content_type, bool shared)
        {
            StandInServer.Get<Host>(session, host);
            if (StorageLocation.Find(session, type, device_config) != null)
                throw new Failure("The location already holds an SR.");
            SR sr = NewRecord("", name_label, name_description, type, content_type, shared);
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
                throw new Failure("The SR is already known.");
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
                    throw new Failure("The disk is in use.");
            StandInServer.Destroy<VDI>(session, vdi);
        }
    }

    public class VBD : XenObject<VBD>
    {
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
                throw new Failure("The VM is not running.");
            StandInServer.Modify<VBD>(session, vbd, r => r.currently_attached = true);
        }

        public static void unplug(Session session, string vbd)
        {
            StandInServer.Modify<VBD>(session, vbd, r => r.currently_attached = false);
        }

        public static void destroy(Session session, string vbd)
        {
            if (StandInServer.Get<VBD>(session, vbd).currently_attached)
                throw new Failure("The disk is still attached.");
            StandInServer.Destroy<VBD>(session, vbd);
        }
    }
}

namespace XenAPI
{
    public enum vif_operations { plug, unplug }

    public static class FriendlyErrorNames
    {
        public const string VIFS_MAX_ALLOWED = "This VM has the most virtual network interfaces that it may have.";
        public const string VIFS_MAX_ALLOWED_TITLE = "Maximum number of network interfaces reached";
    }

    public class Network : XenObject<Network>, XenObjectComparable<Network>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public Dictionary<string, string> other_config { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
        public List<XenRef<PIF>> PIFs { get { return Get<List<XenRef<PIF>>>(); } set { Set(value); } }
        public List<XenRef<VIF>> VIFs { get { return Get<List<XenRef<VIF>>>(); } set { Set(value); } }

        /// <summary>
        /// Whether new VMs get an interface on this network.
        /// </summary>
        public bool AutoPlug
        {
            get { string value; return !other_config.TryGetValue("automatic", out value) || value != "false"; }
            set
            {
                Dictionary<string, string> config = new Dictionary<string, string>(other_config);
                config["automatic"] = value ? "true" : "false";
                other_config = config;
            }
        }

        public bool Show
        {
            get { string value; return !other_config.TryGetValue("HideFromXenCenter", out value) || value != "true"; }
        }

        /// <summary>
        /// True when the network is that of a NIC that is a slave of a bond.
        /// </summary>
        public bool IsSlave
        {
            get { return Connection != null && Connection.ResolveAll(PIFs).Exists(pif => pif.Server.bond_slave_of != ""); }
        }

        public int CompareTo(XenConnection connection, XenModelObject<Network> other)
        {
            return XenAdmin.Core.Helpers.NaturalCompare(name_label, other.Server.name_label);
        }

        public static XenRef<Network> create(Session session, Network record)
        {
            return StandInServer.Create(session, record);
        }

        /// <summary>
        /// Refused while interfaces or physical NICs use the network.
        /// </summary>
        public static void destroy(Session session, string network)
        {
            Network record = StandInServer.Get<Network>(session, network);
            if (record.VIFs.Count > 0 || record.PIFs.Exists(pif => StandInServer.Get<PIF>(session, pif).physical))
                throw new Failure("The network is in use.");
            StandInServer.Destroy<Network>(session, network);
        }
    }

    public class PIF : XenObject<PIF>
    {
        public string device { get { return Get<string>(); } set { Set(value); } }
        public string MAC { get { return Get<string>(); } set { Set(value); } }
        public long VLAN { get { return Get<long>(); } set { Set(value); } }
        public bool physical { get { return Get<bool>(); } set { Set(value); } }
        public bool currently_attached { get { return Get<bool>(); } set { Set(value); } }
        public string bond_slave_of { get { return Get<string>(); } set { Set(value); } }
        public XenRef<Host> host { get { return Get<XenRef<Host>>(); } set { Set(value); } }
        public XenRef<Network> network { get { return Get<XenRef<Network>>(); } set { Set(value); } }
        public XenRef<PIF_metrics> metrics { get { return Get<XenRef<PIF_metrics>>(); } set { Set(value); } }

        public bool IsPhysical
        {
            get { return physical; }
        }

        /// <summary>
        /// "NIC 0" for eth0.
        /// </summary>
        public string NICName
        {
            get { return device.StartsWith("eth") ? "NIC " + device.Substring(3) : device; }
        }

        /// <summary>
        /// A VLAN of the host's physical NIC with the device, on the network; refused when that NIC
        /// already carries the VLAN.
        /// </summary>
        public static XenRef<PIF> create_VLAN(Session session, string device, string network, string host, long vlan)
        {
            List<PIF> pifs = StandInServer.All<PIF>(session).FindAll(p => p.host == host && p.device == device);
            PIF nic = pifs.Find(p => p.physical);
            if (nic == null)
                throw new Failure("The host has no such NIC.");
            if (pifs.Exists(p => p.VLAN == vlan))
                throw new Failure(string.Format("VLAN {0} is already in use on {1}.", vlan, nic.NICName));
            PIF pif = new PIF();
            pif.device = device;
            pif.MAC = nic.MAC;
            pif.VLAN = vlan;
            pif.host = new XenRef<Host>(host);
            pif.network = new XenRef<Network>(network);
            pif.currently_attached = true;
            return StandInServer.Create(session, pif);
        }

        public static void plug(Session session, string pif)
        {
            StandInServer.Modify<PIF>(session, pif, r => r.currently_attached = true);
        }

        public static void destroy(Session session, string pif)
        {
            if (StandInServer.Get<PIF>(session, pif).physical)
                throw new Failure("A physical NIC cannot be destroyed.");
            StandInServer.Destroy<PIF>(session, pif);
        }
    }

    public class PIF_metrics : XenObject<PIF_metrics>
    {
        public bool carrier { get { return Get<bool>(); } set { Set(value); } }
    }

    public class VIF : XenObject<VIF>, XenObjectComparable<VIF>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string device { get { return Get<string>(); } set { Set(value); } }
        public string MAC { get { return Get<string>(); } set { Set(value); } }
        public XenRef<VM> VM { get { return Get<XenRef<VM>>(); } set { Set(value); } }
        public XenRef<Network> network { get { return Get<XenRef<Network>>(); } set { Set(value); } }
        public XenRef<VIF_metrics> metrics { get { return Get<XenRef<VIF_metrics>>(); } set { Set(value); } }
        public bool currently_attached { get { return Get<bool>(); } set { Set(value); } }
        public List<vif_operations> allowed_operations { get { return Get<List<vif_operations>>(); } set { Set(value); } }
        public string qos_algorithm_type { get { return Get<string>(); } set { Set(value); } }
        public Dictionary<string, string> qos_algorithm_params { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }

        public string NetworkName(XenConnection connection)
        {
            XenModelObject<Network> n = connection.Resolve(network);
            return n == null ? "" : n.Server.name_label;
        }

        /// <summary>
        /// The address that the VM's guest metrics report for this interface, or "".
        /// </summary>
        public string IPAddress(XenConnection connection)
        {
            XenModelObject<VM> vm = connection.Resolve(VM);
            XenModelObject<VM_guest_metrics> metrics = vm == null ? null : connection.Resolve(vm.Server.guest_metrics);
            string ip;
            return metrics != null && metrics.Server.networks.TryGetValue(device + "/ip", out ip) ? ip : "";
        }

        public int CompareTo(XenConnection connection, XenModelObject<VIF> other)
        {
            return XenAdmin.Core.Helpers.NaturalCompare(device, other.Server.device);
        }

        /// <summary>
        /// An empty MAC gets a generated one.
        /// </summary>
        public static XenRef<VIF> create(Session session, VIF record)
        {
            StandInServer.Get<VM>(session, record.VM);
            StandInServer.Get<Network>(session, record.network);
            if (record.MAC == "")
            {
                byte[] bytes = Guid.NewGuid().ToByteArray();
                record.MAC = string.Format("02:{0:x2}:{1:x2}:{2:x2}:{3:x2}:{4:x2}", bytes[0], bytes[1], bytes[2], bytes[3], bytes[4]);
            }
            record.allowed_operations = new List<vif_operations> { vif_operations.plug };
            return StandInServer.Create(session, record);
        }

        public static void plug(Session session, string vif)
        {
            StandInServer.Modify<VIF>(session, vif, r =>
            {
                r.currently_attached = true;
                r.allowed_operations = new List<vif_operations> { vif_operations.unplug };
            });
        }

        public static void unplug(Session session, string vif)
        {
            StandInServer.Modify<VIF>(session, vif, r =>
            {
                r.currently_attached = false;
                r.allowed_operations = new List<vif_operations> { vif_operations.plug };
            });
        }

        public static void destroy(Session session, string vif)
        {
            if (StandInServer.Get<VIF>(session, vif).currently_attached)
                throw new Failure("The interface is still attached.");
            StandInServer.Destroy<VIF>(session, vif);
        }
    }

    public class VIF_metrics : XenObject<VIF_metrics>
    {
    }
}
