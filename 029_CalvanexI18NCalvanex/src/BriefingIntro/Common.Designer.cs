namespace Calvanex.I18N.Calvanex.BriefingIntro {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (missing from the checkout:
    ///   Resources/BriefingIntro/Common.resx holds each key the views read, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Common {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Common() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.BriefingIntro.Common", typeof(Common).Assembly);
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

        public static string AllResults {
            get {
                return ResourceManager.GetString("AllResults", resourceCulture);
            }
        }

        public static string Appointment {
            get {
                return ResourceManager.GetString("Appointment", resourceCulture);
            }
        }

        public static string AuthEvidence {
            get {
                return ResourceManager.GetString("AuthEvidence", resourceCulture);
            }
        }

        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }

        public static string Briefing {
            get {
                return ResourceManager.GetString("Briefing", resourceCulture);
            }
        }

        public static string BriefingBeginDate {
            get {
                return ResourceManager.GetString("BriefingBeginDate", resourceCulture);
            }
        }

        public static string BriefingCommonSettings {
            get {
                return ResourceManager.GetString("BriefingCommonSettings", resourceCulture);
            }
        }

        public static string BriefingDate {
            get {
                return ResourceManager.GetString("BriefingDate", resourceCulture);
            }
        }

        public static string BriefingDateText {
            get {
                return ResourceManager.GetString("BriefingDateText", resourceCulture);
            }
        }

        public static string BriefingDisabled {
            get {
                return ResourceManager.GetString("BriefingDisabled", resourceCulture);
            }
        }

        public static string BriefingEndDate {
            get {
                return ResourceManager.GetString("BriefingEndDate", resourceCulture);
            }
        }

        public static string BriefingFieldsSettings {
            get {
                return ResourceManager.GetString("BriefingFieldsSettings", resourceCulture);
            }
        }

        public static string BriefingFinish {
            get {
                return ResourceManager.GetString("BriefingFinish", resourceCulture);
            }
        }

        public static string BriefingInfo {
            get {
                return ResourceManager.GetString("BriefingInfo", resourceCulture);
            }
        }

        public static string BriefingMaterialsSettings {
            get {
                return ResourceManager.GetString("BriefingMaterialsSettings", resourceCulture);
            }
        }

        public static string BriefingName {
            get {
                return ResourceManager.GetString("BriefingName", resourceCulture);
            }
        }

        public static string BriefingReportCompany {
            get {
                return ResourceManager.GetString("BriefingReportCompany", resourceCulture);
            }
        }

        public static string BriefingReportCompanySubdivision {
            get {
                return ResourceManager.GetString("BriefingReportCompanySubdivision", resourceCulture);
            }
        }

        public static string BriefingReportInstructorName {
            get {
                return ResourceManager.GetString("BriefingReportInstructorName", resourceCulture);
            }
        }

        public static string BriefingText {
            get {
                return ResourceManager.GetString("BriefingText", resourceCulture);
            }
        }

        public static string BriefingsSuccessfullyDeleted {
            get {
                return ResourceManager.GetString("BriefingsSuccessfullyDeleted", resourceCulture);
            }
        }

        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }

        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }

        public static string ConfirmMassDelete {
            get {
                return ResourceManager.GetString("ConfirmMassDelete", resourceCulture);
            }
        }

        public static string ConfirmTip {
            get {
                return ResourceManager.GetString("ConfirmTip", resourceCulture);
            }
        }

        public static string ConfirmTitle {
            get {
                return ResourceManager.GetString("ConfirmTitle", resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string DoBack {
            get {
                return ResourceManager.GetString("DoBack", resourceCulture);
            }
        }

        public static string DoConfirm {
            get {
                return ResourceManager.GetString("DoConfirm", resourceCulture);
            }
        }

        public static string DoFinish {
            get {
                return ResourceManager.GetString("DoFinish", resourceCulture);
            }
        }

        public static string DoPass {
            get {
                return ResourceManager.GetString("DoPass", resourceCulture);
            }
        }

        public static string DontForget {
            get {
                return ResourceManager.GetString("DontForget", resourceCulture);
            }
        }

        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }

        public static string GenerateButton {
            get {
                return ResourceManager.GetString("GenerateButton", resourceCulture);
            }
        }

        public static string HireDate {
            get {
                return ResourceManager.GetString("HireDate", resourceCulture);
            }
        }

        public static string IsLearnt {
            get {
                return ResourceManager.GetString("IsLearnt", resourceCulture);
            }
        }

        public static string Journal {
            get {
                return ResourceManager.GetString("Journal", resourceCulture);
            }
        }

        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        public static string NoBriefings {
            get {
                return ResourceManager.GetString("NoBriefings", resourceCulture);
            }
        }

        public static string NoBriefingsSelected {
            get {
                return ResourceManager.GetString("NoBriefingsSelected", resourceCulture);
            }
        }

        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }

        public static string PageTitle {
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }

        public static string PeriodBegin {
            get {
                return ResourceManager.GetString("PeriodBegin", resourceCulture);
            }
        }

        public static string PeriodEnd {
            get {
                return ResourceManager.GetString("PeriodEnd", resourceCulture);
            }
        }

        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }

        public static string ResultEvidence {
            get {
                return ResourceManager.GetString("ResultEvidence", resourceCulture);
            }
        }

        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        public static string SelectTitle {
            get {
                return ResourceManager.GetString("SelectTitle", resourceCulture);
            }
        }

        public static string Subdivision {
            get {
                return ResourceManager.GetString("Subdivision", resourceCulture);
            }
        }

        public static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }

        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }

        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
    }
}
