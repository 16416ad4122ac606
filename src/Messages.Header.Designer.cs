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
        
        internal static string ACTIVATING_DISK {
            get {
                return ResourceManager.GetString("ACTIVATING_DISK", resourceCulture);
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
        
        internal static string HIGH_AVAILABILITY {
            get {
                return ResourceManager.GetString("HIGH_AVAILABILITY", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_EXIT {
            get {
                return ResourceManager.GetString("MAINWINDOW_EXIT", resourceCulture);
            }
        }
        
        internal static string MAINWINDOW_FILE {
            get {
                return ResourceManager.GetString("MAINWINDOW_FILE", resourceCulture);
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
        
        internal static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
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
