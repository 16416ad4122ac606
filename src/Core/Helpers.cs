using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using XenAPI;
using XenAdmin.Model;
using XenAdmin.Network;

namespace XenAdmin.Core
{
    public static class Helpers
    {
        /// <summary>
        /// The pool's name, or its master's when the pool has none.
        /// </summary>
        public static string GetName(XenConnection connection)
        {
            XenModelObject<Pool> pool = GetPoolOfOne(connection);
            if (pool != null && pool.Server.name_label != "")
                return pool.Server.name_label;
            XenModelObject<Host> master = GetMaster(connection);
            return master != null ? master.Server.name_label : connection.Hostname;
        }

        /// <summary>
        /// The connection's pool record, which every connection has, named or not.
        /// </summary>
        public static XenModelObject<Pool> GetPoolOfOne(XenConnection connection)
        {
            if (connection == null)
                return null;
            XenModelObject<Pool>[] pools = connection.XenModelObjectCollection.Pools;
            return pools.Length > 0 ? pools[0] : null;
        }

        public static XenModelObject<Host> GetMaster(XenConnection connection)
        {
            XenModelObject<Pool> pool = GetPoolOfOne(connection);
            return pool == null ? null : connection.Resolve(pool.Server.master);
        }

        private static bool VersionAtLeast(XenConnection connection, string threshold)
        {
            XenModelObject<Host> master = GetMaster(connection);
            string version;
            return master != null && master.Server.software_version.TryGetValue("product_version", out version)
                && new Version(version) >= new Version(threshold);
        }

        /// <summary>
        /// The master is at version 4.1 or later.
        /// </summary>
        public static bool MiamiOrGreater(XenConnection connection)
        {
            return VersionAtLeast(connection, "4.1");
        }

        /// <summary>
        /// The master is at version 5.0 or later.
        /// </summary>
        public static bool OrlandoOrGreater(XenConnection connection)
        {
            return VersionAtLeast(connection, "5.0");
        }

        /// <summary>
        /// True when a host of the connection has the restriction.
        /// </summary>
        public static bool FeatureForbidden(XenConnection connection, Predicate<Host> restricted)
        {
            foreach (XenModelObject<Host> host in connection.XenModelObjectCollection.Hosts)
                if (restricted(host.Server))
                    return true;
            return false;
        }

        /// <summary>
        /// The hidden network that guests are installed from; it is never listed.
        /// </summary>
        public static bool IsGuestInstallerNetwork(XenModelObject<XenAPI.Network> network)
        {
            string value;
            return network.Server.other_config.TryGetValue("is_guest_installer_network", out value) && value == "true";
        }

        /// <summary>
        /// The networks that an interface may use, in name order.
        /// </summary>
        public static List<XenModelObject<XenAPI.Network>> NetworkChoices(XenConnection connection)
        {
            List<XenModelObject<XenAPI.Network>> networks = new List<XenModelObject<XenAPI.Network>>(connection.XenModelObjectCollection.Networks);
            networks.RemoveAll(delegate(XenModelObject<XenAPI.Network> n) { return !n.Server.Show || n.Server.IsSlave || IsGuestInstallerNetwork(n); });
            networks.Sort();
            return networks;
        }

        public static string NetworkName(XenModelObject<XenAPI.Network> network)
        {
            return network.Server.name_label;
        }

        public static XenModelObject<PIF_metrics> GetPIFMetrics(XenModelObject<PIF> pif)
        {
            return pif.Connection.Resolve(pif.Server.metrics);
        }

        /// <summary>
        /// Compares strings with runs of digits compared as numbers: "vm2" before "vm10".
        /// </summary>
        public static int NaturalCompare(string s1, string s2)
        {
            string[] a = Regex.Split(s1 ?? "", @"(\d+)");
            string[] b = Regex.Split(s2 ?? "", @"(\d+)");
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                int result;
                long x, y;
                if (i % 2 == 1 && long.TryParse(a[i], out x) && long.TryParse(b[i], out y))
                    result = x.CompareTo(y);
                else
                    result = string.Compare(a[i], b[i], StringComparison.CurrentCultureIgnoreCase);
                if (result != 0)
                    return result;
            }
            return a.Length.CompareTo(b.Length);
        }
    }
}
