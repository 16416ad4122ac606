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
    }

    public class Host : XenObject<Host>
    {
        public string uuid { get { return Get<string>(); } set { Set(value); } }
        public string name_label { get { return Get<string>(); } set { Set(value); } }
        public string name_description { get { return Get<string>(); } set { Set(value); } }
        public string address { get { return Get<string>(); } set { Set(value); } }
        public Dictionary<string, string> software_version { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
        public Dictionary<string, string> license_params { get { return Get<Dictionary<string, string>>(); } set { Set(value); } }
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
