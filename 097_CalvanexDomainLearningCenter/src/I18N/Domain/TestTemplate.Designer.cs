namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the TestTemplate strings of Calvanex.I18N.Domain;
    ///   TestTemplate.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class TestTemplate {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal TestTemplate() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.TestTemplate", typeof(TestTemplate).Assembly);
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

        public static string Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }

        public static string ColumnName {
            get {
                return ResourceManager.GetString("ColumnName", resourceCulture);
            }
        }

        public static string ColumnPercent {
            get {
                return ResourceManager.GetString("ColumnPercent", resourceCulture);
            }
        }

        public static string CourseState {
            get {
                return ResourceManager.GetString("CourseState", resourceCulture);
            }
        }

        public static string CourseType {
            get {
                return ResourceManager.GetString("CourseType", resourceCulture);
            }
        }

        public static string CurrentTickets {
            get {
                return ResourceManager.GetString("CurrentTickets", resourceCulture);
            }
        }

        public static string CurrentVersions {
            get {
                return ResourceManager.GetString("CurrentVersions", resourceCulture);
            }
        }

        public static string DataChanged {
            get {
                return ResourceManager.GetString("DataChanged", resourceCulture);
            }
        }

        public static string MassEditTitle {
            get {
                return ResourceManager.GetString("MassEditTitle", resourceCulture);
            }
        }

        public static string MaxErrors {
            get {
                return ResourceManager.GetString("MaxErrors", resourceCulture);
            }
        }

        public static string MaxErrorsConstraint {
            get {
                return ResourceManager.GetString("MaxErrorsConstraint", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NoSelectedElements {
            get {
                return ResourceManager.GetString("NoSelectedElements", resourceCulture);
            }
        }

        public static string ParentCategory {
            get {
                return ResourceManager.GetString("ParentCategory", resourceCulture);
            }
        }

        public static string SelectedCount {
            get {
                return ResourceManager.GetString("SelectedCount", resourceCulture);
            }
        }

        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }

        public static string TicketSize {
            get {
                return ResourceManager.GetString("TicketSize", resourceCulture);
            }
        }

        public static string TicketsAmount {
            get {
                return ResourceManager.GetString("TicketsAmount", resourceCulture);
            }
        }

        public static string TiketAmountConstraint {
            get {
                return ResourceManager.GetString("TiketAmountConstraint", resourceCulture);
            }
        }

        public static string TiketSizeConstraint {
            get {
                return ResourceManager.GetString("TiketSizeConstraint", resourceCulture);
            }
        }
    }
}
