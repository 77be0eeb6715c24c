namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the ProtocolNumerators strings of Calvanex.I18N.Domain;
    ///   ProtocolNumerators.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ProtocolNumerators {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProtocolNumerators() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.ProtocolNumerators", typeof(ProtocolNumerators).Assembly);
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

        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }

        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }

        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        public static string InitialIteratorValue {
            get {
                return ResourceManager.GetString("InitialIteratorValue", resourceCulture);
            }
        }

        public static string IsDefault {
            get {
                return ResourceManager.GetString("IsDefault", resourceCulture);
            }
        }

        public static string NumeratorName {
            get {
                return ResourceManager.GetString("NumeratorName", resourceCulture);
            }
        }

        public static string NumeratorTemplate {
            get {
                return ResourceManager.GetString("NumeratorTemplate", resourceCulture);
            }
        }

        public static string NumeratorTemplateElementDay {
            get {
                return ResourceManager.GetString("NumeratorTemplateElementDay", resourceCulture);
            }
        }

        public static string NumeratorTemplateElementIterator {
            get {
                return ResourceManager.GetString("NumeratorTemplateElementIterator", resourceCulture);
            }
        }

        public static string NumeratorTemplateElementMonth {
            get {
                return ResourceManager.GetString("NumeratorTemplateElementMonth", resourceCulture);
            }
        }

        public static string NumeratorTemplateElementYear {
            get {
                return ResourceManager.GetString("NumeratorTemplateElementYear", resourceCulture);
            }
        }
    }
}
