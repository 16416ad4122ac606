/*
 * Builds the HTML rows for the overview panel. The rows cover a selected VM, host or pool, or,
 * when nothing is selected, every connection's pool or its standalone hosts. GenerateContents
 * picks the scope, wraps the rows in a shared header and footer, and hands off to
 * RenderPoolOverview, RenderServerOverview and RenderVmOverview, which nest: a pool renders its
 * hosts and its VMs without a home host, and a host renders its VMs. Each statistics cell comes
 * from a getter that reads cached metrics from the connection and formats a usage bar image plus
 * text, falling back to "-" when data is missing or a call throws. init must run before any
 * rendering, because it fills the icon lookup and the image base path that every row uses.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using XenAdmin.Core;
using XenAdmin.Model;
using XenAdmin.Network;
using XenAPI;


namespace XenAdmin
{
    // Generates HTML for the overview panel.
    internal class OverviewHtml
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Six columns: status icon, name, CPU, memory, disks and network. The units row puts
        /// OVERVIEW_UNITS only under the fifth and sixth columns, matching the "avg/max" figures
        /// that AvgMax produces for disks and network. The string is formatted once, when the type
        /// is initialised, so the message texts are read at that moment.
        /// </summary>
        private static readonly string table_header = string.Format( "<table class='hosttable' border='0'>"+
            "<tr>"+
            "<th class='labels'>{0}</th>"+
            "<th class='labels name_label'>{1}</th>"+
            "<th class='stats'>{2}</th>"+
            "<th class='stats'>{3}</th>"+
            "<th class='stats'>{4}</th>"+
            "<th class='stats'>{5}</th>"+
		    "</tr>" +
            "<tr class='units'><td/><td/><td/><td/><td><small>({6})</small></td><td><small>({6})</small></td></tr>\r\n",
            Messages.STATUS, Messages.NAME, Messages.CPU_USAGE, Messages.USED_MEMORY, Messages.DISKS, Messages.NETWORK, Messages.OVERVIEW_UNITS);
        private const string table_footer = "</table>\r\n";

        /// <summary>
        /// Maps each MainWindow.Icons value to an image file name, which DrawImage appends to
        /// imageBase. It is empty until init fills it, and any lookup before then throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<MainWindow.Icons, string> Icons = new Dictionary<MainWindow.Icons, string>();

        /// <summary>
        /// Descriptions longer than this are cut by trimDescriptionLength before they are
        /// HTML-encoded, so the encoded text can still exceed this length.
        /// </summary>
        private const int MAX_DESCRIPTION_LENGTH = 100;

        // base directory for HTML page and images
        private static string imageBase;

        /// <summary>
        /// Must be called once before GenerateContents. A second call would throw, because
        /// Dictionary.Add rejects a key that is already present.
        /// </summary>
        public static void init()
        {
            // Relies on each enum value's integer being the index of its image in the main
            // window's image list.
            foreach (MainWindow.Icons icon in Enum.GetValues(typeof(MainWindow.Icons)))
                Icons.Add(icon, Program.MainWindow.ImageList.Images.Keys[(int)icon]);

            // The trailing slash lets UsageBar and DrawImage append a bare file name.
            imageBase = Program.UriOfResource("Images").ToString() + "/";
        }

        /// <summary>
        /// The first non-null argument in the order guest, host, pool decides what is shown, so a
        /// selected VM wins even when a host is also passed. Any exception is logged and gives an
        /// empty string, never a partial table.
        /// </summary>
        public static string GenerateContents(XenConnection SelectedXenConnection, XenModelObject<Pool> SelectedPool, XenModelObject<Host> SelectedHost, XenModelObject<VM> SelectedGuest)
        {

            StringBuilder html = new StringBuilder();

            try {

            if (SelectedGuest != null) {
                html.Append(table_header);
                RenderVmOverview(0, html, SelectedGuest);
                html.Append(table_footer);
            } else if (SelectedHost != null) {

                html.Append(table_header);

                // inPool is true when the connection has a pool, which limits the VMs listed under
                // this host to those whose home is this host.
                RenderServerOverview(0, html, SelectedXenConnection, SelectedHost, Helpers.GetPool(SelectedXenConnection) != null);
                
                html.Append(table_footer);

            } else if (SelectedPool != null) {

                html.Append(table_header);
                
                RenderPoolOverview(html, SelectedXenConnection, SelectedPool);

                html.Append(table_footer);

            } else {
                html.Append(table_header);

                // Default view, all pools and unattached hosts
                foreach (XenConnection connection in Program.XenConnectionsCopy) {
                    // A connection with a pool renders the pool row, which already includes its
                    // hosts and VMs. Otherwise each host is rendered with inPool false, so every
                    // displayable VM of that connection appears beneath it.
                    if (connection.XenModelObjectCollection.Pool.Count > 0) {
                        RenderPoolOverview(html, connection, Helpers.GetPool(connection));
                    } else {
                        foreach (XenModelObject<Host> host in connection.XenModelObjectCollection.Hosts) {
                            RenderServerOverview(0, html, connection, host, false);
                        }
                    }
                }
                
                html.Append(table_footer);
            }
            }
            catch (Exception ex) {
                log.Error(ex, ex);
                return "";
            }

            return html.ToString();

        }

        /// <summary>
        /// Example: a 150-character description becomes its first 97 characters plus "...", exactly
        /// 100 in all. A description of exactly 100 characters is returned unchanged.
        /// </summary>
        private static string trimDescriptionLength(string description) {
            if (description.Length > MAX_DESCRIPTION_LENGTH)
                return description.Substring(0, MAX_DESCRIPTION_LENGTH - 3) + "...";
            return description;
        }

        private enum ServerType { Host, Master, Slave };
        /// <summary>
        /// Returns Host when there is no pool. Otherwise it asks the host whether it is the master
        /// of its connection.
        /// </summary>
        private static ServerType ServerTypeOf(XenModelObject<Pool> SelectedPool, XenModelObject<Host> SelectedHost)
        {
            if (SelectedPool == null)
                return ServerType.Host;
            return SelectedHost.Server.isMaster(SelectedHost.Connection) ? ServerType.Master : ServerType.Slave;
        }

        /// <summary>
        /// A null pool renders nothing, so a connection without a resolvable pool adds no row. The
        /// pool row sits at indent 0 and its hosts and VMs at indent 1.
        /// </summary>
        private static void RenderPoolOverview(StringBuilder html, XenConnection connection, XenModelObject<Pool> pool)
        {
            if (pool == null)
                return;

            string icon = Icons[MainWindow.PoolIcon(connection)];
            string name = WebUtility.HtmlEncode(Helpers.GetName(connection));
            string description = WebUtility.HtmlEncode(trimDescriptionLength(Helpers.GetDescription(connection)));

            html.Append("<tr>");
            DrawImage(0, icon, html);
            html.Append("<td><b>" + name + "</b><br/>");
            html.Append(description + "</td>");
            // Four empty cells plus the icon and name cells make the six columns of the header.
            html.Append("<td></td><td></td><td></td><td></td></tr>\r\n");

            XenModelObject<Host>[] hosts = connection.XenModelObjectCollection.Hosts;
            // Sorting in place with the element type's default ordering keeps hosts, and below
            // them VMs, in a stable display order.
            Array.Sort<XenModelObject<Host>>(hosts);

            foreach (XenModelObject<Host> host in hosts)
                RenderServerOverview(1, html, connection, host, true);

            XenModelObject<VM>[] vms = connection.XenModelObjectCollection.VMs;
            Array.Sort<XenModelObject<VM>>(vms);
            foreach (XenModelObject<VM> vm in vms)
            {
                // Only VMs with no home host are listed directly under the pool; those with a home
                // appear under their host through RenderServerOverview. Templates, hidden objects,
                // VMs whose Show flag is false and names starting with "__gui__" are skipped.
                if (!vm.Local.is_a_template && vm.Local.Show && MainWindow.VMHome(vm) == null && !vm.Local.name_label.StartsWith("__gui__") && !Program.ObjectIsHidden(vm.ServerOpaqueRef))
                    RenderVmOverview(1, html, vm);
            }
        }

        #region Getters

        /// <summary>
        /// Averages utilisation over the host's CPUs. Example: CPUs at 0.2, 0.4 and 0.9 give cpus =
        /// 3 and usage = 0.5. Zero CPUs gives usage 0 instead of dividing by zero, and a null host
        /// gives 0 and 0.
        /// </summary>
        public static void GetServerCpuUsage(XenModelObject<Host> host, out int cpus, out double usage)
        {
            if (host == null)
            {
                cpus = 0;
                usage = 0.0;
                return;
            }

            double total = 0;
            int count = 0;
            foreach (XenModelObject<Host_cpu> host_cpu in host.Connection.ResolveAll(host.Server.host_CPUs))
            {
                total += host_cpu.Server.utilisation;
                count++;
            }

            cpus = count;
            usage = count == 0 ? 0 : total / count;
        }

        /// <summary>
        /// When the host metrics record is not in the cache, both values become 0.
        /// GetServerMemValue then computes 0/0 = NaN and shows "-".
        /// </summary>
        public static void GetServerMemUsage(XenModelObject<Host> host, ref long totalmem, ref long freemem)
        {
            XenModelObject<Host_metrics> metrics = host.Connection.Resolve(host.Local.metrics);
            if (metrics != null)
            {
                totalmem = metrics.Local.memory_total;
                freemem = metrics.Local.memory_free;
            }
            else
            {
                totalmem = 0;
                freemem = 0;
            }
        }

        #endregion

        #region PIF Getters

        /// <summary>
        /// A rate is read plus write kB/s for each PIF that has metrics, and PIFs without metrics
        /// are ignored. Example: PIFs at 10 and 31 give max 31 and avg 20.5, which Math.Round
        /// rounds to 20 under its default round-half-to-even rule. max starts from the caller's
        /// value, which AvgMax sets to 0.
        /// </summary>
        public static void GetServerNetRate(XenModelObject<Host> host, ref double avg, ref double max)
        {
            double total = 0;
            int count = 0;

            List<XenModelObject<PIF>> pifs = Helpers.FindPifsOfHost(host);
            foreach (XenModelObject<PIF> pif in pifs)
            {
                XenModelObject<PIF_metrics> metrics = Helpers.GetPIFMetrics(pif);
                if (metrics != null)
                {
                    double rate = metrics.Local.io_write_kbs + metrics.Local.io_read_kbs;

                    total += rate;
                    max = rate > max ? rate : max;
                    count++;
                }
            }
            max = Math.Round(max, 0);
            avg = count == 0 ? 0 : Math.Round(total / count, 0);
        }


        #endregion

        #region Render Hosts

        /// <summary>
        /// The host icon is looked up before the null check, and HostIcon also reports liveness
        /// through isLive. A null host adds no row.
        /// </summary>
        private static void RenderServerOverview(int indent, StringBuilder html, XenConnection connection, XenModelObject<Host> host, bool inPool)
        {
            bool isLive;
            string imageKey = Icons[MainWindow.HostIcon(host, out isLive)];

            if (host != null)
            {
                string name = WebUtility.HtmlEncode(host.Server.name_label);
                string description = WebUtility.HtmlEncode(trimDescriptionLength(host.Server.name_description));
                string hostCPUValues;
                string hostMemValues;
                string hostNetValues;

                if (isLive) //it makes no sense getting the metrics for a dead host - they will always be 0
                {
                    hostCPUValues = GetServerCPUValue(host);
                    hostMemValues = GetServerMemValue(host);
                    hostNetValues = GetServerNetValue(host);
                }
                else
                {
                    hostCPUValues = "-";
                    hostMemValues = "-";
                    hostNetValues = "-";
                }

                html.Append("<tr>");
                DrawImage(indent, imageKey, html);
                html.AppendFormat("<td class='hand' onclick='GotoConsole(\"{0}\");'><b>{1}</b><br/>{2}</td>", host.ServerOpaqueRef, name, description);
                // The disks column is always "-" for hosts; only VM rows report disk rates.
                html.Append("<td class='stats'>" + hostCPUValues + "</td><td class='stats'>" + hostMemValues + "</td><td class='stats'>-</td><td class='stats'>" + hostNetValues + "</td></tr>\r\n");

                XenModelObject<VM>[] vms = connection.XenModelObjectCollection.VMs;
                Array.Sort<XenModelObject<VM>>(vms);

                foreach (XenModelObject<VM> vm in vms)
                {
                    if (vm.Local.is_a_template || !vm.Local.Show)
                        continue;

                    // Outside a pool every displayable VM of the connection is listed under this
                    // host. Inside a pool only VMs whose home is this host are listed.
                    if (!inPool || (MainWindow.VMHome(vm) == host))
                    {
                        if (!vm.Local.name_label.StartsWith("__gui__") && !Program.ObjectIsHidden(vm.ServerOpaqueRef))
                            RenderVmOverview(indent + 1, html, vm);
                    }
                }
            }
        }


        /// <summary>
        /// Writes a usage bar followed by a percentage. The "N CPUs" message is used only when
        /// there is more than one CPU, and 0 or 1 CPU uses the single-CPU text. Example: usage
        /// 0.456 on 4 CPUs gives usagebar_5.png and 46 percent of 4 CPUs. Any exception gives "-".
        /// </summary>
        private static string GetServerCPUValue(XenModelObject<Host> host)
        {
            try
            {
                int cpus;
                double usage;
                GetServerCpuUsage(host, out cpus, out usage);

                StringBuilder sb = new StringBuilder();

                UsageBar(usage, sb);
                if (cpus > 1)
                    sb.AppendFormat(Messages.OVERVIEW_X_PERCENT_OF_N_CPUS, Math.Round(usage * 100),
                                    cpus);
                else
                    sb.AppendFormat(Messages.OVERVIEW_X_PERCENT_OF_1_CPU, Math.Round(usage * 100));

                return sb.ToString();
            }
            catch (Exception e)
            {
                log.Error(e, e);
                return "-";
            }
        }

        private static string GetServerMemValue(XenModelObject<Host> host)
        {
            try
            {
                long memtotal = 0;
                long memfree = 0;
                GetServerMemUsage(host, ref memtotal, ref memfree);
                // Example: 8 GiB total and 2 GiB free give 0.75, shown as usagebar_8.png (7.5
                // rounds to the even 8) and 75 percent of the total. Missing metrics make both
                // values 0, and 0/0 is NaN, hence "-".
                double usage = (((double)memtotal) - ((double)memfree)) / memtotal;
                if (double.IsNaN(usage))
                    return "-";

                StringBuilder sb = new StringBuilder();
                UsageBar(usage, sb);
                sb.AppendFormat(Messages.OVERVIEW_X_PERCENT_OF_Y, Math.Round((usage * 100), 0),
                    Util.MemorySizeString(memtotal));
                return sb.ToString();
            }
            catch (Exception e)
            {
                log.Error(e, e);
                return "-";
            }
        }

        public static string GetServerNetValue(XenModelObject<Host> host)
        {
            // Shows the average and the largest per-PIF rate as "avg/max".
            return AvgMax(host, GetServerNetRate);
        }

        #endregion

        #region Render VMs

        /// <summary>
        /// Generic over the object type, so host and VM rate getters share one format and one error
        /// path. Both values start at 0, so max is never below 0. Example output: "20/31". Any
        /// exception from the getter is logged and gives "-".
        /// </summary>
        private static string AvgMax<T>(XenModelObject<T> o, RateGetter<T> f)
            where T : XenObject, new()
        {
            try
            {
                double avg = 0;
                double max = 0;
                f(o, ref avg, ref max);
                return string.Format("{0}/{1}",Convert.ToString(avg),Convert.ToString(max));
            }
            catch (Exception e)
            {
                log.Error(e, e);
                return "-";
            }
        }

        /// <summary>
        /// Matches GetServerNetRate, GetVmDiskRate and GetVmNetRate, so each can be passed to
        /// AvgMax.
        /// </summary>
        private delegate void RateGetter<T>(XenModelObject<T> o, ref double avg, ref double max) where T : XenObject, new();



        /// <summary>
        /// Only VBDs of type Disk count; other VBD types and disks without resolvable metrics are
        /// skipped. Averaging and rounding work as in GetServerNetRate.
        /// </summary>
        private static void GetVmDiskRate(XenModelObject<VM> vm, ref double avg, ref double max)
        {
            double total = 0;
            int count = 0;

            List<XenModelObject<VBD>> vbds = Helpers.FindVbdsOfVm(vm);
            
            foreach (XenModelObject<VBD> vbd in vbds)
            {
                if (vbd.Local.type == vbd_type.Disk)
                {
                    XenModelObject<VBD_metrics> metrics = vm.Connection.Resolve(vbd.Local.metrics);

                    if (metrics != null)
                    {
                        double rate = metrics.Server.io_read_kbs + metrics.Server.io_write_kbs;
                        max = rate > max ? rate : max;

                        total += rate;
                        count++;
                    }
                }
            }

            max = Math.Round(max, 0);
            avg = count == 0 ? 0 : Math.Round(total / count, 0);
        }

        /// <summary>
        /// Every VIF whose metrics resolve contributes its read plus write rate. A VM with no such
        /// VIF gives 0/0 after AvgMax.
        /// </summary>
        private static void GetVmNetRate(XenModelObject<VM> vm, ref double avg, ref double max)
        {
            double total = 0;
            int count = 0;

            List<XenModelObject<VIF>> vifs = Helpers.FindVifsOfVm(vm);
            foreach (XenModelObject<VIF> vif in vifs)
            {
                XenModelObject<VIF_metrics> metrics = vm.Connection.Resolve(vif.Local.metrics);
                if (metrics != null)
                {
                    double rate = metrics.Server.io_read_kbs + metrics.Server.io_write_kbs;

                    max = rate > max ? rate : max;
                    total += rate;
                    count++;
                }
            }

            max = Math.Round(max, 0);
            avg = count == 0 ? 0 : Math.Round(total / count, 0);
        }

        /// <summary>
        /// The VM's usage is the mean of the per-VCPU utilisation values. Example: two VCPUs at 0.1
        /// and 0.3 give vcpus = 2 and usage 0.2. A null VM or missing metrics give zero for both.
        /// </summary>
        public static void GetVmCpuUsage(XenModelObject<VM> vm, out int vcpus, out double cpuUsage)
        {
            if (vm == null)
            {
                cpuUsage = 0;
                vcpus = 0;
                return;
            }

            double usage = 0;
            int cpus = 0;

            XenModelObject<VM_metrics> metrics = vm.Connection.Resolve(vm.Server.metrics);
            if (metrics == null)
            {
                cpuUsage = 0;
                vcpus = 0;
                return;
            }

            foreach (double u in metrics.Server.VCPUs_utilisation.Values)
            {
                usage += u;
                cpus++;
            }

            cpuUsage = cpus == 0 ? 0 : usage / cpus;
            vcpus = cpus;
        }

        /// <summary>
        /// Values are written only when guest metrics report both "total" and "free" and the VM
        /// metrics record resolves. The reported numbers are multiplied by 1024. Otherwise the
        /// caller's values stay as they were, which GetVmMemValue sets to 0, so it shows "-".
        /// </summary>
        public static void GetVmMemUsage(XenModelObject<VM> vm, ref long memtotal, ref long memfree)
        {
            XenModelObject<VM_guest_metrics> guestMetrics = vm.Connection.Resolve(vm.Local.guest_metrics);
            XenModelObject<VM_metrics> metrics = vm.Connection.Resolve(vm.Local.metrics);

            if (guestMetrics != null &&
                guestMetrics.Local.memory.ContainsKey("total") &&
                guestMetrics.Local.memory.ContainsKey("free") &&
                metrics != null)
            {
                memtotal = Convert.ToInt64(guestMetrics.Local.memory["total"]) * 1024;
                memfree = Convert.ToInt64(guestMetrics.Local.memory["free"]) * 1024;
            }
        }

        /// <summary>
        /// Determines if guest metrics should be sampled now. We only want to sample guest metrics if the VM has been running for more than 2 minutes
        /// so as to not interrupt install and boot sequences.
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        private static bool SampleGuestMetrics(XenModelObject<VM> vm)
        {
            // A VM without a metrics record counts as not ready. Otherwise the check is the start
            // time against the current UTC time.
            XenModelObject<VM_metrics> metrics = vm.Connection.Resolve(vm.Server.metrics);

            if (metrics == null) 
                return false;

            DateTime StartTime = metrics.Server.start_time;
            DateTime Now = DateTime.Now.ToUniversalTime();

            TimeSpan span = Now.Subtract(StartTime);

            return span.TotalSeconds > 120;
        }

        /// <summary>
        /// Rows use class 'vmrow'. The driver status picks the four statistics cells, and every
        /// branch yields exactly four cells so the row stays six columns wide.
        /// </summary>
        private static void RenderVmOverview(int indent, StringBuilder html, XenModelObject<VM> vm)
        {
            string imagekey = Icons[MainWindow.VMIcon(vm)];

            XenModelObject<VM_guest_metrics> guestMetrics = vm.Connection.Resolve(vm.Server.guest_metrics);

            String HTMLString = "";
            SampleGuestMetrics(vm);

            string VmCPUValues = GetVmCpuValue(vm);
            string Warning = "";
            string HTMLWarningString = "";

            // Without drivers, or with old drivers, only CPU is shown, followed by a red warning
            // spanning the last three columns. Clicking it calls InstallTools with the VM's opaque
            // reference. OPTIMIZED shows all four statistics, and any other status shows dashes.
            switch (vm.Server.virtualisation_status)
            {
                case VM.VirtualisationStatus.PV_DRIVERS_NOT_INSTALLED:
                    HTMLString = string.Format("<td class='stats'>{0}</td>", VmCPUValues);
                    Warning = string.Format("<label class='stats warning hand' onclick='InstallTools(\"{0}\");'><b><font color=red>{1}</font></b> </label>", vm.ServerOpaqueRef, Messages.PV_DRIVERS_NOT_INSTALLED);
                    HTMLWarningString = string.Format("<td class='stats' colspan='3' >{0}</td>", Warning);
                    HTMLString += HTMLWarningString;
                    break;

                case VM.VirtualisationStatus.PV_DRIVERS_OUT_OF_DATE:
                    HTMLString = string.Format("<td class='stats'>{0}</td>", VmCPUValues);
                    // With guest metrics the warning names the installed driver version, and the
                    // whole message is HTML-encoded. Without them a fixed unknown-version message
                    // is used.
                    if (guestMetrics != null)
                        Warning = string.Format("<label class='stats warning hand' onclick='InstallTools(\"{0}\");'><b><font color=red>{1}</font></b> </label>", vm.ServerOpaqueRef, WebUtility.HtmlEncode(string.Format(Messages.PV_DRIVERS_OUT_OF_DATE, Helpers.pvDriverVersionString(guestMetrics))));
                    else
                        Warning = string.Format("<label class='stats warning hand' onclick='InstallTools(\"{0}\");'><b><font color=red>{1}</font></b> </label>", vm.ServerOpaqueRef, Messages.PV_DRIVERS_OUT_OF_DATE_UNKNOWN_VERSION);
                    HTMLWarningString = string.Format("<td class='stats' colspan='3' >{0}</td>", Warning);
                    HTMLString += HTMLWarningString; 
                    break;

                case VM.VirtualisationStatus.OPTIMIZED:
                    {
                        string VmMemValue = GetVmMemValue(vm);
                        string VmDiskValue = GetVmDiskValue(vm);
                        string VmNetValue = GetVmNetValue(vm);

                        HTMLString = string.Format("<td class='stats'>{0}</td><td class='stats'>{1}</td><td class='stats'>{2}</td><td class='stats'>{3}</td>", VmCPUValues, VmMemValue, VmDiskValue, VmNetValue);
                        break;
                    }
                default:
                    HTMLString = "<td class='stats'>-</td><td class='stats'>-</td><td class='stats'>-</td><td class='stats'>-</td>";
                    break;
            }
            html.Append("<tr class='vmrow'>");
            DrawImage(indent, imagekey, html);
            // The opaque reference goes into a script call in the page. The name and the
            // description are HTML-encoded before they are appended.
            html.AppendFormat("<td class='hand' onclick='GotoConsole(\"{0}\");'><b>",vm.ServerOpaqueRef);
            html.Append(WebUtility.HtmlEncode(vm.GetName()));
            html.Append("</b><br/>");
            html.Append(WebUtility.HtmlEncode(trimDescriptionLength(vm.GetDescription())));
            html.Append("</td>");
            html.Append(HTMLString);
            html.Append("</tr>\r\n");
           
        }

        /// <summary>
        /// Same layout as GetServerCPUValue, but fed by the VM's per-VCPU utilisation. Any
        /// exception gives "-".
        /// </summary>
        public static string GetVmCpuValue(XenModelObject<VM> vm)
        {
            try
            {
                int cpus;
                double usage;
                GetVmCpuUsage(vm, out cpus, out usage);
                StringBuilder sb = new StringBuilder();
                UsageBar(usage, sb);
                if (cpus > 1)
                    sb.AppendFormat(Messages.OVERVIEW_X_PERCENT_OF_N_CPUS, Math.Round(usage * 100),
                                    cpus);
                else
                    sb.AppendFormat(Messages.OVERVIEW_X_PERCENT_OF_1_CPU, Math.Round(usage * 100));
                return sb.ToString();
            }
            catch (Exception e)
            {
                log.Error(e, e);
                return "-";
            }
        }

        /// <summary>
        /// The percentage comes from the guest-reported total and free memory. The size printed
        /// after it is vm.Server.Memory, not that guest total.
        /// </summary>
        public static string GetVmMemValue(XenModelObject<VM> vm)
        {
            try
            {
                long memtotal = 0;
                long memfree = 0;

                GetVmMemUsage(vm, ref memtotal, ref memfree);
                double usage = (((double)memtotal) - ((double)memfree)) / memtotal;

                if (double.IsNaN(usage))
                    return "-";

                StringBuilder sb = new StringBuilder();
                UsageBar(usage, sb);
                sb.AppendFormat(Messages.OVERVIEW_X_PERCENT_OF_Y, Math.Round((usage * 100), 0), Util.MemorySizeString(vm.Server.Memory));
                return sb.ToString();
            }
            catch (Exception e)
            {
                log.Error(e, e);
                return "-";
            }
        }

        public static string GetVmDiskValue(XenModelObject<VM> vm)
        {
            return AvgMax(vm, GetVmDiskRate);
        }

        public static string GetVmNetValue(XenModelObject<VM> vm)
        {
            return AvgMax(vm, GetVmNetRate);
        }

        #endregion

        #region Using HTML, CSS, and images

        /// <summary>
        /// Picks image usagebar_N.png with N = val × 10 rounded, so 0.0–1.0 maps to files 0–10.
        /// Example: 0.34 gives usagebar_3 and 0.25 gives usagebar_2, because 2.5 rounds to even.
        /// </summary>
        private static void UsageBar(double val, StringBuilder sb)
        {
            sb.Append("<img src='");
            sb.Append(imageBase);
            sb.Append("usagebar_");
            sb.Append(Math.Round(val * 10, 0));
            sb.Append(".png'><br />");
        }

        /// <summary>
        /// The icon's alignment inside a 48-pixel cell shows nesting depth: indent 0 is left, 1 is
        /// centre, and any other value is right. VMs under a pool's host are drawn at indent 2.
        /// </summary>
        private static void DrawImage(int indent, string src, StringBuilder html)
        {
            html.Append("<td class='icon' width='48' align='");
            html.Append(indent == 1 ? "center" : (indent == 0 ? "left" : "right"));
            html.Append("'><img src='");
            html.Append(imageBase);
            html.Append(src);
            html.Append("'/></td>");
        }

        #endregion

    }
}
