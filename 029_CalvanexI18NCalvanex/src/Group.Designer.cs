namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   Strings of Group (missing from the checkout; each key the code
    ///   reads, its value the key's own name, in Resources/Group.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Group {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Group() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Group", typeof(Group).Assembly);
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
        
        
        public static string SelectGroup {
            get {
                return ResourceManager.GetString("SelectGroup", resourceCulture);
            }
        }

        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        public static string AllExamSettings {
            get {
                return ResourceManager.GetString("AllExamSettings", resourceCulture);
            }
        }

        public static string AllProfiles {
            get {
                return ResourceManager.GetString("AllProfiles", resourceCulture);
            }
        }

        public static string ApplySearchBtn {
            get {
                return ResourceManager.GetString("ApplySearchBtn", resourceCulture);
            }
        }

        public static string Begin {
            get {
                return ResourceManager.GetString("Begin", resourceCulture);
            }
        }

        public static string Clean {
            get {
                return ResourceManager.GetString("Clean", resourceCulture);
            }
        }

        public static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }

        public static string ConfirmMassDelete {
            get {
                return ResourceManager.GetString("ConfirmMassDelete", resourceCulture);
            }
        }

        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }

        public static string DateBegin {
            get {
                return ResourceManager.GetString("DateBegin", resourceCulture);
            }
        }

        public static string DateEnd {
            get {
                return ResourceManager.GetString("DateEnd", resourceCulture);
            }
        }

        public static string DownloadFile {
            get {
                return ResourceManager.GetString("DownloadFile", resourceCulture);
            }
        }

        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        public static string EmptyGroup {
            get {
                return ResourceManager.GetString("EmptyGroup", resourceCulture);
            }
        }

        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }

        public static string ExamSettings {
            get {
                return ResourceManager.GetString("ExamSettings", resourceCulture);
            }
        }

        public static string FilterParams {
            get {
                return ResourceManager.GetString("FilterParams", resourceCulture);
            }
        }

        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }

        public static string FullNameColum {
            get {
                return ResourceManager.GetString("FullNameColum", resourceCulture);
            }
        }

        public static string GroupFilter {
            get {
                return ResourceManager.GetString("GroupFilter", resourceCulture);
            }
        }

        public static string GroupSuccessfulyDeleted {
            get {
                return ResourceManager.GetString("GroupSuccessfulyDeleted", resourceCulture);
            }
        }

        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }

        public static string GroupsSuccessfulyDeleted {
            get {
                return ResourceManager.GetString("GroupsSuccessfulyDeleted", resourceCulture);
            }
        }

        public static string ImportAllBtn {
            get {
                return ResourceManager.GetString("ImportAllBtn", resourceCulture);
            }
        }

        public static string ImportSelected {
            get {
                return ResourceManager.GetString("ImportSelected", resourceCulture);
            }
        }

        public static string LdapFilter {
            get {
                return ResourceManager.GetString("LdapFilter", resourceCulture);
            }
        }

        public static string LdapImportWithoutGroup {
            get {
                return ResourceManager.GetString("LdapImportWithoutGroup", resourceCulture);
            }
        }

        public static string LoadFromLdapBtn {
            get {
                return ResourceManager.GetString("LoadFromLdapBtn", resourceCulture);
            }
        }

        public static string LoginColum {
            get {
                return ResourceManager.GetString("LoginColum", resourceCulture);
            }
        }

        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        public static string NoGroupSelected {
            get {
                return ResourceManager.GetString("NoGroupSelected", resourceCulture);
            }
        }

        public static string NotEmployeesInGroup {
            get {
                return ResourceManager.GetString("NotEmployeesInGroup", resourceCulture);
            }
        }

        public static string NotFoundGroups {
            get {
                return ResourceManager.GetString("NotFoundGroups", resourceCulture);
            }
        }

        public static string NotSelectedGroup {
            get {
                return ResourceManager.GetString("NotSelectedGroup", resourceCulture);
            }
        }

        public static string ParentGroupNotSelected {
            get {
                return ResourceManager.GetString("ParentGroupNotSelected", resourceCulture);
            }
        }

        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }

        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }

        public static string SelectAppointment {
            get {
                return ResourceManager.GetString("SelectAppointment", resourceCulture);
            }
        }

        public static string SelectParentGroup {
            get {
                return ResourceManager.GetString("SelectParentGroup", resourceCulture);
            }
        }

        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }

        public static string SendToStudyFlow {
            get {
                return ResourceManager.GetString("SendToStudyFlow", resourceCulture);
            }
        }

        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        public static string UpdateFromLdapBtn {
            get {
                return ResourceManager.GetString("UpdateFromLdapBtn", resourceCulture);
            }
        }

        public static string UploadCancleTitle {
            get {
                return ResourceManager.GetString("UploadCancleTitle", resourceCulture);
            }
        }

        public static string UploadDialogTitle {
            get {
                return ResourceManager.GetString("UploadDialogTitle", resourceCulture);
            }
        }

        public static string UploadFileNotSelect {
            get {
                return ResourceManager.GetString("UploadFileNotSelect", resourceCulture);
            }
        }

        public static string UploadFileTitle {
            get {
                return ResourceManager.GetString("UploadFileTitle", resourceCulture);
            }
        }

        public static string UploadStudyFlowButtonTitle {
            get {
                return ResourceManager.GetString("UploadStudyFlowButtonTitle", resourceCulture);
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

        public static string Allowed {
            get {
                return ResourceManager.GetString("Allowed", resourceCulture);
            }
        }

        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        public static string DurationOfExamShort {
            get {
                return ResourceManager.GetString("DurationOfExamShort", resourceCulture);
            }
        }

        public static string Examination {
            get {
                return ResourceManager.GetString("Examination", resourceCulture);
            }
        }

        public static string ExaminationDisabledTitle {
            get {
                return ResourceManager.GetString("ExaminationDisabledTitle", resourceCulture);
            }
        }

        public static string ExaminationEnabledTitle {
            get {
                return ResourceManager.GetString("ExaminationEnabledTitle", resourceCulture);
            }
        }

        public static string ExamPreparation {
            get {
                return ResourceManager.GetString("ExamPreparation", resourceCulture);
            }
        }

        public static string ExamPreparationDisabledTitle {
            get {
                return ResourceManager.GetString("ExamPreparationDisabledTitle", resourceCulture);
            }
        }

        public static string ExamPreparationEnabledTitle {
            get {
                return ResourceManager.GetString("ExamPreparationEnabledTitle", resourceCulture);
            }
        }

        public static string Forbidden {
            get {
                return ResourceManager.GetString("Forbidden", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string SelectedEmployees {
            get {
                return ResourceManager.GetString("SelectedEmployees", resourceCulture);
            }
        }

        public static string StudyFlowToSend {
            get {
                return ResourceManager.GetString("StudyFlowToSend", resourceCulture);
            }
        }
    }
}
