namespace Calvanex.I18N.Calvanex.BriefingIntro {
    using System;
    
    
    /// <summary>
    ///   Strings of BriefingIntro.Auth (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/BriefingIntro/Auth.resx).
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.BriefingIntro.Auth", typeof(Auth).Assembly);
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
                
        public static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }
        
        public static string BirthDateWatermark {
            get {
                return ResourceManager.GetString("BirthDateWatermark", resourceCulture);
            }
        }
        
        public static string CameraNotFound {
            get {
                return ResourceManager.GetString("CameraNotFound", resourceCulture);
            }
        }
        
        public static string CancelPhoto {
            get {
                return ResourceManager.GetString("CancelPhoto", resourceCulture);
            }
        }
        
        public static string CancelSnapshot {
            get {
                return ResourceManager.GetString("CancelSnapshot", resourceCulture);
            }
        }
        
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        public static string CreateUserExplain {
            get {
                return ResourceManager.GetString("CreateUserExplain", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForAppointment {
            get {
                return ResourceManager.GetString("CreateUserExplainForAppointment", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForBirth {
            get {
                return ResourceManager.GetString("CreateUserExplainForBirth", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForCompany {
            get {
                return ResourceManager.GetString("CreateUserExplainForCompany", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForHireDate {
            get {
                return ResourceManager.GetString("CreateUserExplainForHireDate", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForNumber {
            get {
                return ResourceManager.GetString("CreateUserExplainForNumber", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForPlacement {
            get {
                return ResourceManager.GetString("CreateUserExplainForPlacement", resourceCulture);
            }
        }
        
        public static string CreateUserExplainForSubdivision {
            get {
                return ResourceManager.GetString("CreateUserExplainForSubdivision", resourceCulture);
            }
        }
        
        public static string DateIsNotValid {
            get {
                return ResourceManager.GetString("DateIsNotValid", resourceCulture);
            }
        }
        
        public static string Evidence {
            get {
                return ResourceManager.GetString("Evidence", resourceCulture);
            }
        }
        
        public static string FullNameWatermark {
            get {
                return ResourceManager.GetString("FullNameWatermark", resourceCulture);
            }
        }
        
        public static string HireDate {
            get {
                return ResourceManager.GetString("HireDate", resourceCulture);
            }
        }
        
        public static string HireDateIsNotValid {
            get {
                return ResourceManager.GetString("HireDateIsNotValid", resourceCulture);
            }
        }
        
        public static string HireDateWatermark {
            get {
                return ResourceManager.GetString("HireDateWatermark", resourceCulture);
            }
        }
        
        public static string RegistrationTitle {
            get {
                return ResourceManager.GetString("RegistrationTitle", resourceCulture);
            }
        }
        
        public static string TakeSnapshot {
            get {
                return ResourceManager.GetString("TakeSnapshot", resourceCulture);
            }
        }
    }
}
