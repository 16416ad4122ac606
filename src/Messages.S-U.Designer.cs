namespace XenAdmin {
    internal partial class Messages {
        
        internal static string SRWIZARD_NFS_LIBRARY {
            get {
                return ResourceManager.GetString("SRWIZARD_NFS_LIBRARY", resourceCulture);
            }
        }
        
        internal static string SRWIZARD_NFS_STORAGE {
            get {
                return ResourceManager.GetString("SRWIZARD_NFS_STORAGE", resourceCulture);
            }
        }
        
        internal static string SRWIZARD_STORAGE_NAME {
            get {
                return ResourceManager.GetString("SRWIZARD_STORAGE_NAME", resourceCulture);
            }
        }
        
        internal static string START_IN_RECOVERY_MODE {
            get {
                return ResourceManager.GetString("START_IN_RECOVERY_MODE", resourceCulture);
            }
        }
        
        internal static string START_ON {
            get {
                return ResourceManager.GetString("START_ON", resourceCulture);
            }
        }
        
        internal static string START_SHUTDOWN_VMS {
            get {
                return ResourceManager.GetString("START_SHUTDOWN_VMS", resourceCulture);
            }
        }
        
        internal static string START_TIME {
            get {
                return ResourceManager.GetString("START_TIME", resourceCulture);
            }
        }
        
        internal static string START_UP_OPTIONS {
            get {
                return ResourceManager.GetString("START_UP_OPTIONS", resourceCulture);
            }
        }
        
        internal static string STARTED_IN_RECOVERY_MODE {
            get {
                return ResourceManager.GetString("STARTED_IN_RECOVERY_MODE", resourceCulture);
            }
        }
        
        internal static string STARTED_SHUTDOWN_VMS {
            get {
                return ResourceManager.GetString("STARTED_SHUTDOWN_VMS", resourceCulture);
            }
        }
        
        internal static string STARTING_IN_RECOVERY_MODE {
            get {
                return ResourceManager.GetString("STARTING_IN_RECOVERY_MODE", resourceCulture);
            }
        }
        
        internal static string STARTING_IN_RECOVERY_MODE_TITLE {
            get {
                return ResourceManager.GetString("STARTING_IN_RECOVERY_MODE_TITLE", resourceCulture);
            }
        }
        
        internal static string STARTING_SHUTDOWN_VMS {
            get {
                return ResourceManager.GetString("STARTING_SHUTDOWN_VMS", resourceCulture);
            }
        }
        
        internal static string STARTS_WITH {
            get {
                return ResourceManager.GetString("STARTS_WITH", resourceCulture);
            }
        }
        
        internal static string STATUS {
            get {
                return ResourceManager.GetString("STATUS", resourceCulture);
            }
        }
        
        internal static string STATUS_REPORT_ZIP_FAILED {
            get {
                return ResourceManager.GetString("STATUS_REPORT_ZIP_FAILED", resourceCulture);
            }
        }
        
        internal static string STORAGE_BEST {
            get {
                return ResourceManager.GetString("STORAGE_BEST", resourceCulture);
            }
        }
        
        internal static string STORAGE_DEVICE_POSITION {
            get {
                return ResourceManager.GetString("STORAGE_DEVICE_POSITION", resourceCulture);
            }
        }
        
        internal static string STORAGE_DISK {
            get {
                return ResourceManager.GetString("STORAGE_DISK", resourceCulture);
            }
        }
        
        internal static string STORAGE_FREE {
            get {
                return ResourceManager.GetString("STORAGE_FREE", resourceCulture);
            }
        }
        
        internal static string STORAGE_IN_USE {
            get {
                return ResourceManager.GetString("STORAGE_IN_USE", resourceCulture);
            }
        }
        
        internal static string STORAGE_NOT_ATTACHED {
            get {
                return ResourceManager.GetString("STORAGE_NOT_ATTACHED", resourceCulture);
            }
        }
        
        internal static string STORAGE_PANEL_DEVICE_PATH {
            get {
                return ResourceManager.GetString("STORAGE_PANEL_DEVICE_PATH", resourceCulture);
            }
        }
        
        internal static string STORAGE_PANEL_UNKNOWN {
            get {
                return ResourceManager.GetString("STORAGE_PANEL_UNKNOWN", resourceCulture);
            }
        }
        
        internal static string STORAGE_POOL {
            get {
                return ResourceManager.GetString("STORAGE_POOL", resourceCulture);
            }
        }
        
        internal static string STORAGE_PRIORITY {
            get {
                return ResourceManager.GetString("STORAGE_PRIORITY", resourceCulture);
            }
        }
        
        internal static string STORAGE_READ_ONLY {
            get {
                return ResourceManager.GetString("STORAGE_READ_ONLY", resourceCulture);
            }
        }
        
        internal static string STORAGE_REPOSITORY_X {
            get {
                return ResourceManager.GetString("STORAGE_REPOSITORY_X", resourceCulture);
            }
        }
        
        internal static string STORAGE_SHARED {
            get {
                return ResourceManager.GetString("STORAGE_SHARED", resourceCulture);
            }
        }
        
        internal static string STORAGE_SR {
            get {
                return ResourceManager.GetString("STORAGE_SR", resourceCulture);
            }
        }
        
        internal static string STORAGE_TYPE {
            get {
                return ResourceManager.GetString("STORAGE_TYPE", resourceCulture);
            }
        }
        
        internal static string STORAGE_WORST {
            get {
                return ResourceManager.GetString("STORAGE_WORST", resourceCulture);
            }
        }
        
        internal static string SUSE_10 {
            get {
                return ResourceManager.GetString("SUSE_10", resourceCulture);
            }
        }
        
        internal static string SUSPEND_SPECIFIED_VMS {
            get {
                return ResourceManager.GetString("SUSPEND_SPECIFIED_VMS", resourceCulture);
            }
        }
        
        internal static string SUSPENDED_SPECIFIED_VMS {
            get {
                return ResourceManager.GetString("SUSPENDED_SPECIFIED_VMS", resourceCulture);
            }
        }
        
        internal static string SUSPENDING_SPECIFIED_VMS {
            get {
                return ResourceManager.GetString("SUSPENDING_SPECIFIED_VMS", resourceCulture);
            }
        }
        
        internal static string SYNCING_DATABASE {
            get {
                return ResourceManager.GetString("SYNCING_DATABASE", resourceCulture);
            }
        }
        
        internal static string SYSTEM_ALERTS_EMPTY {
            get {
                return ResourceManager.GetString("SYSTEM_ALERTS_EMPTY", resourceCulture);
            }
        }
        
        internal static string SYSTEM_ALERTS_TOTAL {
            get {
                return ResourceManager.GetString("SYSTEM_ALERTS_TOTAL", resourceCulture);
            }
        }
        
        internal static string TAG_EXISTS {
            get {
                return ResourceManager.GetString("TAG_EXISTS", resourceCulture);
            }
        }
        
        internal static string TAGGING {
            get {
                return ResourceManager.GetString("TAGGING", resourceCulture);
            }
        }
        
        internal static string TAGS {
            get {
                return ResourceManager.GetString("TAGS", resourceCulture);
            }
        }
        
        internal static string TAKE_SNAPSHOT {
            get {
                return ResourceManager.GetString("TAKE_SNAPSHOT", resourceCulture);
            }
        }
        
        internal static string TARGET {
            get {
                return ResourceManager.GetString("TARGET", resourceCulture);
            }
        }
        
        internal static string TASKS_RUNNING_ON_EXIT {
            get {
                return ResourceManager.GetString("TASKS_RUNNING_ON_EXIT", resourceCulture);
            }
        }
        
        internal static string TASKS_RUNNING_ON_EXIT_TITLE {
            get {
                return ResourceManager.GetString("TASKS_RUNNING_ON_EXIT_TITLE", resourceCulture);
            }
        }
        
        internal static string TEMPLATE {
            get {
                return ResourceManager.GetString("TEMPLATE", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_FROM_SNAPSHOT_DEFAULT_NAME {
            get {
                return ResourceManager.GetString("TEMPLATE_FROM_SNAPSHOT_DEFAULT_NAME", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_GENERAL_TAB_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_GENERAL_TAB_TITLE", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_DESCRIPTION {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_DISK {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_DISK", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_MEMORY {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_MEMORY", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_OS {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_OS", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_TOOLSNOTPRESENT {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_TOOLSNOTPRESENT", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_TOOLSOLD {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_TOOLSOLD", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_TOOLSUPTODATE {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_TOOLSUPTODATE", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_INFO_VCPUS {
            get {
                return ResourceManager.GetString("TEMPLATE_INFO_VCPUS", resourceCulture);
            }
        }
        
        internal static string TEMPLATE_LINUX_PACK_NEEDED {
            get {
                return ResourceManager.GetString("TEMPLATE_LINUX_PACK_NEEDED", resourceCulture);
            }
        }
        
        internal static string TERMINATING_SESSIONS {
            get {
                return ResourceManager.GetString("TERMINATING_SESSIONS", resourceCulture);
            }
        }
        
        internal static string TERMPLATE_INFO_VIF {
            get {
                return ResourceManager.GetString("TERMPLATE_INFO_VIF", resourceCulture);
            }
        }
        
        internal static string TEXT {
            get {
                return ResourceManager.GetString("TEXT", resourceCulture);
            }
        }
        
        internal static string THIS_WEEK {
            get {
                return ResourceManager.GetString("THIS_WEEK", resourceCulture);
            }
        }
        
        internal static string TIME_DAY {
            get {
                return ResourceManager.GetString("TIME_DAY", resourceCulture);
            }
        }
        
        internal static string TIME_DAYS {
            get {
                return ResourceManager.GetString("TIME_DAYS", resourceCulture);
            }
        }
        
        internal static string TIME_HOUR {
            get {
                return ResourceManager.GetString("TIME_HOUR", resourceCulture);
            }
        }
        
        internal static string TIME_HOURS {
            get {
                return ResourceManager.GetString("TIME_HOURS", resourceCulture);
            }
        }
        
        internal static string TIME_LEFT {
            get {
                return ResourceManager.GetString("TIME_LEFT", resourceCulture);
            }
        }
        
        internal static string TIME_MINUTE {
            get {
                return ResourceManager.GetString("TIME_MINUTE", resourceCulture);
            }
        }
        
        internal static string TIME_MINUTES {
            get {
                return ResourceManager.GetString("TIME_MINUTES", resourceCulture);
            }
        }
        
        internal static string TIME_MONTHS {
            get {
                return ResourceManager.GetString("TIME_MONTHS", resourceCulture);
            }
        }
        
        internal static string TIME_NEGLIGIBLE {
            get {
                return ResourceManager.GetString("TIME_NEGLIGIBLE", resourceCulture);
            }
        }
        
        internal static string TIME_RANGE_MINUTES {
            get {
                return ResourceManager.GetString("TIME_RANGE_MINUTES", resourceCulture);
            }
        }
        
        internal static string TIME_RANGE_SECONDS {
            get {
                return ResourceManager.GetString("TIME_RANGE_SECONDS", resourceCulture);
            }
        }
        
        internal static string TIME_SECONDS {
            get {
                return ResourceManager.GetString("TIME_SECONDS", resourceCulture);
            }
        }
        
        internal static string TIME_YEARS {
            get {
                return ResourceManager.GetString("TIME_YEARS", resourceCulture);
            }
        }
        
        internal static string TODAY {
            get {
                return ResourceManager.GetString("TODAY", resourceCulture);
            }
        }
        
        internal static string TOOLS_STATUS {
            get {
                return ResourceManager.GetString("TOOLS_STATUS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DEACTIVATE_SUSPENDED {
            get {
                return ResourceManager.GetString("TOOLTIP_DEACTIVATE_SUSPENDED", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DEACTIVATE_SYSVDI {
            get {
                return ResourceManager.GetString("TOOLTIP_DEACTIVATE_SYSVDI", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DEACTIVATE_VDI_NEED_TOOLS {
            get {
                return ResourceManager.GetString("TOOLTIP_DEACTIVATE_VDI_NEED_TOOLS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DELETE_SUSPENDED {
            get {
                return ResourceManager.GetString("TOOLTIP_DELETE_SUSPENDED", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DELETE_SYSVDI {
            get {
                return ResourceManager.GetString("TOOLTIP_DELETE_SYSVDI", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DELETE_VDI_MUST_DEACTIVATE {
            get {
                return ResourceManager.GetString("TOOLTIP_DELETE_VDI_MUST_DEACTIVATE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DELETE_VDI_NEED_TOOLS {
            get {
                return ResourceManager.GetString("TOOLTIP_DELETE_VDI_NEED_TOOLS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_SR {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_SR", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_SR_HAS_RUNNING_VMS {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_SR_HAS_RUNNING_VMS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_SR_LOCAL {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_SR_LOCAL", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_SUSPENDED {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_SUSPENDED", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_SYSVDI {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_SYSVDI", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_VDI_MUST_DEACTIVATE {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_VDI_MUST_DEACTIVATE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DETACH_VDI_NEED_TOOLS {
            get {
                return ResourceManager.GetString("TOOLTIP_DETACH_VDI_NEED_TOOLS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_EDIT_NETWORK_TOOLS {
            get {
                return ResourceManager.GetString("TOOLTIP_EDIT_NETWORK_TOOLS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_NICS_PER_BOND_LIMIT {
            get {
                return ResourceManager.GetString("TOOLTIP_NICS_PER_BOND_LIMIT", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_REMOVE_NETWORK_SUSPENDED {
            get {
                return ResourceManager.GetString("TOOLTIP_REMOVE_NETWORK_SUSPENDED", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_REMOVE_NETWORK_TOOLS {
            get {
                return ResourceManager.GetString("TOOLTIP_REMOVE_NETWORK_TOOLS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_REMOVE_PIF {
            get {
                return ResourceManager.GetString("TOOLTIP_REMOVE_PIF", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_UNABLE_TO_DELETE_DISK {
            get {
                return ResourceManager.GetString("TOOLTIP_UNABLE_TO_DELETE_DISK", resourceCulture);
            }
        }
        
        internal static string TREESEARCHBOX_DROPDOWN_TOOLTIP {
            get {
                return ResourceManager.GetString("TREESEARCHBOX_DROPDOWN_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string TRIAL_DIALOGS_BUY {
            get {
                return ResourceManager.GetString("TRIAL_DIALOGS_BUY", resourceCulture);
            }
        }
        
        internal static string TRIAL_DIALOGS_DAYS_LEFT {
            get {
                return ResourceManager.GetString("TRIAL_DIALOGS_DAYS_LEFT", resourceCulture);
            }
        }
        
        internal static string TRIAL_DIALOGS_ONE_DAY_LEFT {
            get {
                return ResourceManager.GetString("TRIAL_DIALOGS_ONE_DAY_LEFT", resourceCulture);
            }
        }
        
        internal static string TRIAL_DIALOGS_TRY {
            get {
                return ResourceManager.GetString("TRIAL_DIALOGS_TRY", resourceCulture);
            }
        }
        
        internal static string TRUE {
            get {
                return ResourceManager.GetString("TRUE", resourceCulture);
            }
        }
        
        internal static string TRY_XENSERVER {
            get {
                return ResourceManager.GetString("TRY_XENSERVER", resourceCulture);
            }
        }
        
        internal static string TYPE {
            get {
                return ResourceManager.GetString("TYPE", resourceCulture);
            }
        }
        
        internal static string TYPES {
            get {
                return ResourceManager.GetString("TYPES", resourceCulture);
            }
        }
        
        internal static string UNABLE_TO_IMPORT_SEARCH {
            get {
                return ResourceManager.GetString("UNABLE_TO_IMPORT_SEARCH", resourceCulture);
            }
        }
        
        internal static string UNINSTALL {
            get {
                return ResourceManager.GetString("UNINSTALL", resourceCulture);
            }
        }
        
        internal static string UNKNOWN {
            get {
                return ResourceManager.GetString("UNKNOWN", resourceCulture);
            }
        }
        
        internal static string UNKNOWN_AD_USER {
            get {
                return ResourceManager.GetString("UNKNOWN_AD_USER", resourceCulture);
            }
        }
        
        internal static string UNKNOWN_OBJECT {
            get {
                return ResourceManager.GetString("UNKNOWN_OBJECT", resourceCulture);
            }
        }
        
        internal static string UNLIMITED {
            get {
                return ResourceManager.GetString("UNLIMITED", resourceCulture);
            }
        }
        
        internal static string UNTAG {
            get {
                return ResourceManager.GetString("UNTAG", resourceCulture);
            }
        }
        
        internal static string UNTIL_RESTART_X_AFTER_RESTART_Y {
            get {
                return ResourceManager.GetString("UNTIL_RESTART_X_AFTER_RESTART_Y", resourceCulture);
            }
        }
        
        internal static string UPDATE_MANAGER {
            get {
                return ResourceManager.GetString("UPDATE_MANAGER", resourceCulture);
            }
        }
        
        internal static string UPDATE_MANAGER_CANNOT_REMOVE_APPLIED_PATCH {
            get {
                return ResourceManager.GetString("UPDATE_MANAGER_CANNOT_REMOVE_APPLIED_PATCH", resourceCulture);
            }
        }
        
        internal static string UPDATE_PERFMON {
            get {
                return ResourceManager.GetString("UPDATE_PERFMON", resourceCulture);
            }
        }
        
        internal static string UPDATED_PERFMON {
            get {
                return ResourceManager.GetString("UPDATED_PERFMON", resourceCulture);
            }
        }
        
        internal static string UPDATES {
            get {
                return ResourceManager.GetString("UPDATES", resourceCulture);
            }
        }
        
        internal static string UPDATES_DESC {
            get {
                return ResourceManager.GetString("UPDATES_DESC", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_ACTION_REQUIRED {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_ACTION_REQUIRED", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_APPLIED {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_APPLIED", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_FULLY_APPLIED_PROMPT {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_FULLY_APPLIED_PROMPT", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_NOT_APPLIED {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_NOT_APPLIED", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_NOT_APPLIED_PROMPT {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_NOT_APPLIED_PROMPT", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_PARTIALLY_APPLIED_PROMPT {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_PARTIALLY_APPLIED_PROMPT", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_PENDING_UPDATES_PROMPT {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_PENDING_UPDATES_PROMPT", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_ALL_HOSTS {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_ALL_HOSTS", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_ALL_HVM_VMS {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_ALL_HVM_VMS", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_ALL_PV_VMS {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_ALL_PV_VMS", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_ALL_VMS {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_ALL_VMS", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_HOST {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_HOST", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_HVM_VMS_ON_HOST {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_HVM_VMS_ON_HOST", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_PV_VMS_ON_HOST {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_PV_VMS_ON_HOST", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_RESTART_VMS_ON_HOST {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_RESTART_VMS_ON_HOST", resourceCulture);
            }
        }
        
        internal static string UPDATES_DIALOG_YOU_MAY_LOSE_CONNECTION {
            get {
                return ResourceManager.GetString("UPDATES_DIALOG_YOU_MAY_LOSE_CONNECTION", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_ACTIONS_FOR_HOST {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_ACTIONS_FOR_HOST", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_APPLIED_UPDATE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_APPLIED_UPDATE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_APPLY_FAILED {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_APPLY_FAILED", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_APPLY_UPDATE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_APPLY_UPDATE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_APPLYING_UPDATE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_APPLYING_UPDATE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_BROKEN_STORAGE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_BROKEN_STORAGE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_BROWSE_EMBEDDED {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_BROWSE_EMBEDDED", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_BROWSE_RETAIL {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_BROWSE_RETAIL", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CANNOT_MIGRATE_VM {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CANNOT_MIGRATE_VM", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CANNOT_MIGRATE_VM_UNKNOWN_REASON {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CANNOT_MIGRATE_VM_UNKNOWN_REASON", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CANNOT_SEE_NETWORK {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CANNOT_SEE_NETWORK", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CANNOT_SUSPEND_VM {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CANNOT_SUSPEND_VM", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CANNOT_SUSPEND_VM_TITLE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CANNOT_SUSPEND_VM_TITLE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CANNOT_UPGRADE_WITH_VM {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CANNOT_UPGRADE_WITH_VM", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_CONNECTION_LOST {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_CONNECTION_LOST", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_EJECT_CD {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_EJECT_CD", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_ENTER_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_ENTER_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_ENTERED_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_ENTERED_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_ENTERING_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_ENTERING_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_EXIT_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_EXIT_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_EXITED_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_EXITED_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_EXITING_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_EXITING_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HA_ON_DESCRIPTION {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HA_ON_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HA_ON_TITLE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HA_ON_TITLE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HOST_EXIT_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HOST_EXIT_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HOST_MAINTENANCE_MODE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HOST_MAINTENANCE_MODE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HOST_MAINTENANCE_MODE_TITLE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HOST_MAINTENANCE_MODE_TITLE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HOST_NOT_LIVE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HOST_NOT_LIVE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_HOST_NOT_LIVE_TITLE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_HOST_NOT_LIVE_TITLE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_INSTALL_TOOLS {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_INSTALL_TOOLS", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_LOCAL_CD {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_LOCAL_CD", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_LOCAL_STORAGE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_LOCAL_STORAGE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_NO_ACTION {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_NO_ACTION", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_NO_DEFAULT_SR {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_NO_DEFAULT_SR", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_NO_DEFAULT_SR_TITLE {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_NO_DEFAULT_SR_TITLE", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_NO_HOSTS {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_NO_HOSTS", resourceCulture);
            }
        }
        
        internal static string UPDATES_WIZARD_NO_MEMORY {
            get {
                return ResourceManager.GetString("UPDATES_WIZARD_NO_MEMORY", resourceCulture);
            }
        }
    }
}
