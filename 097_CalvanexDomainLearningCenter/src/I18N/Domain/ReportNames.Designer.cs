namespace Calvanex.I18N.Domain {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the ReportNames strings of Calvanex.I18N.Domain;
    ///   ReportNames.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ReportNames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ReportNames() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Domain.ReportNames", typeof(ReportNames).Assembly);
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

        public static string CommercialToRtnPrefix {
            get {
                return ResourceManager.GetString("CommercialToRtnPrefix", resourceCulture);
            }
        }

        public static string Protocol01 {
            get {
                return ResourceManager.GetString("Protocol01", resourceCulture);
            }
        }

        public static string Protocol02 {
            get {
                return ResourceManager.GetString("Protocol02", resourceCulture);
            }
        }

        public static string Protocol03 {
            get {
                return ResourceManager.GetString("Protocol03", resourceCulture);
            }
        }

        public static string Protocol04 {
            get {
                return ResourceManager.GetString("Protocol04", resourceCulture);
            }
        }

        public static string Protocol05 {
            get {
                return ResourceManager.GetString("Protocol05", resourceCulture);
            }
        }

        public static string Protocol06 {
            get {
                return ResourceManager.GetString("Protocol06", resourceCulture);
            }
        }

        public static string Protocol07 {
            get {
                return ResourceManager.GetString("Protocol07", resourceCulture);
            }
        }

        public static string Protocol08 {
            get {
                return ResourceManager.GetString("Protocol08", resourceCulture);
            }
        }

        public static string Report01 {
            get {
                return ResourceManager.GetString("Report01", resourceCulture);
            }
        }

        public static string Report02 {
            get {
                return ResourceManager.GetString("Report02", resourceCulture);
            }
        }

        public static string Report03 {
            get {
                return ResourceManager.GetString("Report03", resourceCulture);
            }
        }

        public static string Report04 {
            get {
                return ResourceManager.GetString("Report04", resourceCulture);
            }
        }

        public static string Report05 {
            get {
                return ResourceManager.GetString("Report05", resourceCulture);
            }
        }

        public static string Report06 {
            get {
                return ResourceManager.GetString("Report06", resourceCulture);
            }
        }

        public static string Report07 {
            get {
                return ResourceManager.GetString("Report07", resourceCulture);
            }
        }

        public static string Report08 {
            get {
                return ResourceManager.GetString("Report08", resourceCulture);
            }
        }

        public static string Report09 {
            get {
                return ResourceManager.GetString("Report09", resourceCulture);
            }
        }

        public static string Report10 {
            get {
                return ResourceManager.GetString("Report10", resourceCulture);
            }
        }

        public static string Report12 {
            get {
                return ResourceManager.GetString("Report12", resourceCulture);
            }
        }

        public static string Report21 {
            get {
                return ResourceManager.GetString("Report21", resourceCulture);
            }
        }

        public static string Report22 {
            get {
                return ResourceManager.GetString("Report22", resourceCulture);
            }
        }

        public static string RtnCertificateForCompaniesProvider {
            get {
                return ResourceManager.GetString("RtnCertificateForCompaniesProvider", resourceCulture);
            }
        }

        public static string RtnCertificatesTableProvider {
            get {
                return ResourceManager.GetString("RtnCertificatesTableProvider", resourceCulture);
            }
        }

        public static string RtnProtocolProvider {
            get {
                return ResourceManager.GetString("RtnProtocolProvider", resourceCulture);
            }
        }

        public static string BriefingResult01 {
            get {
                return ResourceManager.GetString("BriefingResult01", resourceCulture);
            }
        }

        public static string BriefingResult02 {
            get {
                return ResourceManager.GetString("BriefingResult02", resourceCulture);
            }
        }

        public static string BriefingResult03 {
            get {
                return ResourceManager.GetString("BriefingResult03", resourceCulture);
            }
        }

        public static string BriefingResult04 {
            get {
                return ResourceManager.GetString("BriefingResult04", resourceCulture);
            }
        }

        public static string BriefingResult05 {
            get {
                return ResourceManager.GetString("BriefingResult05", resourceCulture);
            }
        }

        public static string BriefingResult06 {
            get {
                return ResourceManager.GetString("BriefingResult06", resourceCulture);
            }
        }

        public static string PreparationMonitoringResults01 {
            get {
                return ResourceManager.GetString("PreparationMonitoringResults01", resourceCulture);
            }
        }

        public static string PrepareReport01 {
            get {
                return ResourceManager.GetString("PrepareReport01", resourceCulture);
            }
        }

        public static string PrepareReport02 {
            get {
                return ResourceManager.GetString("PrepareReport02", resourceCulture);
            }
        }

        public static string ProfilesProtocol01 {
            get {
                return ResourceManager.GetString("ProfilesProtocol01", resourceCulture);
            }
        }

        public static string ProfilesProtocol02 {
            get {
                return ResourceManager.GetString("ProfilesProtocol02", resourceCulture);
            }
        }

        public static string ProfilesProtocol03 {
            get {
                return ResourceManager.GetString("ProfilesProtocol03", resourceCulture);
            }
        }

        public static string ProfilesProtocol04 {
            get {
                return ResourceManager.GetString("ProfilesProtocol04", resourceCulture);
            }
        }

        public static string ProfilesProtocol05 {
            get {
                return ResourceManager.GetString("ProfilesProtocol05", resourceCulture);
            }
        }

        public static string ProfilesProtocol06 {
            get {
                return ResourceManager.GetString("ProfilesProtocol06", resourceCulture);
            }
        }

        public static string ProfilesProtocol07 {
            get {
                return ResourceManager.GetString("ProfilesProtocol07", resourceCulture);
            }
        }

        public static string ProfilesReport01 {
            get {
                return ResourceManager.GetString("ProfilesReport01", resourceCulture);
            }
        }

        public static string ProfilesReport02 {
            get {
                return ResourceManager.GetString("ProfilesReport02", resourceCulture);
            }
        }

        public static string Protocol09 {
            get {
                return ResourceManager.GetString("Protocol09", resourceCulture);
            }
        }

        public static string Protocol10 {
            get {
                return ResourceManager.GetString("Protocol10", resourceCulture);
            }
        }

        public static string Protocol11 {
            get {
                return ResourceManager.GetString("Protocol11", resourceCulture);
            }
        }

        public static string Protocol12 {
            get {
                return ResourceManager.GetString("Protocol12", resourceCulture);
            }
        }

        public static string Protocol13 {
            get {
                return ResourceManager.GetString("Protocol13", resourceCulture);
            }
        }

        public static string Protocol14 {
            get {
                return ResourceManager.GetString("Protocol14", resourceCulture);
            }
        }

        public static string Protocol15 {
            get {
                return ResourceManager.GetString("Protocol15", resourceCulture);
            }
        }

        public static string Report11 {
            get {
                return ResourceManager.GetString("Report11", resourceCulture);
            }
        }

        public static string Report13 {
            get {
                return ResourceManager.GetString("Report13", resourceCulture);
            }
        }

        public static string Report14 {
            get {
                return ResourceManager.GetString("Report14", resourceCulture);
            }
        }

        public static string Report15 {
            get {
                return ResourceManager.GetString("Report15", resourceCulture);
            }
        }

        public static string Report16 {
            get {
                return ResourceManager.GetString("Report16", resourceCulture);
            }
        }

        public static string Report17 {
            get {
                return ResourceManager.GetString("Report17", resourceCulture);
            }
        }

        public static string Report18 {
            get {
                return ResourceManager.GetString("Report18", resourceCulture);
            }
        }

        public static string Report19 {
            get {
                return ResourceManager.GetString("Report19", resourceCulture);
            }
        }

        public static string Report20 {
            get {
                return ResourceManager.GetString("Report20", resourceCulture);
            }
        }

        public static string Report23 {
            get {
                return ResourceManager.GetString("Report23", resourceCulture);
            }
        }

        public static string Report24 {
            get {
                return ResourceManager.GetString("Report24", resourceCulture);
            }
        }

        public static string StudyFlowReport01 {
            get {
                return ResourceManager.GetString("StudyFlowReport01", resourceCulture);
            }
        }

        public static string TrainingRequestTemplate {
            get {
                return ResourceManager.GetString("TrainingRequestTemplate", resourceCulture);
            }
        }

        public static string RtnCertificateProvider {
            get {
                return ResourceManager.GetString("RtnCertificateProvider", resourceCulture);
            }
        }
    }
}
