namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the Terminal strings of Calvanex.I18N.Domain;
    ///   Terminal.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Terminal {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Terminal() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.Terminal", typeof(Terminal).Assembly);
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

        public static string RequiredInvalid {
            get {
                return ResourceManager.GetString("RequiredInvalid", resourceCulture);
            }
        }

        public static string Subdivisions {
            get {
                return ResourceManager.GetString("Subdivisions", resourceCulture);
            }
        }

        public static string TerminalPinName {
            get {
                return ResourceManager.GetString("TerminalPinName", resourceCulture);
            }
        }

        public static string TerminalTypeCalvanex {
            get {
                return ResourceManager.GetString("TerminalTypeCalvanex", resourceCulture);
            }
        }

        public static string TerminalTypePin {
            get {
                return ResourceManager.GetString("TerminalTypePin", resourceCulture);
            }
        }
    }
}
