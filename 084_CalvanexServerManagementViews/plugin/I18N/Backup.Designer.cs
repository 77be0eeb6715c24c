namespace Calvanex.ServerManagement.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Backup (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Backup.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Backup {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Backup() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.ServerManagement.I18N.Backup", typeof(Backup).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        
        public static string BackupRestoreButtonLabel {
            get {
                return ResourceManager.GetString("BackupRestoreButtonLabel", resourceCulture);
            }
        }
        
        public static string BackupRestoreTip {
            get {
                return ResourceManager.GetString("BackupRestoreTip", resourceCulture);
            }
        }
        
        public static string BackupRestoreTitle {
            get {
                return ResourceManager.GetString("BackupRestoreTitle", resourceCulture);
            }
        }
        
        public static string BackupTitle {
            get {
                return ResourceManager.GetString("BackupTitle", resourceCulture);
            }
        }
        
        public static string CreateBackup {
            get {
                return ResourceManager.GetString("CreateBackup", resourceCulture);
            }
        }
        
        public static string PathBackUpFile {
            get {
                return ResourceManager.GetString("PathBackUpFile", resourceCulture);
            }
        }
    }
}
