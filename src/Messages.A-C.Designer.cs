namespace XenAdmin {
    internal partial class Messages {
        
        internal static string ACTION_WLB_REPORT_DOWNLOADING {
            get {
                return ResourceManager.GetString("ACTION_WLB_REPORT_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string ACTION_WLB_REPORT_FAILED {
            get {
                return ResourceManager.GetString("ACTION_WLB_REPORT_FAILED", resourceCulture);
            }
        }
        
        internal static string ACTION_WLB_REPORT_SUCCESSFUL {
            get {
                return ResourceManager.GetString("ACTION_WLB_REPORT_SUCCESSFUL", resourceCulture);
            }
        }
        
        internal static string ACTION_WLB_REPORT_TASK_DESCRIPTION {
            get {
                return ResourceManager.GetString("ACTION_WLB_REPORT_TASK_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ACTION_WLB_REPORT_TASK_NAME {
            get {
                return ResourceManager.GetString("ACTION_WLB_REPORT_TASK_NAME", resourceCulture);
            }
        }
        
        internal static string ACTIVATE {
            get {
                return ResourceManager.GetString("ACTIVATE", resourceCulture);
            }
        }
        
        internal static string ACTIVATION_FAILED_MESSAGE {
            get {
                return ResourceManager.GetString("ACTIVATION_FAILED_MESSAGE", resourceCulture);
            }
        }
        
        internal static string ACTIVATION_REQUEST_SAVED {
            get {
                return ResourceManager.GetString("ACTIVATION_REQUEST_SAVED", resourceCulture);
            }
        }
        
        internal static string ACTIVATION_REQUEST_TITLE {
            get {
                return ResourceManager.GetString("ACTIVATION_REQUEST_TITLE", resourceCulture);
            }
        }
        
        internal static string ACTIVATION_SAVE {
            get {
                return ResourceManager.GetString("ACTIVATION_SAVE", resourceCulture);
            }
        }
        
        internal static string ACTIVE_DIRECTORY {
            get {
                return ResourceManager.GetString("ACTIVE_DIRECTORY", resourceCulture);
            }
        }
        
        internal static string AD_ADDING_REMOVING {
            get {
                return ResourceManager.GetString("AD_ADDING_REMOVING", resourceCulture);
            }
        }
        
        internal static string AD_ADDING_REMOVING_ON {
            get {
                return ResourceManager.GetString("AD_ADDING_REMOVING_ON", resourceCulture);
            }
        }
        
        internal static string AD_ALWAYS_GRANTED_ACCESS {
            get {
                return ResourceManager.GetString("AD_ALWAYS_GRANTED_ACCESS", resourceCulture);
            }
        }
        
        internal static string AD_CANNOT_CHANGE_PASSWORD {
            get {
                return ResourceManager.GetString("AD_CANNOT_CHANGE_PASSWORD", resourceCulture);
            }
        }
        
        internal static string AD_CHANGE_DOMAIN_BLURB {
            get {
                return ResourceManager.GetString("AD_CHANGE_DOMAIN_BLURB", resourceCulture);
            }
        }
        
        internal static string AD_CONFIGURED_BLURB {
            get {
                return ResourceManager.GetString("AD_CONFIGURED_BLURB", resourceCulture);
            }
        }
        
        internal static string AD_CONFIGURED_BLURB_HOST {
            get {
                return ResourceManager.GetString("AD_CONFIGURED_BLURB_HOST", resourceCulture);
            }
        }
        
        internal static string AD_CONFIRM_SAVE_CHANGES {
            get {
                return ResourceManager.GetString("AD_CONFIRM_SAVE_CHANGES", resourceCulture);
            }
        }
        
        internal static string AD_CONFIRM_SELF_TERMINATE {
            get {
                return ResourceManager.GetString("AD_CONFIRM_SELF_TERMINATE", resourceCulture);
            }
        }
        
        internal static string AD_CONFIRM_SELF_TERMINATE_OK {
            get {
                return ResourceManager.GetString("AD_CONFIRM_SELF_TERMINATE_OK", resourceCulture);
            }
        }
        
        internal static string AD_CONFIRM_SUICIDE {
            get {
                return ResourceManager.GetString("AD_CONFIRM_SUICIDE", resourceCulture);
            }
        }
        
        internal static string AD_CONFIRM_SUICIDE_GROUP {
            get {
                return ResourceManager.GetString("AD_CONFIRM_SUICIDE_GROUP", resourceCulture);
            }
        }
        
        internal static string AD_COULD_NOT_DETERMINE_DOMAIN {
            get {
                return ResourceManager.GetString("AD_COULD_NOT_DETERMINE_DOMAIN", resourceCulture);
            }
        }
        
        internal static string AD_COULD_NOT_RESOLVE_SUFFIX {
            get {
                return ResourceManager.GetString("AD_COULD_NOT_RESOLVE_SUFFIX", resourceCulture);
            }
        }
        
        internal static string AD_FEATURE_NAME {
            get {
                return ResourceManager.GetString("AD_FEATURE_NAME", resourceCulture);
            }
        }
        
        internal static string AD_JOIN_DOMAIN {
            get {
                return ResourceManager.GetString("AD_JOIN_DOMAIN", resourceCulture);
            }
        }
        
        internal static string AD_JOIN_DOMAIN_BLURB {
            get {
                return ResourceManager.GetString("AD_JOIN_DOMAIN_BLURB", resourceCulture);
            }
        }
        
        internal static string AD_JOIN_DOMAIN_BLURB_SHORT {
            get {
                return ResourceManager.GetString("AD_JOIN_DOMAIN_BLURB_SHORT", resourceCulture);
            }
        }
        
        internal static string AD_JOIN_DOMAIN_BLURB_SHORT_HOST {
            get {
                return ResourceManager.GetString("AD_JOIN_DOMAIN_BLURB_SHORT_HOST", resourceCulture);
            }
        }
        
        internal static string AD_LEAVE_CONFIRM {
            get {
                return ResourceManager.GetString("AD_LEAVE_CONFIRM", resourceCulture);
            }
        }
        
        internal static string AD_LEAVE_DOMAIN {
            get {
                return ResourceManager.GetString("AD_LEAVE_DOMAIN", resourceCulture);
            }
        }
        
        internal static string AD_LEAVE_WARNING {
            get {
                return ResourceManager.GetString("AD_LEAVE_WARNING", resourceCulture);
            }
        }
        
        internal static string AD_LEAVE_WARNING_HOST {
            get {
                return ResourceManager.GetString("AD_LEAVE_WARNING_HOST", resourceCulture);
            }
        }
        
        internal static string AD_LOCAL_ROOT_ACCOUNT {
            get {
                return ResourceManager.GetString("AD_LOCAL_ROOT_ACCOUNT", resourceCulture);
            }
        }
        
        internal static string AD_NO_INFO {
            get {
                return ResourceManager.GetString("AD_NO_INFO", resourceCulture);
            }
        }
        
        internal static string AD_NOT_CONFIGURED_BLURB {
            get {
                return ResourceManager.GetString("AD_NOT_CONFIGURED_BLURB", resourceCulture);
            }
        }
        
        internal static string AD_NOT_CONFIGURED_BLURB_HOST {
            get {
                return ResourceManager.GetString("AD_NOT_CONFIGURED_BLURB_HOST", resourceCulture);
            }
        }
        
        internal static string AD_RESOLVING_NAMES {
            get {
                return ResourceManager.GetString("AD_RESOLVING_NAMES", resourceCulture);
            }
        }
        
        internal static string AD_RESOLVING_NAMES_ON {
            get {
                return ResourceManager.GetString("AD_RESOLVING_NAMES_ON", resourceCulture);
            }
        }
        
        internal static string AD_RESOLVING_SUFFIX {
            get {
                return ResourceManager.GetString("AD_RESOLVING_SUFFIX", resourceCulture);
            }
        }
        
        internal static string AD_USERS {
            get {
                return ResourceManager.GetString("AD_USERS", resourceCulture);
            }
        }
        
        internal static string ADD_CUSTOM_FIELD {
            get {
                return ResourceManager.GetString("ADD_CUSTOM_FIELD", resourceCulture);
            }
        }
        
        internal static string ADD_HOST {
            get {
                return ResourceManager.GetString("ADD_HOST", resourceCulture);
            }
        }
        
        internal static string ADD_NEW_CONNECT_TO {
            get {
                return ResourceManager.GetString("ADD_NEW_CONNECT_TO", resourceCulture);
            }
        }
        
        internal static string ADD_NEW_ENTER_CREDENTIALS {
            get {
                return ResourceManager.GetString("ADD_NEW_ENTER_CREDENTIALS", resourceCulture);
            }
        }
        
        internal static string ADD_NEW_INCORRECT {
            get {
                return ResourceManager.GetString("ADD_NEW_INCORRECT", resourceCulture);
            }
        }
        
        internal static string ADD_NEW_SERVER_MENU_ITEM {
            get {
                return ResourceManager.GetString("ADD_NEW_SERVER_MENU_ITEM", resourceCulture);
            }
        }
        
        internal static string ADD_TAGS {
            get {
                return ResourceManager.GetString("ADD_TAGS", resourceCulture);
            }
        }
        
        internal static string ADDED_CUSTOM_FIELD {
            get {
                return ResourceManager.GetString("ADDED_CUSTOM_FIELD", resourceCulture);
            }
        }
        
        internal static string ADDED_TAGS {
            get {
                return ResourceManager.GetString("ADDED_TAGS", resourceCulture);
            }
        }
        
        internal static string ADDING_CUSTOM_FIELD {
            get {
                return ResourceManager.GetString("ADDING_CUSTOM_FIELD", resourceCulture);
            }
        }
        
        internal static string ADDING_SERVER_TO_POOL {
            get {
                return ResourceManager.GetString("ADDING_SERVER_TO_POOL", resourceCulture);
            }
        }
        
        internal static string ADDING_TAGS {
            get {
                return ResourceManager.GetString("ADDING_TAGS", resourceCulture);
            }
        }
        
        internal static string ADDRESS {
            get {
                return ResourceManager.GetString("ADDRESS", resourceCulture);
            }
        }
        
        internal static string ADDSERVER_PASS_NEW {
            get {
                return ResourceManager.GetString("ADDSERVER_PASS_NEW", resourceCulture);
            }
        }
        
        internal static string ADDSERVER_RECONNECT {
            get {
                return ResourceManager.GetString("ADDSERVER_RECONNECT", resourceCulture);
            }
        }
        
        internal static string ADVANCED_OPTIONS {
            get {
                return ResourceManager.GetString("ADVANCED_OPTIONS", resourceCulture);
            }
        }
        
        internal static string AFTER {
            get {
                return ResourceManager.GetString("AFTER", resourceCulture);
            }
        }
        
        internal static string AGGREGATE {
            get {
                return ResourceManager.GetString("AGGREGATE", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_ACTION {
            get {
                return ResourceManager.GetString("ALERT_ALARM_ACTION", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_CPU {
            get {
                return ResourceManager.GetString("ALERT_ALARM_CPU", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_CPU_DESCRIPTION {
            get {
                return ResourceManager.GetString("ALERT_ALARM_CPU_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_DISK {
            get {
                return ResourceManager.GetString("ALERT_ALARM_DISK", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_DISK_DESCRIPTION {
            get {
                return ResourceManager.GetString("ALERT_ALARM_DISK_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_FILESYSTEM {
            get {
                return ResourceManager.GetString("ALERT_ALARM_FILESYSTEM", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_FILESYSTEM_DESCRIPTION {
            get {
                return ResourceManager.GetString("ALERT_ALARM_FILESYSTEM_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_NETWORK {
            get {
                return ResourceManager.GetString("ALERT_ALARM_NETWORK", resourceCulture);
            }
        }
        
        internal static string ALERT_ALARM_NETWORK_DESCRIPTION {
            get {
                return ResourceManager.GetString("ALERT_ALARM_NETWORK_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ALERT_CPUS_SUB_TEXT {
            get {
                return ResourceManager.GetString("ALERT_CPUS_SUB_TEXT", resourceCulture);
            }
        }
        
        internal static string ALERT_DISK_SUB_TEXT {
            get {
                return ResourceManager.GetString("ALERT_DISK_SUB_TEXT", resourceCulture);
            }
        }
        
        internal static string ALERT_DISMISS_ALL_CONTINUE {
            get {
                return ResourceManager.GetString("ALERT_DISMISS_ALL_CONTINUE", resourceCulture);
            }
        }
        
        internal static string ALERT_DISMISS_INVALID_USERNAME {
            get {
                return ResourceManager.GetString("ALERT_DISMISS_INVALID_USERNAME", resourceCulture);
            }
        }
        
        internal static string ALERT_DISMISS_LINK_TEXT {
            get {
                return ResourceManager.GetString("ALERT_DISMISS_LINK_TEXT", resourceCulture);
            }
        }
        
        internal static string ALERT_GENERIC_HELP {
            get {
                return ResourceManager.GetString("ALERT_GENERIC_HELP", resourceCulture);
            }
        }
        
        internal static string ALERT_NET_SUB_TEXT {
            get {
                return ResourceManager.GetString("ALERT_NET_SUB_TEXT", resourceCulture);
            }
        }
        
        internal static string ALERT_NEW_VERSION {
            get {
                return ResourceManager.GetString("ALERT_NEW_VERSION", resourceCulture);
            }
        }
        
        internal static string ALERT_NEW_VERSION_DETAILS {
            get {
                return ResourceManager.GetString("ALERT_NEW_VERSION_DETAILS", resourceCulture);
            }
        }
        
        internal static string ALERT_NEW_VERSION_DOWNLOAD {
            get {
                return ResourceManager.GetString("ALERT_NEW_VERSION_DOWNLOAD", resourceCulture);
            }
        }
        
        internal static string ALERTS {
            get {
                return ResourceManager.GetString("ALERTS", resourceCulture);
            }
        }
        
        internal static string ALL_FILES {
            get {
                return ResourceManager.GetString("ALL_FILES", resourceCulture);
            }
        }
        
        internal static string ALL_OF {
            get {
                return ResourceManager.GetString("ALL_OF", resourceCulture);
            }
        }
        
        internal static string ALL_SERVERS_LICENSED {
            get {
                return ResourceManager.GetString("ALL_SERVERS_LICENSED", resourceCulture);
            }
        }
        
        internal static string ALL_SRS {
            get {
                return ResourceManager.GetString("ALL_SRS", resourceCulture);
            }
        }
        
        internal static string ALL_TYPES {
            get {
                return ResourceManager.GetString("ALL_TYPES", resourceCulture);
            }
        }
        
        internal static string ALL_TYPES_AND_FOLDERS {
            get {
                return ResourceManager.GetString("ALL_TYPES_AND_FOLDERS", resourceCulture);
            }
        }
        
        internal static string ALL_UPDATES_APPLIED {
            get {
                return ResourceManager.GetString("ALL_UPDATES_APPLIED", resourceCulture);
            }
        }
        
        internal static string ALL_UPDATES_UPLOADED {
            get {
                return ResourceManager.GetString("ALL_UPDATES_UPLOADED", resourceCulture);
            }
        }
        
        internal static string ALREADY_ATTACHED_ELSEWHERE {
            get {
                return ResourceManager.GetString("ALREADY_ATTACHED_ELSEWHERE", resourceCulture);
            }
        }
        
        internal static string ALREADY_CONNECTED {
            get {
                return ResourceManager.GetString("ALREADY_CONNECTED", resourceCulture);
            }
        }
        
        internal static string ALREADY_IN_BOND {
            get {
                return ResourceManager.GetString("ALREADY_IN_BOND", resourceCulture);
            }
        }
        
        internal static string ANCESTOR_FOLDERS {
            get {
                return ResourceManager.GetString("ANCESTOR_FOLDERS", resourceCulture);
            }
        }
        
        internal static string ANY_OF {
            get {
                return ResourceManager.GetString("ANY_OF", resourceCulture);
            }
        }
        
        internal static string APPLIES_TO {
            get {
                return ResourceManager.GetString("APPLIES_TO", resourceCulture);
            }
        }
        
        internal static string APPLY_PATCH_FAILED_LOG_MESSAGE {
            get {
                return ResourceManager.GetString("APPLY_PATCH_FAILED_LOG_MESSAGE", resourceCulture);
            }
        }
        
        internal static string APPLY_PATCH_LOG_MESSAGE {
            get {
                return ResourceManager.GetString("APPLY_PATCH_LOG_MESSAGE", resourceCulture);
            }
        }
        
        internal static string APPLYING_PATCH {
            get {
                return ResourceManager.GetString("APPLYING_PATCH", resourceCulture);
            }
        }
        
        internal static string APPLYING_UPDATES {
            get {
                return ResourceManager.GetString("APPLYING_UPDATES", resourceCulture);
            }
        }
        
        internal static string APPLYLICENSE_APPLIED {
            get {
                return ResourceManager.GetString("APPLYLICENSE_APPLIED", resourceCulture);
            }
        }
        
        internal static string APPLYLICENSE_APPLYING {
            get {
                return ResourceManager.GetString("APPLYLICENSE_APPLYING", resourceCulture);
            }
        }
        
        internal static string APPLYLICENSE_PREP {
            get {
                return ResourceManager.GetString("APPLYLICENSE_PREP", resourceCulture);
            }
        }
        
        internal static string APPLYLICENSE_TITLE {
            get {
                return ResourceManager.GetString("APPLYLICENSE_TITLE", resourceCulture);
            }
        }
        
        internal static string ARE_EMPTY {
            get {
                return ResourceManager.GetString("ARE_EMPTY", resourceCulture);
            }
        }
        
        internal static string ARE_NOT_EMPTY {
            get {
                return ResourceManager.GetString("ARE_NOT_EMPTY", resourceCulture);
            }
        }
        
        internal static string ASIS_CAPABLE {
            get {
                return ResourceManager.GetString("ASIS_CAPABLE", resourceCulture);
            }
        }
        
        internal static string ATTACHDISK_SIZE_DESCRIPTION {
            get {
                return ResourceManager.GetString("ATTACHDISK_SIZE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ATTACHDISK_SIZE_NO_DESCRIPTION {
            get {
                return ResourceManager.GetString("ATTACHDISK_SIZE_NO_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string ATTACHDISKWIZARD_ATTACHED {
            get {
                return ResourceManager.GetString("ATTACHDISKWIZARD_ATTACHED", resourceCulture);
            }
        }
        
        internal static string ATTACHDISKWIZARD_ATTACHING {
            get {
                return ResourceManager.GetString("ATTACHDISKWIZARD_ATTACHING", resourceCulture);
            }
        }
        
        internal static string ATTACHED_TO {
            get {
                return ResourceManager.GetString("ATTACHED_TO", resourceCulture);
            }
        }
        
        internal static string ATTACHING_VIRTUAL_DISK {
            get {
                return ResourceManager.GetString("ATTACHING_VIRTUAL_DISK", resourceCulture);
            }
        }
        
        internal static string AUTODISCOVERED {
            get {
                return ResourceManager.GetString("AUTODISCOVERED", resourceCulture);
            }
        }
        
        internal static string AUTOSTART {
            get {
                return ResourceManager.GetString("AUTOSTART", resourceCulture);
            }
        }
        
        internal static string BACKINGUP_HOST {
            get {
                return ResourceManager.GetString("BACKINGUP_HOST", resourceCulture);
            }
        }
        
        internal static string BACKINGUP_HOST_WITH_DATA {
            get {
                return ResourceManager.GetString("BACKINGUP_HOST_WITH_DATA", resourceCulture);
            }
        }
        
        internal static string BACKUP_HOST {
            get {
                return ResourceManager.GetString("BACKUP_HOST", resourceCulture);
            }
        }
        
        internal static string BACKUP_SELECT_HOST {
            get {
                return ResourceManager.GetString("BACKUP_SELECT_HOST", resourceCulture);
            }
        }
        
        internal static string BACKUP_SELECT_HOST_BUTTON {
            get {
                return ResourceManager.GetString("BACKUP_SELECT_HOST_BUTTON", resourceCulture);
            }
        }
        
        internal static string BACKUP_SELECT_HOST_TITLE {
            get {
                return ResourceManager.GetString("BACKUP_SELECT_HOST_TITLE", resourceCulture);
            }
        }
        
        internal static string BAD_RESTORE_DETECTED {
            get {
                return ResourceManager.GetString("BAD_RESTORE_DETECTED", resourceCulture);
            }
        }
        
        internal static string BAD_SERVER_RESPONSE {
            get {
                return ResourceManager.GetString("BAD_SERVER_RESPONSE", resourceCulture);
            }
        }
        
        internal static string BEFORE {
            get {
                return ResourceManager.GetString("BEFORE", resourceCulture);
            }
        }
        
        internal static string BIGGER_THAN {
            get {
                return ResourceManager.GetString("BIGGER_THAN", resourceCulture);
            }
        }
        
        internal static string BOND_CREATE_CONTINUE {
            get {
                return ResourceManager.GetString("BOND_CREATE_CONTINUE", resourceCulture);
            }
        }
        
        internal static string BOND_CREATE_WILL_DISTURB_BOTH {
            get {
                return ResourceManager.GetString("BOND_CREATE_WILL_DISTURB_BOTH", resourceCulture);
            }
        }
        
        internal static string BOND_CREATE_WILL_DISTURB_PRIMARY {
            get {
                return ResourceManager.GetString("BOND_CREATE_WILL_DISTURB_PRIMARY", resourceCulture);
            }
        }
        
        internal static string BOND_CREATE_WILL_DISTURB_SECONDARY {
            get {
                return ResourceManager.GetString("BOND_CREATE_WILL_DISTURB_SECONDARY", resourceCulture);
            }
        }
        
        internal static string BOND_DELETE_CONTINUE {
            get {
                return ResourceManager.GetString("BOND_DELETE_CONTINUE", resourceCulture);
            }
        }
        
        internal static string BOND_DELETE_WILL_DISTURB_BOTH {
            get {
                return ResourceManager.GetString("BOND_DELETE_WILL_DISTURB_BOTH", resourceCulture);
            }
        }
        
        internal static string BOND_DELETE_WILL_DISTURB_PRIMARY {
            get {
                return ResourceManager.GetString("BOND_DELETE_WILL_DISTURB_PRIMARY", resourceCulture);
            }
        }
        
        internal static string BOND_DELETE_WILL_DISTURB_SECONDARY {
            get {
                return ResourceManager.GetString("BOND_DELETE_WILL_DISTURB_SECONDARY", resourceCulture);
            }
        }
        
        internal static string BOOT_DEVICE_DISABLED_ROW_TEXT {
            get {
                return ResourceManager.GetString("BOOT_DEVICE_DISABLED_ROW_TEXT", resourceCulture);
            }
        }
        
        internal static string BOOT_DVD_DRIVE {
            get {
                return ResourceManager.GetString("BOOT_DVD_DRIVE", resourceCulture);
            }
        }
        
        internal static string BOOT_HARD_DISK {
            get {
                return ResourceManager.GetString("BOOT_HARD_DISK", resourceCulture);
            }
        }
        
        internal static string BOOT_TIME_ERROR {
            get {
                return ResourceManager.GetString("BOOT_TIME_ERROR", resourceCulture);
            }
        }
        
        internal static string BOOTORDER {
            get {
                return ResourceManager.GetString("BOOTORDER", resourceCulture);
            }
        }
        
        internal static string BOOTORDER_AUTOSTART {
            get {
                return ResourceManager.GetString("BOOTORDER_AUTOSTART", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_FILE_PREFIX {
            get {
                return ResourceManager.GetString("BUGTOOL_FILE_PREFIX", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_HOST_STATUS_COMPILING {
            get {
                return ResourceManager.GetString("BUGTOOL_HOST_STATUS_COMPILING", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_HOST_STATUS_DOWNLOADING {
            get {
                return ResourceManager.GetString("BUGTOOL_HOST_STATUS_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_HOST_STATUS_FAILED {
            get {
                return ResourceManager.GetString("BUGTOOL_HOST_STATUS_FAILED", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_HOST_STATUS_FAILED_WITH_ERROR {
            get {
                return ResourceManager.GetString("BUGTOOL_HOST_STATUS_FAILED_WITH_ERROR", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_HOST_STATUS_PENDING {
            get {
                return ResourceManager.GetString("BUGTOOL_HOST_STATUS_PENDING", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_PAGE1_TOPTEXT {
            get {
                return ResourceManager.GetString("BUGTOOL_PAGE1_TOPTEXT", resourceCulture);
            }
        }
        
        internal static string BUGTOOL_SAVING {
            get {
                return ResourceManager.GetString("BUGTOOL_SAVING", resourceCulture);
            }
        }
        
        internal static string BUS_PATH {
            get {
                return ResourceManager.GetString("BUS_PATH", resourceCulture);
            }
        }
        
        internal static string BUY_XENSERVER {
            get {
                return ResourceManager.GetString("BUY_XENSERVER", resourceCulture);
            }
        }
        
        internal static string CACHE_NOT_YET_POPULATED {
            get {
                return ResourceManager.GetString("CACHE_NOT_YET_POPULATED", resourceCulture);
            }
        }
        
        internal static string CALCULATING {
            get {
                return ResourceManager.GetString("CALCULATING", resourceCulture);
            }
        }
        
        internal static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }
        
        internal static string CANCEL_CONNECT {
            get {
                return ResourceManager.GetString("CANCEL_CONNECT", resourceCulture);
            }
        }
        
        internal static string CANCELLED_BY_USER {
            get {
                return ResourceManager.GetString("CANCELLED_BY_USER", resourceCulture);
            }
        }
        
        internal static string CANNOT_FIND_SR_WIZARD_TYPE {
            get {
                return ResourceManager.GetString("CANNOT_FIND_SR_WIZARD_TYPE", resourceCulture);
            }
        }
        
        internal static string CANNOT_SHRINK_DISKS {
            get {
                return ResourceManager.GetString("CANNOT_SHRINK_DISKS", resourceCulture);
            }
        }
        
        internal static string CENTOS_45 {
            get {
                return ResourceManager.GetString("CENTOS_45", resourceCulture);
            }
        }
        
        internal static string CENTOS_50 {
            get {
                return ResourceManager.GetString("CENTOS_50", resourceCulture);
            }
        }
        
        internal static string CENTOS_50_X64 {
            get {
                return ResourceManager.GetString("CENTOS_50_X64", resourceCulture);
            }
        }
        
        internal static string CENTOS_51 {
            get {
                return ResourceManager.GetString("CENTOS_51", resourceCulture);
            }
        }
        
        internal static string CENTOS_51_X64 {
            get {
                return ResourceManager.GetString("CENTOS_51_X64", resourceCulture);
            }
        }
        
        internal static string CERTIFICATE_CHANGED {
            get {
                return ResourceManager.GetString("CERTIFICATE_CHANGED", resourceCulture);
            }
        }
        
        internal static string CERTIFICATE_UNKNOWN {
            get {
                return ResourceManager.GetString("CERTIFICATE_UNKNOWN", resourceCulture);
            }
        }
        
        internal static string CHANGE {
            get {
                return ResourceManager.GetString("CHANGE", resourceCulture);
            }
        }
        
        internal static string CHANGE_SERVER_PASSWORD {
            get {
                return ResourceManager.GetString("CHANGE_SERVER_PASSWORD", resourceCulture);
            }
        }
        
        internal static string CHANGE_SR_PASS_COMPLETE {
            get {
                return ResourceManager.GetString("CHANGE_SR_PASS_COMPLETE", resourceCulture);
            }
        }
        
        internal static string CHANGE_SR_PASS_FOR {
            get {
                return ResourceManager.GetString("CHANGE_SR_PASS_FOR", resourceCulture);
            }
        }
        
        internal static string CHANGE_SR_PASS_GATHER {
            get {
                return ResourceManager.GetString("CHANGE_SR_PASS_GATHER", resourceCulture);
            }
        }
        
        internal static string CHANGE_SR_PASS_NEWPASS_LABEL {
            get {
                return ResourceManager.GetString("CHANGE_SR_PASS_NEWPASS_LABEL", resourceCulture);
            }
        }
        
        internal static string CHANGE_SR_PASS_REATTACH {
            get {
                return ResourceManager.GetString("CHANGE_SR_PASS_REATTACH", resourceCulture);
            }
        }
        
        internal static string CHANGE_SR_PASS_REMOVE {
            get {
                return ResourceManager.GetString("CHANGE_SR_PASS_REMOVE", resourceCulture);
            }
        }
        
        internal static string CHANGED_MASTER_PASSWORD {
            get {
                return ResourceManager.GetString("CHANGED_MASTER_PASSWORD", resourceCulture);
            }
        }
        
        internal static string CHANGED_MASTER_PASSWORD_LONG {
            get {
                return ResourceManager.GetString("CHANGED_MASTER_PASSWORD_LONG", resourceCulture);
            }
        }
        
        internal static string CHANGEPASS_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("CHANGEPASS_DIALOG_TITLE", resourceCulture);
            }
        }
        
        internal static string CHANGEPASS_ROOT_PASS {
            get {
                return ResourceManager.GetString("CHANGEPASS_ROOT_PASS", resourceCulture);
            }
        }
        
        internal static string CHARTPANEL_ZERO {
            get {
                return ResourceManager.GetString("CHARTPANEL_ZERO", resourceCulture);
            }
        }
        
        internal static string CHECK_FOR_UPDATES_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("CHECK_FOR_UPDATES_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        internal static string CHOOSE_ANOTHER_DESTINATION {
            get {
                return ResourceManager.GetString("CHOOSE_ANOTHER_DESTINATION", resourceCulture);
            }
        }
        
        internal static string CLEAR_SEARCH {
            get {
                return ResourceManager.GetString("CLEAR_SEARCH", resourceCulture);
            }
        }
        
        internal static string CLONING_TEMPLATE {
            get {
                return ResourceManager.GetString("CLONING_TEMPLATE", resourceCulture);
            }
        }
        
        internal static string CLOSE_WITH_MNEMONIC {
            get {
                return ResourceManager.GetString("CLOSE_WITH_MNEMONIC", resourceCulture);
            }
        }
        
        internal static string CLUSTER_VIEW {
            get {
                return ResourceManager.GetString("CLUSTER_VIEW", resourceCulture);
            }
        }
        
        internal static string COLLAPSE_CHILDREN {
            get {
                return ResourceManager.GetString("COLLAPSE_CHILDREN", resourceCulture);
            }
        }
        
        internal static string COMPLETED {
            get {
                return ResourceManager.GetString("COMPLETED", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_HA_ELLIPSIS {
            get {
                return ResourceManager.GetString("CONFIGURE_HA_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_WLB_ELLIPSIS {
            get {
                return ResourceManager.GetString("CONFIGURE_WLB_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string CONFIGURING_WLB {
            get {
                return ResourceManager.GetString("CONFIGURING_WLB", resourceCulture);
            }
        }
        
        internal static string CONFIGURING_WLB_ON {
            get {
                return ResourceManager.GetString("CONFIGURING_WLB_ON", resourceCulture);
            }
        }
    }
}
