namespace XenAdmin {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("XenAdmin.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ACTION_IMPORTING {
            get {
                return ResourceManager.GetString("ACTION_IMPORTING", resourceCulture);
            }
        }
        
        internal static string ACTION_NETWORK_CREATING {
            get {
                return ResourceManager.GetString("ACTION_NETWORK_CREATING", resourceCulture);
            }
        }
        
        internal static string ACTION_NETWORK_REMOVING {
            get {
                return ResourceManager.GetString("ACTION_NETWORK_REMOVING", resourceCulture);
            }
        }
        
        internal static string ACTION_SR_CREATING {
            get {
                return ResourceManager.GetString("ACTION_SR_CREATING", resourceCulture);
            }
        }
        
        internal static string ACTION_SR_INTRODUCING {
            get {
                return ResourceManager.GetString("ACTION_SR_INTRODUCING", resourceCulture);
            }
        }
        
        internal static string ACTION_SR_REATTACHING {
            get {
                return ResourceManager.GetString("ACTION_SR_REATTACHING", resourceCulture);
            }
        }
        
        internal static string ACTION_VIF_CREATING {
            get {
                return ResourceManager.GetString("ACTION_VIF_CREATING", resourceCulture);
            }
        }
        
        internal static string ACTION_VIF_REMOVING {
            get {
                return ResourceManager.GetString("ACTION_VIF_REMOVING", resourceCulture);
            }
        }
        
        internal static string ACTIVATING_DISK {
            get {
                return ResourceManager.GetString("ACTIVATING_DISK", resourceCulture);
            }
        }
        
        internal static string BROWSE {
            get {
                return ResourceManager.GetString("BROWSE", resourceCulture);
            }
        }
        
        internal static string CONNECTED {
            get {
                return ResourceManager.GetString("CONNECTED", resourceCulture);
            }
        }
        
        internal static string CONNECTING_FAILED {
            get {
                return ResourceManager.GetString("CONNECTING_FAILED", resourceCulture);
            }
        }
        
