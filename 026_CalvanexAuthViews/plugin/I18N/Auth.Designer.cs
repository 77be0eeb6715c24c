namespace Calvanex.Auth.I18N {
    using System;
    
    
    /// <summary>
    ///   Strings of Auth (missing from the checkout; each key the views
    ///   read, its value the key's own name, in Auth.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Auth {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Auth() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Auth.I18N.Auth", typeof(Auth).Assembly);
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
                
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string LoginSystemTitle {
            get {
                return ResourceManager.GetString("LoginSystemTitle", resourceCulture);
            }
        }
        
        public static string NoSubdivisionFound {
            get {
                return ResourceManager.GetString("NoSubdivisionFound", resourceCulture);
            }
        }
        
        public static string NotFoundPreshiftSubdivisions {
            get {
                return ResourceManager.GetString("NotFoundPreshiftSubdivisions", resourceCulture);
            }
        }
        
        public static string NotFoundPreshiftWorkers {
            get {
                return ResourceManager.GetString("NotFoundPreshiftWorkers", resourceCulture);
            }
        }
        
        public static string SelectSubdivision {
            get {
                return ResourceManager.GetString("SelectSubdivision", resourceCulture);
            }
        }
    }
}
