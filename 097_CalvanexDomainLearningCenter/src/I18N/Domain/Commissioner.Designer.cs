namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Commissioner strings of Calvanex.I18N.Domain;
    ///   Commissioner.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Commissioner {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Commissioner() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Commissioner", typeof(Commissioner).Assembly);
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

        public static string ChairmanRole {
            get {
                return ResourceManager.GetString("ChairmanRole", resourceCulture);
            }
        }

        public static string CommissionName {
            get {
                return ResourceManager.GetString("CommissionName", resourceCulture);
            }
        }

        public static string DefaultCommissionName {
            get {
                return ResourceManager.GetString("DefaultCommissionName", resourceCulture);
            }
        }

        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }

        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }

        public static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }

        public static string ViceChairmanRole {
            get {
                return ResourceManager.GetString("ViceChairmanRole", resourceCulture);
            }
        }

        public static string MemberRole {
            get {
                return ResourceManager.GetString("MemberRole", resourceCulture);
            }
        }

        public static string SecretaryRole {
            get {
                return ResourceManager.GetString("SecretaryRole", resourceCulture);
            }
        }
    }
}
