namespace Calvanex.I18N.Calvanex {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings (the NormativeTest strings of Calvanex.I18N.Calvanex;
    ///   NormativeTest.resx holds each key the program reads, its value the key's own name).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NormativeTest {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal NormativeTest() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.NormativeTest", typeof(NormativeTest).Assembly);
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

        public static string ChooseSelection {
            get {
                return ResourceManager.GetString("ChooseSelection", resourceCulture);
            }
        }

        public static string ContentHeader {
            get {
                return ResourceManager.GetString("ContentHeader", resourceCulture);
            }
        }

        public static string CreateTestBtn {
            get {
                return ResourceManager.GetString("CreateTestBtn", resourceCulture);
            }
        }

        public static string CurrentSample {
            get {
                return ResourceManager.GetString("CurrentSample", resourceCulture);
            }
        }

        public static string CurrentTopic {
            get {
                return ResourceManager.GetString("CurrentTopic", resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string DeleteActionConfirm {
            get {
                return ResourceManager.GetString("DeleteActionConfirm", resourceCulture);
            }
        }

        public static string DeleteActionTitle {
            get {
                return ResourceManager.GetString("DeleteActionTitle", resourceCulture);
            }
        }

        public static string DeleteTicketsActionTitle {
            get {
                return ResourceManager.GetString("DeleteTicketsActionTitle", resourceCulture);
            }
        }

        public static string DeleteTicketsConfirm {
            get {
                return ResourceManager.GetString("DeleteTicketsConfirm", resourceCulture);
            }
        }

        public static string DownloadActionTitle {
            get {
                return ResourceManager.GetString("DownloadActionTitle", resourceCulture);
            }
        }

        public static string EditDialogTitle1 {
            get {
                return ResourceManager.GetString("EditDialogTitle1", resourceCulture);
            }
        }

        public static string EditDialogTitle2 {
            get {
                return ResourceManager.GetString("EditDialogTitle2", resourceCulture);
            }
        }

        public static string ExportCatalog {
            get {
                return ResourceManager.GetString("ExportCatalog", resourceCulture);
            }
        }

        public static string GenerateTicketsActionTitle {
            get {
                return ResourceManager.GetString("GenerateTicketsActionTitle", resourceCulture);
            }
        }

        public static string GenerateTicketsConfirm {
            get {
                return ResourceManager.GetString("GenerateTicketsConfirm", resourceCulture);
            }
        }

        public static string GenerationTestsHeader {
            get {
                return ResourceManager.GetString("GenerationTestsHeader", resourceCulture);
            }
        }

        public static string Help1 {
            get {
                return ResourceManager.GetString("Help1", resourceCulture);
            }
        }

        public static string Help2 {
            get {
                return ResourceManager.GetString("Help2", resourceCulture);
            }
        }

        public static string Help3 {
            get {
                return ResourceManager.GetString("Help3", resourceCulture);
            }
        }

        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }

        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }

        public static string ImportTestTitle {
            get {
                return ResourceManager.GetString("ImportTestTitle", resourceCulture);
            }
        }

        public static string InformationAboutQuestion {
            get {
                return ResourceManager.GetString("InformationAboutQuestion", resourceCulture);
            }
        }

        public static string InvalidPercentage {
            get {
                return ResourceManager.GetString("InvalidPercentage", resourceCulture);
            }
        }

        public static string NewSample {
            get {
                return ResourceManager.GetString("NewSample", resourceCulture);
            }
        }

        public static string NewTopic {
            get {
                return ResourceManager.GetString("NewTopic", resourceCulture);
            }
        }

        public static string NormativeCount {
            get {
                return ResourceManager.GetString("NormativeCount", resourceCulture);
            }
        }

        public static string NormativeHeader {
            get {
                return ResourceManager.GetString("NormativeHeader", resourceCulture);
            }
        }

        public static string NumberQuestionsInStandard {
            get {
                return ResourceManager.GetString("NumberQuestionsInStandard", resourceCulture);
            }
        }

        public static string NumberSamplesFormed {
            get {
                return ResourceManager.GetString("NumberSamplesFormed", resourceCulture);
            }
        }

        public static string NumberSectionsInStandard {
            get {
                return ResourceManager.GetString("NumberSectionsInStandard", resourceCulture);
            }
        }

        public static string PercentTemplate {
            get {
                return ResourceManager.GetString("PercentTemplate", resourceCulture);
            }
        }

        public static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }

        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }

        public static string StatisticsNormativeHeader {
            get {
                return ResourceManager.GetString("StatisticsNormativeHeader", resourceCulture);
            }
        }

        public static string TestDeactivated {
            get {
                return ResourceManager.GetString("TestDeactivated", resourceCulture);
            }
        }

        public static string TestSuite {
            get {
                return ResourceManager.GetString("TestSuite", resourceCulture);
            }
        }

        public static string TopicName {
            get {
                return ResourceManager.GetString("TopicName", resourceCulture);
            }
        }

        public static string TotalNumberQuestions {
            get {
                return ResourceManager.GetString("TotalNumberQuestions", resourceCulture);
            }
        }

        public static string TotalNumberQuestionsSamples {
            get {
                return ResourceManager.GetString("TotalNumberQuestionsSamples", resourceCulture);
            }
        }
    }
}