        internal static string CREATING_DISK {
            get {
                return ResourceManager.GetString("CREATING_DISK", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE {
            get {
                return ResourceManager.GetString("DEACTIVATE", resourceCulture);
            }
        }
        
        internal static string DEACTIVATING_DISK {
            get {
                return ResourceManager.GetString("DEACTIVATING_DISK", resourceCulture);
            }
        }
        
        internal static string DELETING_DISK {
            get {
                return ResourceManager.GetString("DELETING_DISK", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DISCONNECTED {
            get {
                return ResourceManager.GetString("DISCONNECTED", resourceCulture);
            }
        }
        
        internal static string HIGH_AVAILABILITY {
            get {
                return ResourceManager.GetString("HIGH_AVAILABILITY", resourceCulture);
            }
        }
        
        internal static string HOME_SERVER {
            get {
                return ResourceManager.GetString("HOME_SERVER", resourceCulture);
            }
        }
        
        internal static string HOME_SERVER_HEADING {
            get {
                return ResourceManager.GetString("HOME_SERVER_HEADING", resourceCulture);
            }
        }
        
        internal static string HYPHEN {
            get {
                return ResourceManager.GetString("HYPHEN", resourceCulture);
            }
        }
        
        internal static string IMPORT_FILE {
            get {
                return ResourceManager.GetString("IMPORT_FILE", resourceCulture);
            }
        }
        
        internal static string IMPORT_NETWORK_HEADING {
            get {
                return ResourceManager.GetString("IMPORT_NETWORK_HEADING", resourceCulture);
            }
        }
        
        internal static string IMPORT_SOURCE {
            get {
                return ResourceManager.GetString("IMPORT_SOURCE", resourceCulture);
            }
        }
        
        internal static string IMPORT_SOURCE_HEADING {
            get {
                return ResourceManager.GetString("IMPORT_SOURCE_HEADING", resourceCulture);
            }
        }
        
        internal static string IMPORT_STORAGE_HEADING {
            get {
                return ResourceManager.GetString("IMPORT_STORAGE_HEADING", resourceCulture);
            }
        }
        
        internal static string IMPORT_TEMPLATE_SUMMARY {
            get {
                return ResourceManager.GetString("IMPORT_TEMPLATE_SUMMARY", resourceCulture);
            }
        }
        
        internal static string IMPORT_TEMPLATE_TITLE {
            get {
                return ResourceManager.GetString("IMPORT_TEMPLATE_TITLE", resourceCulture);
            }
        }
        
        internal static string LINK_STATUS {
            get {
                return ResourceManager.GetString("LINK_STATUS", resourceCulture);
            }
        }
        
        internal static string MAC {
            get {
                return ResourceManager.GetString("MAC", resourceCulture);
            }
        }
        
        internal static string MAC_AUTOGENERATE {
            get {
                return ResourceManager.GetString("MAC_AUTOGENERATE", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_FILE {
            get {
                return ResourceManager.GetString("MAINWINDOW_FILE", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_IMPORT_TEMPLATE {
            get {
                return ResourceManager.GetString("MAINWINDOW_IMPORT_TEMPLATE", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_NEW_SR {
            get {
                return ResourceManager.GetString("MAINWINDOW_NEW_SR", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_POOL {
            get {
                return ResourceManager.GetString("MAINWINDOW_POOL", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_PROPERTIES {
            get {
                return ResourceManager.GetString("MAINWINDOW_PROPERTIES", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_STORAGE {
            get {
                return ResourceManager.GetString("MAINWINDOW_STORAGE", resourceCulture);
            }
        }
        
        internal static string MESSAGEBOX_NETWORK_DELETE {
            get {
                return ResourceManager.GetString("MESSAGEBOX_NETWORK_DELETE", resourceCulture);
            }
        }
        
        internal static string MESSAGEBOX_NETWORK_DELETE_TITLE {
            get {
                return ResourceManager.GetString("MESSAGEBOX_NETWORK_DELETE_TITLE", resourceCulture);
            }
        }
        
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        internal static string NETWORK {
            get {
                return ResourceManager.GetString("NETWORK", resourceCulture);
            }
        }
        
        internal static string NETWORKPANEL_AUTO {
            get {
                return ResourceManager.GetString("NETWORKPANEL_AUTO", resourceCulture);
            }
        }
        
        internal static string NETWORKPANEL_IP {
            get {
                return ResourceManager.GetString("NETWORKPANEL_IP", resourceCulture);
            }
        }
        
        internal static string NETWORKPANEL_LIMIT {
            get {
                return ResourceManager.GetString("NETWORKPANEL_LIMIT", resourceCulture);
            }
        }
        
        internal static string NETWORKPANEL_VLAN {
            get {
                return ResourceManager.GetString("NETWORKPANEL_VLAN", resourceCulture);
            }
        }
        
        internal static string NETWORK_AUTOPLUG {
            get {
                return ResourceManager.GetString("NETWORK_AUTOPLUG", resourceCulture);
            }
        }
        
        internal static string NEWDISK_NAME_AND_SR {
            get {
                return ResourceManager.GetString("NEWDISK_NAME_AND_SR", resourceCulture);
            }
        }
        
        internal static string NEWDISK_SIZE_GB {
            get {
                return ResourceManager.GetString("NEWDISK_SIZE_GB", resourceCulture);
            }
        }
        
        internal static string NEWDISK_TITLE {
            get {
                return ResourceManager.GetString("NEWDISK_TITLE", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_DEFAULT_NAME {
            get {
                return ResourceManager.GetString("NEWNETWORK_DEFAULT_NAME", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_EXTERNAL {
            get {
                return ResourceManager.GetString("NEWNETWORK_EXTERNAL", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_INTERNAL {
            get {
                return ResourceManager.GetString("NEWNETWORK_INTERNAL", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_LOCATION_HEADING {
            get {
                return ResourceManager.GetString("NEWNETWORK_LOCATION_HEADING", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_NAME_HEADING {
            get {
                return ResourceManager.GetString("NEWNETWORK_NAME_HEADING", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_TITLE {
            get {
                return ResourceManager.GetString("NEWNETWORK_TITLE", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_TYPE {
            get {
                return ResourceManager.GetString("NEWNETWORK_TYPE", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_TYPE_HEADING {
            get {
                return ResourceManager.GetString("NEWNETWORK_TYPE_HEADING", resourceCulture);
            }
        }
        
        internal static string NEWNETWORK_VLAN_IN_USE {
            get {
                return ResourceManager.GetString("NEWNETWORK_VLAN_IN_USE", resourceCulture);
            }
        }
        
        internal static string NEWSR_AGGREGATE {
            get {
                return ResourceManager.GetString("NEWSR_AGGREGATE", resourceCulture);
            }
        }
        
        internal static string NEWSR_CIFS_ISO_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_CIFS_ISO_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_EQUALLOGIC_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_EQUALLOGIC_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_EQUALLOGIC_REQUIRES_ORLANDO {
            get {
                return ResourceManager.GetString("NEWSR_EQUALLOGIC_REQUIRES_ORLANDO", resourceCulture);
            }
        }
        
        internal static string NEWSR_FIBRECHANNEL_REQUIRES_ORLANDO {
            get {
                return ResourceManager.GetString("NEWSR_FIBRECHANNEL_REQUIRES_ORLANDO", resourceCulture);
            }
        }
        
        internal static string NEWSR_HBA_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_HBA_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_ISCSI_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_ISCSI_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_LOCATION {
            get {
                return ResourceManager.GetString("NEWSR_LOCATION", resourceCulture);
            }
        }
        
        internal static string NEWSR_LOCATION_HEADING {
            get {
                return ResourceManager.GetString("NEWSR_LOCATION_HEADING", resourceCulture);
            }
        }
        
        internal static string NEWSR_MULTI_POOL_WARNING {
            get {
                return ResourceManager.GetString("NEWSR_MULTI_POOL_WARNING", resourceCulture);
            }
        }
        
        internal static string NEWSR_NETAPP_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_NETAPP_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_NETAPP_REQUIRES_MIAMI {
            get {
                return ResourceManager.GetString("NEWSR_NETAPP_REQUIRES_MIAMI", resourceCulture);
            }
        }
        
        internal static string NEWSR_NFS_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_NFS_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_NFS_ISO_BLURB {
            get {
                return ResourceManager.GetString("NEWSR_NFS_ISO_BLURB", resourceCulture);
            }
        }
        
        internal static string NEWSR_PASSWORD {
            get {
                return ResourceManager.GetString("NEWSR_PASSWORD", resourceCulture);
            }
        }
        
        internal static string NEWSR_SCSI_ID {
            get {
                return ResourceManager.GetString("NEWSR_SCSI_ID", resourceCulture);
            }
        }
        
        internal static string NEWSR_SERVER {
            get {
                return ResourceManager.GetString("NEWSR_SERVER", resourceCulture);
            }
        }
        
        internal static string NEWSR_SERVER_PATH {
            get {
                return ResourceManager.GetString("NEWSR_SERVER_PATH", resourceCulture);
            }
        }
        
        internal static string NEWSR_SHARE {
            get {
                return ResourceManager.GetString("NEWSR_SHARE", resourceCulture);
            }
        }
        
        internal static string NEWSR_STORAGE_POOL {
            get {
                return ResourceManager.GetString("NEWSR_STORAGE_POOL", resourceCulture);
            }
        }
        
        internal static string NEWSR_TARGET {
            get {
                return ResourceManager.GetString("NEWSR_TARGET", resourceCulture);
            }
        }
        
        internal static string NEWSR_TARGET_IQN {
            get {
                return ResourceManager.GetString("NEWSR_TARGET_IQN", resourceCulture);
            }
        }
        
        internal static string NEWSR_TEXT {
            get {
                return ResourceManager.GetString("NEWSR_TEXT", resourceCulture);
            }
        }
        
        internal static string NEWSR_USERNAME {
            get {
                return ResourceManager.GetString("NEWSR_USERNAME", resourceCulture);
            }
        }
        
        internal static string NEWVMNETWORK_LOCATION_HEADING {
            get {
                return ResourceManager.GetString("NEWVMNETWORK_LOCATION_HEADING", resourceCulture);
            }
        }
        
        internal static string NEWVMNETWORK_SETTINGS {
            get {
                return ResourceManager.GetString("NEWVMNETWORK_SETTINGS", resourceCulture);
            }
        }
        
        internal static string NEWVMNETWORK_SETTINGS_HEADING {
            get {
                return ResourceManager.GetString("NEWVMNETWORK_SETTINGS_HEADING", resourceCulture);
            }
        }
        
        internal static string NEWVMNETWORK_TITLE {
            get {
                return ResourceManager.GetString("NEWVMNETWORK_TITLE", resourceCulture);
            }
        }
        
        internal static string NEW_SR_CONNECTION_LOST {
            get {
                return ResourceManager.GetString("NEW_SR_CONNECTION_LOST", resourceCulture);
            }
        }
        
        internal static string NIC {
            get {
                return ResourceManager.GetString("NIC", resourceCulture);
            }
        }
        
        internal static string NIC_HIDDEN {
            get {
                return ResourceManager.GetString("NIC_HIDDEN", resourceCulture);
            }
        }
        
        internal static string NIC_SLAVE {
            get {
                return ResourceManager.GetString("NIC_SLAVE", resourceCulture);
            }
        }
        
        internal static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string PROPERTIES_TITLE {
            get {
                return ResourceManager.GetString("PROPERTIES_TITLE", resourceCulture);
            }
        }
        
        internal static string SAVING_PROPERTIES {
            get {
                return ResourceManager.GetString("SAVING_PROPERTIES", resourceCulture);
            }
        }
        
        internal static string SIZE {
            get {
                return ResourceManager.GetString("SIZE", resourceCulture);
            }
        }
        
        internal static string SIZE_GB {
            get {
                return ResourceManager.GetString("SIZE_GB", resourceCulture);
            }
        }
        
        internal static string SPACED_HYPHEN {
            get {
                return ResourceManager.GetString("SPACED_HYPHEN", resourceCulture);
            }
        }
        
        internal static string SRPANEL_ACTIVE {
            get {
                return ResourceManager.GetString("SRPANEL_ACTIVE", resourceCulture);
            }
        }
        
        internal static string STORAGE {
            get {
                return ResourceManager.GetString("STORAGE", resourceCulture);
            }
        }
        
        internal static string STORAGEPAGE_ADD {
            get {
                return ResourceManager.GetString("STORAGEPAGE_ADD", resourceCulture);
            }
        }
        
        internal static string STORAGEPAGE_DELETE {
            get {
                return ResourceManager.GetString("STORAGEPAGE_DELETE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_UNABLE_TO_EDIT_NETWORK {
            get {
                return ResourceManager.GetString("TOOLTIP_UNABLE_TO_EDIT_NETWORK", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_UNABLE_TO_REMOVE_NETWORK {
            get {
                return ResourceManager.GetString("TOOLTIP_UNABLE_TO_REMOVE_NETWORK", resourceCulture);
            }
        }
        
        internal static string UPSELL_BLURB_ENHANCEDSR {
            get {
                return ResourceManager.GetString("UPSELL_BLURB_ENHANCEDSR", resourceCulture);
            }
        }
        
        internal static string UPSELL_BUY {
            get {
                return ResourceManager.GetString("UPSELL_BUY", resourceCulture);
            }
        }
        
        internal static string UPSELL_LEARN_MORE {
            get {
                return ResourceManager.GetString("UPSELL_LEARN_MORE", resourceCulture);
            }
        }
        
        internal static string VIF_LIMIT_KBPS {
            get {
                return ResourceManager.GetString("VIF_LIMIT_KBPS", resourceCulture);
            }
        }
        
        internal static string WIZARD_FINISH {
            get {
                return ResourceManager.GetString("WIZARD_FINISH", resourceCulture);
            }
        }
        
        internal static string WIZARD_FINISH_HEADING {
            get {
                return ResourceManager.GetString("WIZARD_FINISH_HEADING", resourceCulture);
            }
        }
        
        internal static string WIZARD_FINISH_STEP {
            get {
                return ResourceManager.GetString("WIZARD_FINISH_STEP", resourceCulture);
            }
        }
        
        internal static string WIZARD_NEXT {
            get {
                return ResourceManager.GetString("WIZARD_NEXT", resourceCulture);
            }
        }
        
        internal static string WIZARD_PREVIOUS {
            get {
                return ResourceManager.GetString("WIZARD_PREVIOUS", resourceCulture);
            }
        }
        
        internal static string XENCENTER {
            get {
                return ResourceManager.GetString("XENCENTER", resourceCulture);
            }
        }
        
        internal static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
